/*
 * Job that downloads one object with a GET request and writes the body to the local path in Name.
 * It creates the parent folders first and overwrites any existing file.
 */
using System.IO;
using System.Net;

/// <summary>
/// Downloads one object to a local path, creating the folders on the way.
/// </summary>
public class ReferenceEntry : Job
{
    public bool MakePublic;

    public ReferenceEntry(string bucket, EntityBase item, string localPath)
    {
        Bucket = bucket;
        Key = item.Key;
        Name = localPath;
    }

    protected override string InitStatus()
    {
        return "Download " + Bucket + "/" + Key + " to " + Name;
    }

    public override void Do()
    {
        BeginWork();
        // GetFullPath comes first so that a bare file name still yields a parent folder rather
        // than an empty directory name, which CreateDirectory would reject.
        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(Name)));
        using (HttpWebResponse response = Send(CreateRequest("GET", Bucket, Key, null)))
        using (Stream stream = response.GetResponseStream())
        using (FileStream file = File.Create(Name))
        {
            stream.CopyTo(file);
        }
        SetStatus("Downloaded " + Bucket + "/" + Key + " to " + Name);
    }
}
