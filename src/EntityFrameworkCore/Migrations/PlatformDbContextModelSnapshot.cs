/*
 * Records the model as of the latest migration, and EF compares that record with the live model
 * during migration.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace CytaVex.EntityFrameworkCore.Migrations;

// Must match the model, or MigrateAsync refuses with pending model changes.
[DbContext(typeof(PlatformDbContext))]
public class PlatformDbContextModelSnapshot : ModelSnapshot
{
    protected override void BuildModel(ModelBuilder modelBuilder) =>
        modelBuilder.Entity("CytaVex.EntityFrameworkCore.Language", entity =>
        {
            entity.Property<string>("Name");
            entity.Property<string>("DisplayName").IsRequired();
            entity.HasKey("Name");
            entity.ToTable("AbpLanguages");
        });
}
