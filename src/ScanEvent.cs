using System.Linq;

/// <summary>
/// Fills an S3 folder's tree from a full listing of its prefix: objects with their size, time and
/// storage class, and the folders of their key paths.
/// </summary>
public class ScanEvent : Job
{
    private readonly FileNode node;

    public ScanEvent(FileNode node)
    {
        this.node = node;
    }

    protected override string InitStatus()
    {
        return "Scan " + node.Name;
    }

    public override void Do()
    {
        BeginWork();
        var path = new PathInfo(node.Name);
        var listing = new RequestInfo(path.BucketName, path.KeyWithoutBucket, null);
        listing.Do();
        foreach (EntityBase item in listing.Items)
        {
            string[] parts = item.Key.Substring(path.KeyWithoutBucket.Length).Split(Encoder.RemoteSeparator[0]);
            FileNode folder = node;
            for (int index = 0; index < parts.Length - 1; index++)
            {
                folder = folder.Child(parts[index], true);
            }
            if (!item.IsFolder)
            {
                var file = (DirectoryNode)folder.Child(parts.Last(), false);
                file.Size = item.Size;
                file.Modified = item.LastModified;
                file.StorageClass = item.StorageClass;
            }
        }
        SetStatus("Scanned " + node.Name);
    }
}
