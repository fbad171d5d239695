/*
 * Marks a database that was made without migration tracking as already at the first migration, so
 * that later migrating does not try to create AbpLanguages again. Adopted is returned only after
 * the history row is written.
 */
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace CytaVex.EntityFrameworkCore;

public enum LegacyAdoptionDecision { NotNeeded, Adopted }

public static class LegacyDatabaseAdopter
{
    public static async Task<LegacyAdoptionDecision> AdoptIfNeededAsync(DatabaseFacade database, bool backupFirst)
    {
        var history = database.GetService<IHistoryRepository>();
        // Adoption is skipped when the history table exists or when the legacy table is absent.
        // SqlQuery<string> needs the column to be named Value.
        if (await history.ExistsAsync()
            || !await database.SqlQuery<string>($"SELECT name AS Value FROM sqlite_master WHERE name = {"AbpLanguages"}").AnyAsync())
            return LegacyAdoptionDecision.NotNeeded;
        if (backupFirst)
            await PreMigrationBackup.BackupAsync(database, "pre-adoption");
        // The history table is made with EF's own script, and the row records the version1.0.0
        // migration id with the product version.
        await database.ExecuteSqlRawAsync(history.GetCreateScript());
        await database.ExecuteSqlAsync(
            $"INSERT INTO __EFMigrationsHistory VALUES ({"20241123103614_version1.0.0"}, {ProductInfo.GetVersion()})");
        return LegacyAdoptionDecision.Adopted;
    }
}
