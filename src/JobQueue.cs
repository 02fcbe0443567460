using System;

/// <summary>
/// Reports the jobs of a transfer that failed for good.
/// </summary>
public static class JobQueue
{
    public static EventHandler<JobEventArgs> JobFailed;
}
