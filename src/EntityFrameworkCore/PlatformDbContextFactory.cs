/*
 * Builds a PlatformDbContext for EF Core design-time tooling, reading the Default connection
 * string from the configuration found under the computed content root.
 */
using System;
using CytaVex.Configuration;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Design;
using Microsoft.Extensions.Configuration;

namespace CytaVex.EntityFrameworkCore;

public class PlatformDbContextFactory : IDesignTimeDbContextFactory<PlatformDbContext>
{
    public PlatformDbContext CreateDbContext(string[] args)
    {
        var builder = new DbContextOptionsBuilder<PlatformDbContext>();
        var config = AppConfigurations.Get(DesignTimeContentRootFinder.CalculateContentRootFolder());
        // A missing Default connection string stops context creation here with an explicit error,
        // before any options are configured.
        var connString = config.GetConnectionString("Default")
            ?? throw new InvalidOperationException("ConnectionStrings.Default missing from configuration.");
        PlatformDbContextConfigurer.Configure(builder, connString);
        return new PlatformDbContext(builder.Options, DbModelContributors.CreateAll());
    }
}
