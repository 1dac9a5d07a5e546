/*
 * Builds a host that runs MonitorWorker as a Windows service named CEMonitorService.
 */
using CEMonitorService;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;

var builder = Host.CreateApplicationBuilder(args);

// Clearing the default sources leaves only the required JSON file, then environment variables,
// then command-line arguments, each overriding the ones before.
builder.Configuration.Sources.Clear();
builder.Configuration
    .SetBasePath(AppContext.BaseDirectory)
    .AddJsonFile("brateria.appsettings.json", optional: false, reloadOnChange: true)
    .AddEnvironmentVariables()
    .AddCommandLine(args);

builder.Services.AddSingleton(new MonitorServiceOptions
{
    ServiceIndex = 1
});

builder.Services.AddHostedService<MonitorWorker>();
builder.Services.AddWindowsService(options =>
{
    options.ServiceName = "CEMonitorService";
});

var host = builder.Build();
await host.RunAsync();
