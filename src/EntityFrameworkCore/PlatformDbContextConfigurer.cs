/*
 * Points a context at SQLite and adds the duration of each executed command to ScreenQueryTally.
 */
using CytaVex.Infrastructure;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Diagnostics;

namespace CytaVex.EntityFrameworkCore;

public static class PlatformDbContextConfigurer
{
    // EF raises CommandExecuted only while CommandExecuting passes the filter too.
    public static void Configure(DbContextOptionsBuilder builder, string connectionString) =>
        builder.UseSqlite(connectionString).LogTo(
            (id, _) => id == RelationalEventId.CommandExecuting || id == RelationalEventId.CommandExecuted,
            e => { if (e is CommandExecutedEventData executed) ScreenQueryTally.Record(executed.Duration); });
}
