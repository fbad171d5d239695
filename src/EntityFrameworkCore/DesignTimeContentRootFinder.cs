using System.IO;

namespace CytaVex.EntityFrameworkCore;

// Under dotnet ef too, the program's assembly sits in its output folder beside appsettings.json.
public static class DesignTimeContentRootFinder
{
    public static string CalculateContentRootFolder() =>
        Path.GetDirectoryName(typeof(DesignTimeContentRootFinder).Assembly.Location)!;
}
