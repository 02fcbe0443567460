/*
 * Runs queued jobs on a self-sizing set of background threads. Enqueue stores a job under the
 * queue lock and calls SpawnWorkers, which tops the thread list up to MaxWorkers. Each thread
 * polls the queue, runs jobs through ProcessJob, and exits after a minute without work or when the
 * list exceeds MaxWorkers. ProcessJob retries failed jobs, sorting exceptions by type name through
 * HandleWebException, IsTransientError and IsPermanentError. The jobs queue and workers list serve
 * as their own locks, and activeJobs drives IsIdle, IsBusy and the Drained event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;

public class WorkerPool
{
    public JobEventHandler JobStarting;
    public JobEventHandler JobQueued;
    public EventHandler Drained;

    /// <summary>
    /// Read under the queue lock because workers dequeue concurrently.
    /// </summary>
    public long QueueCount
    {
        get
        {
            lock (jobs)
            {
                return jobs.Count;
            }
        }
    }

    private int maxWorkers;
    public int MaxWorkers
    {
        get
        {
            return maxWorkers;
        }
        set
        {
            // Raising the limit starts threads at once. Lowering it only makes surplus workers
            // exit at their next loop check, one at a time while the count exceeds the limit.
            maxWorkers = value;
            SpawnWorkers();
        }
    }

    /// <summary>
    /// Counts jobs currently inside ProcessJob, not queued ones, and is changed only through
    /// Interlocked.
    /// </summary>
    private int activeJobs;
    private Queue<Job> jobs = new Queue<Job>();

    private readonly List<Thread> workers = new List<Thread>();

    public WorkerPool(int workerCount)
    {
        maxWorkers = workerCount;
    }

    private void SpawnWorkers()
    {
        lock (workers)
        {
            // Returns with nothing to do when the list already meets or exceeds the limit, as
            // after MaxWorkers is lowered.
            if (workers.Count >= maxWorkers)
                return;

            int missing = maxWorkers - workers.Count;

            for (int i = 0; i < missing; i++)
            {
                // Background threads do not keep the process alive when it exits.
                var thread = new Thread(WorkerLoop) { IsBackground = true };
                thread.Start();
                workers.Add(thread);
            }
        }
    }

    public bool IsIdle
    {
        get
        {
            // Queued jobs do not count, so the pool reads idle while jobs still wait for a
            // worker's next poll.
            return activeJobs <= 0;
        }
    }

    public bool IsBusy
    {
        get
        {
            return activeJobs > 0;
        }
    }

    private void WorkerLoop()
    {
        var idleSince = DateTime.Now;

        while (true)
        {
            // Polls every millisecond rather than waiting on a signal.
            Thread.Sleep(1);

            lock (workers)
            {
                var idle = DateTime.Now - idleSince;
                // Removal happens under the same lock SpawnWorkers counts with, so a departing
                // thread is never counted as live.
                if (idle.TotalMinutes > 1 ||
                    workers.Count > maxWorkers)
                {
                    workers.Remove(Thread.CurrentThread);
                    break;
                }
            }

            Job job = null;

            lock (jobs)
            {
                // The continue skips the idleSince reset at the bottom, so empty polls keep
                // counting toward the one-minute exit.
                if (jobs.Count <= 0)
                    continue;

                job = jobs.Dequeue();
                if (job == null)
                    continue;
            }

            Interlocked.Increment(ref activeJobs);

            if (JobStarting != null)
                JobStarting(this, new JobEventArgs
                {
                    Job = job
                });

            ProcessJob(job);

            Interlocked.Decrement(ref activeJobs);

            // The 100 ms pause and second check keep Drained from firing when another job starts
            // right away. Several workers finishing together may each raise it.
            if (IsIdle)
            {
                Thread.Sleep(100);

                if (IsIdle && Drained != null)
                    Drained(this, EventArgs.Empty);
            }

            idleSince = DateTime.Now;
        }
    }

    public static bool ProcessJob(Job job)
    {
        // Retries until the attempt counter passes the limit or the stop flag is set. Example:
        // Attempts 0 and MaxRetries 2 allow up to three attempts.
        while (job.Attempts <= job.MaxRetries && !job.IsAborted)
        {
            try
            {
                job.State = JobState.Running;

                job.Do();

                // SetsFinalState decides whether success marks the job Finished or keeps whatever
                // state the job body set.
                job.State = (job.SetsFinalState ? JobState.Finished : job.State);

                job.Finally();

                return true;
            }
            catch (Exception ex)
            {
                job.ErrorType = ex.GetType().ToString();
                job.ErrorMessage = ex.Message;

                var webException = ex as WebException;

                if (webException != null)
                {
                    HandleWebException(job, webException);
                }
                else if (!(ex is ThreadAbortException) && !(ex.InnerException is ThreadAbortException))
                {
                    Log.Warning(String.Format(StringTable.Get(58766), ex, job.Description));
                }

                // A type name in the IsTransientError set ends retrying at once, skipping the
                // delay and the attempt increment, and falls through to the failure path.
                if (IsTransientError(job.ErrorType))
                    break;

                // RetryDelay is in seconds, so a value of 5 sleeps 5000 ms before the next
                // attempt.
                Thread.Sleep(AppConfig.Settings.RetryDelay.Value * 1000);
            }

            job.Attempts++;
        }

        // Reached when attempts run out, the job is aborted, or the loop broke. Finally runs on
        // this path as well as on success.
        job.State = (job.SetsFinalState ? JobState.Failed : job.State);

        job.Finally();

        return false;
    }

    private static void HandleWebException(Job job, WebException exception)
    {
        job.ReadErrorReply(exception);

        if (StringTable.Get(58782).Equals(job.ErrorType))
        {
            job.ErrorMessage = job.ErrorMessage.Replace(StringTable.Get(58769), StringTable.Get(64077));
        }

        // The first such failure while sending a body uses up the quiet retry. The flag is cleared
        // and the method returns without logging or changing state, so a repeat failure is handled
        // normally.
        if (StringTable.Get(64086).Equals(job.ErrorType)
            && job.IsSendingBody
            && job.MayRetryQuietly)
        {
            job.MayRetryQuietly = false;
            return;
        }

        // Attempts equals MaxRetries only on the last allowed attempt. Earlier failures therefore
        // log at info level, and only the final permanent one logs a warning and keeps its type.
        if (IsPermanentError(job.ErrorType) && job.Attempts == job.MaxRetries)
        {
            Log.Warning(String.Format(StringTable.Get(64037), job.Status, job.Description));
            job.KeepErrorType(job.ErrorType);
        }
        else
        {
            Log.Info(String.Format(StringTable.Get(64037), job.Status, job.Description));
        }

        if (IsPermanentError(job.ErrorType) && !job.IsAborted)
            job.State = JobState.Failed;
    }

    public static bool IsTransientError(string typeName)
    {
        return StringTable.Get(64245).Equals(typeName) ||
            StringTable.Get(64148).Equals(typeName) ||
            StringTable.Get(64352).Equals(typeName) ||
            StringTable.Get(64002).Equals(typeName) ||
            StringTable.Get(64214).Equals(typeName) ||
            StringTable.Get(64188).Equals(typeName) ||
            StringTable.Get(64350).Equals(typeName) ||
            StringTable.Get(64015).Equals(typeName) ||
            StringTable.Get(64333).Equals(typeName) ||
            StringTable.Get(64170).Equals(typeName) ||
            StringTable.Get(64053).Equals(typeName) ||
            StringTable.Get(64183).Equals(typeName) ||
            StringTable.Get(64192).Equals(typeName) ||
            StringTable.Get(64232).Equals(typeName) ||
            StringTable.Get(64138).Equals(typeName);
    }

    public static bool IsPermanentError(string typeName)
    {
        // The list is negated, so any type name not among these counts as permanent, including
        // null.
        return !(StringTable.Get(64303).Equals(typeName) ||
            StringTable.Get(64313).Equals(typeName) ||
            StringTable.Get(64304).Equals(typeName) ||
            StringTable.Get(64266).Equals(typeName) ||
            StringTable.Get(64281).Equals(typeName) ||
            StringTable.Get(64492).Equals(typeName) ||
            StringTable.Get(64482).Equals(typeName) ||
            StringTable.Get(64463).Equals(typeName) ||
            StringTable.Get(64471).Equals(typeName) ||
            StringTable.Get(64440).Equals(typeName) ||
            StringTable.Get(64415).Equals(typeName) ||
            StringTable.Get(63610).Equals(typeName));
    }

    public void Clear()
    {
        lock (jobs)
            jobs.Clear();

        lock (workers)
        {
            try
            {
                // Each worker gets up to 100 ms to end on its own, and those still running are
                // aborted. Where is lazy, so each Join runs as ForEach reaches that worker.
                CollectionExtensions.ForEach(workers.Where(worker => !worker.Join(100)), worker => worker.Abort());
            }
            catch (ThreadAbortException)
            {
            }
            workers.Clear();
        }
        Log.Info(StringTable.Get(63568));
    }

    public void ClearIfIdle()
    {
        if (IsIdle)
            Clear();
    }

    public void Enqueue(Job job)
    {
        lock (jobs)
        {
            // JobQueued is raised inside the lock, so its handlers run while the queue is locked.
            job.State = JobState.Queued;
            job.Owner = this;
            jobs.Enqueue(job);
            if (JobQueued != null)
                JobQueued(this, new JobEventArgs
                {
                    Job = job
                });
        }

        // Workers are topped up only after the queue lock is released.
        SpawnWorkers();
    }

    public void EnqueueAll(Job[] items)
    {
        CollectionExtensions.ForEach(items, EnqueueItem);
    }

    public void EnqueueWithCallback(Job job, EventHandler callback)
    {
        // Replaces any callback already set on the job.
        job.Completed = callback;
        Enqueue(job);
    }

    public void EnqueueAllWithCallback(Job[] items, EventHandler callback)
    {
        CollectionExtensions.ForEach(items, item => EnqueueWithCallback(item, callback));
    }

    public void Defer(Job job, bool hold)
    {
        // A held job is owned and announced through JobQueued but never put in the queue. Only a
        // false hold reaches Enqueue.
        if (hold)
        {
            job.Owner = this;
            job.State = JobState.Held;

            if (JobQueued != null)
                JobQueued(this, new JobEventArgs
                {
                    Job = job
                });
            return;
        }
        Enqueue(job);
    }

    public void PruneJobs()
    {
        lock (jobs)
        {
            if (jobs.Count == 0)
                return;

            var snapshot = jobs.ToArray();
            var remaining = new Queue<Job>();

            for (int i = 0; i < snapshot.Length; i++)
            {
                var job = snapshot[i];
                // For example, a queue of A, B (Held), C becomes A, C.
                if (job.State != JobState.Removed
                    && job.State != JobState.Held)
                {
                    remaining.Enqueue(job);
                }
            }

            // Refills the queue in the original order without the jobs in either of the two
            // removed states. The queue object stays, since it is also the lock.
            jobs.Clear();
            CollectionExtensions.ForEach(remaining, jobs.Enqueue);
        }
    }

    private void EnqueueItem(Job job)
    {
        Enqueue(job);
    }
}
