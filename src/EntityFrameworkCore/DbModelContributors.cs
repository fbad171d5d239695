using System;
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore;

namespace CytaVex.EntityFrameworkCore;

public static class DbModelContributors
{
    // The ABP-era table, so legacy databases keep their data.
    public static IReadOnlyList<Action<ModelBuilder>> CreateAll() =>
        [model => model.Entity<Language>().ToTable("AbpLanguages").HasKey(language => language.Name)];
}
