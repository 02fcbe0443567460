using System;
using System.IO;

/// <summary>
/// Local file system helpers.
/// </summary>
public static class FileInfoReader
{
    public static string[] GetFiles(string folder, string mask)
    {
        return Directory.Exists(folder) ? Directory.GetFiles(folder, mask) : new string[0];
    }

    public static bool DirectoryExists(string path)
    {
        return Directory.Exists(path);
    }

    public static string Combine(string folder, string relativePath)
    {
        return Path.Combine(folder, relativePath);
    }

    /// <summary>
    /// The local path of an object key below a folder, with the key's separators turned into
    /// local ones.
    /// </summary>
    public static string GetLocalPath(string folder, string relativeKey)
    {
        return Combine(folder, relativeKey.Replace(Encoder.RemoteSeparator, Encoder.LocalSeparator));
    }

    /// <summary>
    /// The size of a file.
    /// </summary>
    public static long GetFileSize(string path)
    {
        return new FileInfo(path).Length;
    }

    /// <summary>
    /// The time a file was last written.
    /// </summary>
    public static DateTime GetLastWriteTime(string path)
    {
        return File.GetLastWriteTime(path);
    }
}
