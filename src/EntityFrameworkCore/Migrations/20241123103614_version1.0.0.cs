/*
 * The first migration creates AbpLanguages with Name as its primary key. Its id must stay equal to
 * the one that LegacyDatabaseAdopter writes during adoption.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace CytaVex.EntityFrameworkCore.Migrations;

[DbContext(typeof(PlatformDbContext))]
[Migration("20241123103614_version1.0.0")]
public class version100 : Migration
{
    /// <summary>
    /// The columns mirror the two properties of the Language record.
    /// </summary>
    protected override void Up(MigrationBuilder migrationBuilder) => migrationBuilder.CreateTable(
        name: "AbpLanguages",
        columns: table => new
        {
            Name = table.Column<string>("TEXT"),
            DisplayName = table.Column<string>("TEXT")
        },
        constraints: table => table.PrimaryKey("PK_AbpLanguages", x => x.Name));
}
