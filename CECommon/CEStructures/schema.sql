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

-- Polling interval (seconds) of a service, and the configuration an active project gives the
-- services of its type (added after the first tables: databases made before get the columns).
ALTER TABLE "Services" ADD COLUMN IF NOT EXISTS "PollingInterval" integer NOT NULL DEFAULT 300;
ALTER TABLE "Projects" ADD COLUMN IF NOT EXISTS "ServiceType" integer;
ALTER TABLE "Projects" ADD COLUMN IF NOT EXISTS "ConfigFileName" varchar(1024);
ALTER TABLE "Projects" ADD COLUMN IF NOT EXISTS "Name" varchar(256);
