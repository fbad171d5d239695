/*
 * Runs the whole bootstrapper against a new SQLite file for each test. The tests check migration,
 * one-time seeding, refusal of a newer database and legacy adoption, each through a separately
 * opened context.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using CytaVex.Apps.Desktop;
using CytaVex.Apps.MVVM.Services.Application;
using CytaVex.Apps.Startup;
using CytaVex.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using Xunit;

namespace CytaVex.Tests;

// One class: the bootstrapper is static, so these must not run side by side.
public class StartupTests
{
    /// <summary>
    /// Each test gets a temp file named by a GUID, supplied through the environment as
    /// ConnectionStrings:Default.
    /// </summary>
    public StartupTests() => Environment.SetEnvironmentVariable(
        "ConnectionStrings__Default", $"Data Source={Path.GetTempPath()}{Guid.NewGuid()}.db");

    private static PlatformDbContext Open() => new PlatformDbContextFactory().CreateDbContext([]);

    private static async Task<PlatformDbContext> StartAsync()
    {
        AppBootstrapper.Product = new CytaVexStartup();
        // Shutdown runs even when start throws, so the host is stopped and its provider disposed
        // before the next start.
        try { await AppBootstrapper.StartAsync(); }
        finally { await AppBootstrapper.ShutdownAsync(); ApplicationServiceProvider.Shutdown(); }
        return Open();
    }

    [Fact]
    public async Task StartMigratesSeedsOnceAndRefusesNewerDatabase()
    {
        var context = await StartAsync();
        Assert.Equal(["en", "fr"], context.Languages.Select(l => l.Name).OrderBy(n => n));
        // After the delete, the second start must add back only fr: English is not seeded again
        // for this database.
        context.Languages.ExecuteDelete();
        context = await StartAsync();
        Assert.Equal(["fr"], context.Languages.Select(l => l.Name));
        // A history row this build does not know makes the next start throw.
        context.Database.ExecuteSql($"INSERT INTO __EFMigrationsHistory VALUES ({"29991231000000_x"}, {"9.0"})");
        await Assert.ThrowsAsync<InvalidOperationException>(StartAsync);
    }

    [Fact]
    public async Task LegacyDatabaseIsAdopted()
    {
        // EnsureCreated makes the tables without a migrations history, the state adoption looks
        // for.
        Open().Database.EnsureCreated();
        var context = await StartAsync();
        Assert.Equal(["20241123103614_version1.0.0"], context.Database.GetAppliedMigrations());
    }
}
