using System;
using System.Text;

/// <summary>
/// Walks a remote directory tree, raising ItemLoaded for each file and ItemFailed for each
/// directory; a failure in one entry is reported and skipped so the rest of the walk continues.
/// </summary>
public class FileProcessor : Job
{
    public EventHandler<WarningArgs> ItemLoaded;
    public EventHandler<InfoArgs> ItemFailed;
    readonly string remoteDirectory;
    readonly string[] fileNames;

    protected override string InitStatus()
        => "performing remote file download";

    public FileProcessor(string bucket, string remoteDirectory, string[] fileNames)
    {
        BucketName = bucket;
        this.remoteDirectory = remoteDirectory;
        this.fileNames = fileNames;
    }

    public override void Do()
    {
        if (IsCancelled) return;
        BeginWork();

        // Recursion depth follows the directory depth, so a very deep tree can exhaust the stack.
        ProcessEntries(remoteDirectory, fileNames);

        EnsureCallback();
    }

    private void ProcessEntries(string remoteDirectory, string[] fileNames)
    {
        if (IsAborted) return;

        var rd = Encoder.ToDirectoryPrefix(remoteDirectory);

        for (var i = 0; i < fileNames.Length; i++)
        {
            var fn = fileNames[i];
            // Checked per entry so an abort stops the walk between items, not only at the start of
            // each level.
            if (IsAborted) return;
            var rfn = rd + FileInfoReader.GetName(fn);

            if (!FileInfoReader.IsDirectory(fn))
            {
                // Copying the delegate to a local first keeps a handler removed between the null
                // check and the call from causing a null reference.
                var he = ItemLoaded;
                if (he != null)
                {
                    he(this, new WarningArgs { Message = rfn, Detail = fn });
                }
            }
            else
            {
                this.LogInfo("found directory: " + fn);
                var eh = ItemFailed;
                if (eh != null)
                {
                    eh(this, new InfoArgs { Message = rfn, Note = fn });
                }
            }

            try
            {
                // Files are recursed into as well; GetChildren decides what a file yields.
                ProcessEntries(rfn, FileInfoReader.GetChildren(fn));
            }
            catch (Exception e)
            {
                // Builds a failed job for the single entry, carrying this job's session, owner and
                // handlers, so the reporter gets a full context.
                var d = new FileProcessor(BucketName, rd, new[] { fn }) { Session = Session, Context = Context, Owner = Owner, BucketCallback = BucketCallback, ItemFailed = ItemFailed, ItemLoaded = ItemLoaded, State = JobState.Failed, ErrorType = e.GetType().ToString(), ErrorMessage = e.Message };

                ErrorReporter.Report(d);
                this.LogWarning("error downloading " + fn + ": " + d.ErrorSummary + "; skipping");
            }
        }
    }

    private void EnsureCallback()
    {
        // A lookup runs only when none was supplied, and BucketCallback stays null if the request
        // fails.
        if (AppConfig.Current.Options.ResolveBucketCallback)
        {
            var eh = BucketCallback;
            if (eh == null)
            {
                var s3Folder = new SessionRequest(BucketName) { Session = Session };
                if (WorkerPool.ProcessJob(s3Folder))
                {
                    BucketCallback = s3Folder.Result;
                }
            }
        }
    }
}
