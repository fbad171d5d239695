using System;
using System.Threading.Tasks;
using CytaVex.Apps.MVVM.Services.Logging;
using CytaVex.Apps.Startup;
using CytaVex.EntityFrameworkCore;
using CytaVex.EntityFrameworkCore.Seed;
using CytaVex.Infrastructure;
using CytaVex.Modularity;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace CytaVex.Apps.Desktop;

// The shipped client's wiring, handed to the bootstrapper by Program.Main.
internal sealed class CytaVexStartup : IProductStartup
{
    public void ConfigureHostServices(IServiceCollection services, IConfiguration configuration)
    {
        new CytaVexCoreModule().ConfigureServices(services, configuration);
        new CytaVexEntityFrameworkModule().ConfigureServices(services, configuration);
        new PlatformApplicationModule().ConfigureServices(services, configuration);
        new CytaVexApplicationModule().ConfigureServices(services, configuration);
    }

    public async Task InitializeDatabaseAsync(IServiceProvider services)
    {
        using var scope = services.CreateScope();
        var dbContext = scope.ServiceProvider.GetRequiredService<PlatformDbContext>();
        // Guards run before anything touches the schema
        await SchemaUpgradeGuard.EnsureClientCanUseDatabaseAsync(dbContext.Database);

        // Back up before anything changes the schema, under the migration lock.
        // The legacy adopter runs under the same lock.
        await using (var migrationLock = await SchemaUpgradeGuard.AcquireMigrationLockAsync(dbContext.Database, 180))
        {
            // Adoption runs before MigrateAsync so a baselined legacy database does not have its
            // earliest migrations replayed.
            if (await LegacyDatabaseAdopter.AdoptIfNeededAsync(dbContext.Database, true) == LegacyAdoptionDecision.Adopted)
                AppLog.Warning("Legacy ABP-era database adopted: baselined at {Baseline}, pre-adoption backup taken",
                    "20241123103614_version1.0.0");
            var appVersion = typeof(CytaVexStartup).Assembly.GetName().Version?.ToString(3) ?? "0.0.0";
            var preMigration = await PreMigrationBackup.BackupIfMigrationsPendingAsync(dbContext.Database, appVersion);
            if (preMigration == PreMigrationBackupDecision.Backed)
                AppLog.Warning("Pending migrations: pre-migration backup taken before upgrading to {Version}", appVersion);
            else if (preMigration == PreMigrationBackupDecision.IncrementalOnly)
                AppLog.Warning("Pending migrations on an Azure-managed engine: BACKUP TO DISK unavailable, relying on platform point-in-time restore");
            // Runs only after the backup decision, still inside the lock, so two clients cannot
            // migrate the same database at once.
            await dbContext.Database.MigrateAsync();

            // Each installed plugin reconciles its own schema under the same migration lock, on the same database.
            var pluginConnection = dbContext.Database.GetDbConnection().ConnectionString;
            var persistences = scope.ServiceProvider.GetServices<IPluginPersistence>();
            foreach (var persistence in persistences)
            {
                AppLog.Information("Plugin persistence {Plugin}: applying migrations", persistence.Name);
                await persistence.MigrateAsync(pluginConnection);
            }
        }

        // Draining here resets the tally, so the seed phase below counts only its own queries.
        var (_, migrateQueries, migrateSqlMs) = ScreenQueryTally.Drain("startup");
        AppLog.Information("Startup phase migrate+guards: {Queries} SQL queries, {SqlMs} ms", migrateQueries, migrateSqlMs);

        // Gate the per-startup data work on the running version: a marker written after the reference seeds
        // succeed for this version lets every later start of the same version skip them.
        // A seed failure propagates before the marker is ever written, so the next start re-tries the seeds.
        var source = dbContext.Database.GetDbConnection();
        var version = typeof(CytaVexStartup).Assembly.GetName().Version?.ToString(3) ?? "0.0.0";
        // The marker is keyed by server, database and version, so switching database or upgrading
        // reruns the static seeds once.
        var seedKey = SeedMarker.KeyFor(source.DataSource ?? "", source.Database ?? "", version);
        var seedAlreadyDone = SeedMarker.IsSeeded(seedKey);
        // SeedHostDb always runs; only the static reference data is skipped once this version's
        // marker exists.
        SeedHelper.SeedHostDb(dbContext, seedStaticReferenceData: !seedAlreadyDone);
        // Marked only after SeedHostDb returns, so a throwing seed leaves the marker unwritten.
        if (!seedAlreadyDone)
            SeedMarker.MarkSeeded(seedKey);

        var (_, seedQueries, seedSqlMs) = ScreenQueryTally.Drain("startup");
        AppLog.Information("Startup phase seed (static seeds {Mode}): {Queries} SQL queries, {SqlMs} ms",
            seedAlreadyDone ? "skipped" : "run", seedQueries, seedSqlMs);
    }
}
