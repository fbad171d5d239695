/*
 * Builds and starts the generic host for the product that Product names, then hands its services
 * to the database setup. Product must be set before StartAsync, and ShutdownAsync works only after
 * StartAsync has built the host.
 */
using System;
using System.Threading.Tasks;
using CytaVex.Apps.MVVM.Services.Application;
using Microsoft.Extensions.Hosting;

namespace CytaVex.Apps.Startup;

public static class AppBootstrapper
{
    private static IHost? _host;

    public static IProductStartup Product { get; set; } = null!;

    public static async Task StartAsync()
    {
        // The output folder holds appsettings.json, whatever the working folder.
        var builder = Host.CreateApplicationBuilder(new HostApplicationBuilderSettings { ContentRootPath = AppContext.BaseDirectory });
        Product.ConfigureHostServices(builder.Services, builder.Configuration);
        _host = builder.Build();
        await _host.StartAsync();
        // Current is set before the database setup runs, so it is already available during that
        // step.
        ApplicationServiceProvider.Current = _host.Services;
        await Product.InitializeDatabaseAsync(_host.Services);
    }

    public static Task ShutdownAsync() => _host!.StopAsync();
}
