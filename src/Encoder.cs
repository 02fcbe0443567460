using System.IO;

/// <summary>
/// Separators and key helpers: S3 keys use '/', local paths this machine's separator.
/// </summary>
public static class Encoder
{
    public static readonly string RemoteSeparator = "/";
    public static readonly string LocalSeparator = Path.DirectorySeparatorChar.ToString();

    public static bool IsFolderPath(string key)
    {
        return key.EndsWith(RemoteSeparator);
    }

    /// <summary>
    /// The folder part of a key with its trailing separator, e.g. "a/b/c.txt" gives "a/b/"; a key
    /// without a folder gives "".
    /// </summary>
    public static string GetDirectory(string key)
    {
        return key.Substring(0, key.LastIndexOf(RemoteSeparator) + 1);
    }

    public static string Concat(string path, string separator)
    {
        return path.EndsWith(separator) ? path : path + separator;
    }
}
