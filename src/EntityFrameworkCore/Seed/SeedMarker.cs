/*
 * Records that seeding was done for a server, database and version by writing an empty file, named
 * by a hash, in a CytaVex seeds folder under local application data.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using static System.Environment;

namespace CytaVex.EntityFrameworkCore.Seed;

public static class SeedMarker
{
    private static readonly string Folder =
        Path.Combine(GetFolderPath(SpecialFolder.LocalApplicationData, SpecialFolderOption.Create), "CytaVex", "seeds");

    // Hashed, so any server or database name makes a safe file name.
    public static string KeyFor(string server, string database, string version) =>
        Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes($"{server}\n{database}\n{version}")));

    /// <summary>
    /// KeyFor gives 64 uppercase hex characters, and the newlines keep the server and database
    /// parts from running together.
    /// </summary>
    public static bool IsSeeded(string key) => File.Exists(Path.Combine(Folder, key));

    /// <summary>
    /// Only the file's existence counts, so writing it again just overwrites an empty file.
    /// </summary>
    public static void MarkSeeded(string key) =>
        File.WriteAllBytes(Path.Combine(Directory.CreateDirectory(Folder).FullName, key), []);
}
