/*
 * Copies the SQLite database before schema changes. BackupIfMigrationsPendingAsync makes a copy
 * only when migrations are pending, and BackupAsync does the labelled copy.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace CytaVex.EntityFrameworkCore;

// IncrementalOnly is a managed server's case: SQLite never returns it.
public enum PreMigrationBackupDecision { NothingPending, Backed, IncrementalOnly }

public static class PreMigrationBackup
{
    public static async Task<PreMigrationBackupDecision> BackupIfMigrationsPendingAsync(DatabaseFacade database, string appVersion)
    {
        if (!(await database.GetPendingMigrationsAsync()).Any())
            return PreMigrationBackupDecision.NothingPending;
        await BackupAsync(database, $"pre-migration-{appVersion}");
        return PreMigrationBackupDecision.Backed;
    }

    /// <summary>
    /// VACUUM INTO writes a compacted copy named DataSource.label-yyyyMMdd-HHmmss.bak in local
    /// time, for example app.db.pre-adoption-&lt;stamp&gt;.bak. The interpolated path is passed as
    /// a parameter.
    /// </summary>
    public static Task BackupAsync(DatabaseFacade database, string label) => database.ExecuteSqlAsync(
        $"VACUUM INTO {$"{database.GetDbConnection().DataSource}.{label}-{DateTime.Now:yyyyMMdd-HHmmss}.bak"}");
}
