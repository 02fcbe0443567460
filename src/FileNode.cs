using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// A file or folder of a sync tree. Name is the full path (a local path, or "bucket/key" on S3),
/// RootName the last part of it. CopyEvent sets the flags; the checked items are transferred.
/// </summary>
public class FileNode
{
    public string Name;
    public string Delimiter;
    public string RootName;
    public bool IsDirectory;
    public long Size;
    public DateTime Modified;
    public bool IsNew;
    public bool IsChanged;
    public bool IsObsolete;
    public bool IsSkipped;
    public bool IsChecked;
    public bool IsMakePublic;
    public bool IsFailed;
    public string Message;
    private readonly List<FileNode> children = new List<FileNode>();

    public FileNode(string name, string delimiter)
    {
        Name = name.Length > delimiter.Length ? name.TrimEnd(delimiter[0]) : name;
        Delimiter = delimiter;
        RootName = Name.Substring(Name.LastIndexOf(delimiter) + 1);
        IsDirectory = true;
    }

    public FileNode[] Children
    {
        get { return children.ToArray(); }
    }

    public IEnumerable<FileNode> Objects
    {
        get { return children; }
    }

    public bool HasObjects
    {
        get { return children.Count > 0; }
    }

    /// <summary>
    /// An obsolete target item is one to delete.
    /// </summary>
    public bool IsFileObject
    {
        get { return IsObsolete; }
    }

    public bool IsPartiallyChecked
    {
        get { return !IsChecked && children.Any(child => child.IsChecked || child.IsPartiallyChecked); }
    }

    public long FileCount
    {
        get { return children.Sum(child => child.IsDirectory ? child.FileCount : 1); }
    }

    public long TotalSize
    {
        get { return children.Sum(child => child.IsDirectory ? child.TotalSize : child.Size); }
    }

    /// <summary>
    /// The child of that name, added as a node of the same kind when it is not there yet.
    /// </summary>
    public FileNode Child(string rootName, bool isDirectory)
    {
        FileNode child = children.FirstOrDefault(c => c.RootName == rootName && c.IsDirectory == isDirectory);
        if (child == null)
        {
            child = (FileNode)Activator.CreateInstance(GetType(), Name + Delimiter + rootName);
            child.IsDirectory = isDirectory;
            children.Add(child);
        }
        return child;
    }
}
