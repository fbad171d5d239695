/*
 * Language row keyed by Name, mapped to AbpLanguages in DbModelContributors.
 */
namespace CytaVex.EntityFrameworkCore;

public record Language(string Name, string DisplayName);
