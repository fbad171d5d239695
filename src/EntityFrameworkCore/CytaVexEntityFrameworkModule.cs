/*
 * Registers the database context and its model contributors, and takes the Default connection
 * string from configuration.
 */
using CytaVex.Modularity;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace CytaVex.EntityFrameworkCore;

public class CytaVexEntityFrameworkModule : CytaVexModule
{
    public override void ConfigureServices(IServiceCollection services, IConfiguration configuration)
    {
        // A single shared list, which every PlatformDbContext receives through its constructor.
        services.AddSingleton(DbModelContributors.CreateAll());
        services.AddDbContext<PlatformDbContext>(
            options => PlatformDbContextConfigurer.Configure(options, configuration.GetConnectionString("Default")!));
    }
}
