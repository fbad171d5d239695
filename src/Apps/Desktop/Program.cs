using System;
using Avalonia;
using Avalonia.Logging;
using Avalonia.Media;
using Avalonia.ReactiveUI;
using CytaVex.Apps.MVVM.Services.Application;
using CytaVex.Apps.MVVM.Services.Logging;
using CytaVex.Apps.Startup;
using CytaVex.Infrastructure;

namespace CytaVex.Apps.Desktop;

internal class Program
{
    /// <summary>
    /// Avalonia's desktop lifetime expects the UI thread to be single-threaded apartment.
    /// </summary>
    [STAThread]
    public static void Main(string[] args)
    {
        // Crash reports for the whole Main scope
        CrashReporter.Initialize();
        // Set before the UI starts so the bootstrapper uses this product's wiring.
        AppBootstrapper.Product = new CytaVexStartup();
        // Loaded before the single-instance check and UI so .env values are visible to everything
        // after it.
        DotNetEnv.Env.Load(); // local settings from .env when present
        // Single-instance guard: a second instance exits before building any UI
        if (!SingleInstanceGuard.TryAcquire())
        {
            Console.Error.WriteLine("CytaVex est déjà en cours d exécution — cette instance se retire.");
            // Returns without reporting a crash or running shutdown, since this instance started
            // nothing.
            return;
        }
        try
        {
            BuildAvaloniaApp()
                .StartWithClassicDesktopLifetime(args);
        }
        catch (Exception ex)
        {
            // No stderr in a GUI app — the crash log is the only record of a pre-window startup failure
            CrashReporter.Report(ex, origin: "Main");
            // Rethrown after reporting so the process still ends with the failure, and shutdown
            // below is skipped.
            throw;
        }
        // Cooperative shutdown: notify modules and release the application services
        try
        {
            // Blocks synchronously because Main is not async; modules are notified before the
            // service provider is released.
            AppBootstrapper.ShutdownAsync().GetAwaiter().GetResult();
            ApplicationServiceProvider.Shutdown();
        }
        catch
        {
            // Shutdown failures must not keep the process from exiting
        }
        // Flushes the log last so entries written during shutdown are not lost.
        AppLog.Information("Application exited"); AppLog.CloseAndFlush();
    }

    public static AppBuilder BuildAvaloniaApp()
    {
        return AppBuilder.Configure<App>()
            .UsePlatformDetect()
            .WithInterFont()
            // Explicit default family: widgets that resolve their font through the
            // font manager use Inter instead of the platform default
            .With(new FontManagerOptions { DefaultFamilyName = "fonts:Inter#Inter" })
            .With(new SkiaOptions
            {
                // GPU resource cache ceiling
                MaxGpuResourceSizeBytes = 256_000_000
            })
            .LogToTrace(LogEventLevel.Warning).UseReactiveUI();
    }
}
