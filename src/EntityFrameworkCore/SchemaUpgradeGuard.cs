/*
 * Guards the migration of a shared SQLite file. One check refuses a database that carries
 * migrations this build does not know, and the other takes an exclusive lock file beside the
 * database, held until the returned stream is disposed.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace CytaVex.EntityFrameworkCore;

public static class SchemaUpgradeGuard
{
    public static async Task EnsureClientCanUseDatabaseAsync(DatabaseFacade database)
    {
        // Applied ids minus this assembly's ids: a row such as 29991231000000_x, written by a
        // newer build, ends up here and causes the throw.
        var unknown = (await database.GetAppliedMigrationsAsync()).Except(database.GetMigrations()).ToList();
        if (unknown.Count > 0)
            throw new InvalidOperationException($"Upgraded by a newer client: {string.Join(", ", unknown)}");
    }

    public static async Task<IAsyncDisposable> AcquireMigrationLockAsync(DatabaseFacade database, int timeoutSeconds)
    {
        var path = database.GetDbConnection().DataSource + ".lock";
        var deadline = DateTime.UtcNow.AddSeconds(timeoutSeconds);
        while (true)
        {
            try
            {
                // With FileShare.None, other openers fail until this stream is disposed. Past the
                // deadline the filter fails and the IOException propagates.
                return new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
            }
            // Held by another process: a plain IOException; a missing folder is a subclass.
            catch (IOException ex) when (ex.GetType() == typeof(IOException) && DateTime.UtcNow < deadline)
            {
                await Task.Delay(1000);
            }
        }
    }
}
