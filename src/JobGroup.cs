using System;
using System.Threading;

/// <summary>
/// Runs the jobs of one transfer on a worker pool; IsRunning turns false once all have finished.
/// Each finished job is reported to ProgressNotifier, and each failed one to JobQueue.
/// </summary>
public class JobGroup
{
    private static readonly WorkerPool pool = new WorkerPool(4);
    private int running;

    public bool IsRunning
    {
        get { return running > 0; }
    }

    public void Add(Job job)
    {
        Interlocked.Increment(ref running);
        pool.EnqueueWithCallback(job, OnFinished);
    }

    private void OnFinished(object sender, EventArgs e)
    {
        Job job = (Job)sender;
        if (job.HasFailed && JobQueue.JobFailed != null)
        {
            JobQueue.JobFailed(this, new JobEventArgs { Job = job });
        }
        if (ProgressNotifier.ProgressChanged != null)
        {
            ProgressNotifier.ProgressChanged(job, EventArgs.Empty);
        }
        Interlocked.Decrement(ref running);
    }
}
