using System.Threading.Tasks;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Themes.Fluent;
using CytaVex.Apps.Startup;

namespace CytaVex.Apps.Desktop;

public class App : Application
{
    public override void Initialize() => Styles.Add(new FluentTheme());

    // The window opens once the database is ready; a failure reaches Main's crash report.
    public override void OnFrameworkInitializationCompleted()
    {
        // Off the UI thread, whose synchronization context would deadlock the wait.
        Task.Run(AppBootstrapper.StartAsync).GetAwaiter().GetResult();
        ((IClassicDesktopStyleApplicationLifetime)ApplicationLifetime!).MainWindow =
            new Window { Title = "CytaVex", Content = "CytaVex" };
        base.OnFrameworkInitializationCompleted();
    }
}
