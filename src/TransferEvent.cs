using System;
using System.Collections.Generic;

/// <summary>
/// Runs a compared sync: ItemBuilder turns the checked source items into transfer jobs and the
/// obsolete target items into delete jobs; each job that fails is reported with its node through
/// MessageReceived. A preview transfers nothing.
/// </summary>
public class TransferEvent : ReporterBase
{
    private readonly FileNode source;
    private readonly FileNode target;
    private readonly ServerProfile profile;

    public TransferEvent(FileNode source, FileNode target, ServerProfile profile)
    {
        this.source = source;
        this.target = target;
        this.profile = profile;
    }

    public CompletionHandler MessageReceived
    {
        get { return Notifier; }
        set { Notifier = value; }
    }

    protected override string InitStatus()
    {
        return "Sync " + source.Name + " to " + target.Name;
    }

    public override void Do()
    {
        BeginWork();
        if (profile.Details.Preview)
        {
            return;
        }
        var jobs = new List<Job>();
        ItemBuilder.AddDirectoryEntries(target, profile.Kind, ref jobs);
        ItemBuilder.AddEntries(source, target, source.Name, profile.Kind, ref jobs);
        foreach (Job job in jobs)
        {
            if (!WorkerPool.ProcessJob(job))
            {
                ReportException(new Exception(job.ErrorMessage), job.Name ?? job.Bucket + Encoder.RemoteSeparator + job.Key);
            }
        }
        SetStatus("Sync " + source.Name + " to " + target.Name + " finished");
    }
}
