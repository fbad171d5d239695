/*
 * Base for modules: subclasses override ConfigureServices to register services, and the default
 * adds nothing.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace CytaVex.Modularity;

public abstract class CytaVexModule
{
    public virtual void ConfigureServices(IServiceCollection services, IConfiguration configuration)
    {
    }
}
