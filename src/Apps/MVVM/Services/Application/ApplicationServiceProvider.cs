/*
 * Holds the host's service provider globally; Shutdown disposes it if it is disposable.
 */
using System;

namespace CytaVex.Apps.MVVM.Services.Application;

public static class ApplicationServiceProvider
{
    public static IServiceProvider? Current { get; set; }

    public static void Shutdown() => (Current as IDisposable)?.Dispose();
}
