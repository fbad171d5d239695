/*
 * Builds configuration from an optional appsettings.json in the given folder, then from
 * environment variables, which win where keys overlap.
 */
using Microsoft.Extensions.Configuration;

namespace CytaVex.Configuration;

public static class AppConfigurations
{
    public static IConfigurationRoot Get(string contentRootPath) => new ConfigurationBuilder()
        .SetBasePath(contentRootPath)
        .AddJsonFile("appsettings.json", optional: true)
        .AddEnvironmentVariables()
        .Build();
}
