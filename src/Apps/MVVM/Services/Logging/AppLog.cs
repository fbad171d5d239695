/*
 * Writes information and warning messages through one Serilog file logger, which keeps daily files
 * in a CytaVex logs folder under local application data.
 */
using System.IO;
using Serilog;
using Serilog.Core;
using static System.Environment;

namespace CytaVex.Apps.MVVM.Services.Logging;

public static class AppLog
{
    /// <summary>
    /// Serilog puts the date before the extension of the rolling file name, so each day starts a
    /// new file.
    /// </summary>
    private static readonly Logger Logger = new LoggerConfiguration().WriteTo.File(Path.Combine(GetFolderPath(
        SpecialFolder.LocalApplicationData, SpecialFolderOption.Create), "CytaVex", "logs", "cytavex-.log"),
        rollingInterval: RollingInterval.Day).CreateLogger();

    public static void Information(string template, params object?[] values) => Logger.Information(template, values);

    public static void Warning(string template, params object?[] values) => Logger.Warning(template, values);

    public static void CloseAndFlush() => Logger.Dispose();
}
