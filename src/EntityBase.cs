using System;
using System.Net;

/// <summary>
/// An S3 object or folder entry; a folder's key ends with the delimiter.
/// </summary>
public class EntityBase
{
    public string Key;
    public string VersionId;
    public long Size;
    public DateTime LastModified;
    public string StorageClass;
    public WebHeaderCollection Metadata;

    public EntityBase(string key)
    {
        Key = key;
    }

    public bool IsFolder
    {
        get { return Encoder.IsFolderPath(Key); }
    }

    public string GetRelativePath(string basePath)
    {
        return Key.StartsWith(basePath) ? Key.Substring(basePath.Length) : Key;
    }
}
