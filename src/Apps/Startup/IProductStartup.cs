/*
 * Product hooks the bootstrapper calls in order: services are registered before the host is built,
 * and the database is set up after the host starts.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace CytaVex.Apps.Startup;

public interface IProductStartup
{
    void ConfigureHostServices(IServiceCollection services, IConfiguration configuration);

    Task InitializeDatabaseAsync(IServiceProvider services);
}
