using System;
using System.IO;

public static class Downloader
{
    /// <summary>
    /// Queues the download of one object to a local path in the group. Without Overwrite an
    /// existing file is kept; an object older than since is left out.
    /// </summary>
    public static void Download(string bucket, EntityBase item, string localPath, JobGroup group, TransferOptions options, DateTime since)
    {
        if ((options & TransferOptions.Overwrite) == 0 && File.Exists(localPath) || item.LastModified < since)
        {
            return;
        }
        group.Add(new ReferenceEntry(bucket, item, localPath));
    }
}
