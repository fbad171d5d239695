/*
 * Contract for a named plugin that migrates its own storage from a connection string.
 */
using System.Threading.Tasks;

namespace CytaVex.Modularity;

public interface IPluginPersistence
{
    string Name { get; }

    Task MigrateAsync(string connectionString);
}
