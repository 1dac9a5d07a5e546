-- Tables of the product database that the services read and write (PostgreSQL form).
CREATE TABLE IF NOT EXISTS "Services" (
    "Id" serial PRIMARY KEY,
    "HostName" varchar(256),
    "ServiceIndex" integer NOT NULL,
    "ServiceType" integer NOT NULL,
    "DisplayName" varchar(256),
    "LogFolder" varchar(1024),
    "State" integer NOT NULL DEFAULT 0,
    "LastMonitorUpdated" timestamp,
    "IsAbortPending" boolean NOT NULL DEFAULT false,
    "IsStopPending" boolean NOT NULL DEFAULT false,
    "IsRestartPending" boolean NOT NULL DEFAULT false,
    "IsStartPending" boolean NOT NULL DEFAULT false
);

CREATE TABLE IF NOT EXISTS "Projects" (
    "Id" serial PRIMARY KEY,
    "IsActive" boolean NOT NULL DEFAULT false,
    "LogFolder" varchar(1024)
);
