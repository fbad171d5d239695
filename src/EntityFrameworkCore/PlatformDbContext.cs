/*
 * A database context whose whole model comes from the injected list of contributors.
 */
using System;
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore;

namespace CytaVex.EntityFrameworkCore;

public class PlatformDbContext(DbContextOptions<PlatformDbContext> options, IReadOnlyList<Action<ModelBuilder>> contributors)
    : DbContext(options)
{
    public DbSet<Language> Languages => Set<Language>();

    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        // The contributors run in list order; an empty list maps no entities at all.
        foreach (var contribute in contributors)
            contribute(modelBuilder);
    }
}
