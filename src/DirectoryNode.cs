/// <summary>
/// A node of the S3 side of a sync: "bucket/key", with the storage class of an object.
/// </summary>
public class DirectoryNode : FileNode
{
    public string StorageClass;

    public DirectoryNode(string name) : base(name, Encoder.RemoteSeparator)
    {
    }
}
