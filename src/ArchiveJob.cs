using System;

/// <summary>
/// Lists the items under the path, downloads each one, then downloads the path itself.
/// </summary>
public class ArchiveJob : Job
{
    protected override string InitStatus()
    {
        return StringTable.Get(62592) + path + StringTable.Get(62618);
    }

    public ArchiveJob(string path)
    {
        this.path = path;
    }

    public override void Do()
    {
        // A job cancelled before it starts does no work and sets no status.
        if (cancelled)
        {
            return;
        }
        this.startTimeCounting();
        this.setStatus(StringTable.Get(62816) + path + StringTable.Get(62798));

        RequestInfo requestInfo = new RequestInfo(path) { formInvoked = formInvoked };
        requestInfo.Do();
        // Each item download runs in list order, and all of them finish before the path itself is
        // downloaded.
        CollectionExtensions.ForEach<EntityBase>(requestInfo.Items, new Action<EntityBase>(this.DownloadItem));

        // A null item makes this command act on the path itself.
        new DownloadCommand(path, null) { formInvoked = formInvoked }.Do();
    }

    private void DownloadItem(EntityBase item)
    {
        new DownloadCommand(path, item) { formInvoked = formInvoked }.Do();
    }
}
