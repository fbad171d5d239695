/*
 * Adds French, and also English when asked, to the context's languages.
 */
using System.Collections.Generic;

namespace CytaVex.EntityFrameworkCore.Seed;

public static class SeedHelper
{
    public static void SeedHostDb(PlatformDbContext context, bool seedStaticReferenceData)
    {
        var languages = new List<Language> { new("fr", "Français") };
        if (seedStaticReferenceData)
            languages.Add(new("en", "English"));
        foreach (var language in languages)
            if (context.Languages.Find(language.Name) == null)
                context.Languages.Add(language);
        context.SaveChanges();
    }
}
