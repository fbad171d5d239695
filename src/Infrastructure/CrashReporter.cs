/*
 * Writes exceptions to timestamped text files in a CytaVex crashes folder, either when Main
 * reports them or when the unhandled-exception event fires.
 */
using System;
using System.IO;
using static System.Environment;

namespace CytaVex.Infrastructure;

public static class CrashReporter
{
    private static Exception? _reported;

    public static void Initialize() => AppDomain.CurrentDomain.UnhandledException += (_, e) =>
    {
        // What Main reports and rethrows is on disk already.
        if (e.ExceptionObject is Exception ex && ex != _reported)
            Report(ex, "UnhandledException");
    };

    public static void Report(Exception ex, string origin)
    {
        // Only the last reported exception is remembered, and the event handler skips it if that
        // same exception later goes unhandled.
        _reported = ex;
        var folder = Path.Combine(GetFolderPath(SpecialFolder.LocalApplicationData, SpecialFolderOption.Create), "CytaVex", "crashes");
        Directory.CreateDirectory(folder);
        // The file name is precise to the millisecond, and the first line holds the origin.
        File.WriteAllText(Path.Combine(folder, $"{DateTime.Now:yyyyMMdd-HHmmss-fff}.txt"), $"{origin}\n{ex}");
    }
}
