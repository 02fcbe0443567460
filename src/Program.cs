/*
 * Runs a command-line sync between a local tree and a remote directory tree, in either direction.
 * Run checks the arguments and builds a ServerProfile, then takes one fixed order of steps: load
 * or scan each side, compare them, print a summary, ask to confirm, and transfer. Each step queues
 * one job on the shared pool and blocks on its own AutoResetEvent until the job's Completed
 * callback signals, so no step starts before the previous one has finished. The exit code is 0 on
 * success, or when the user declines, and 31 on every failure this class detects itself.
 */
using System;
using System.Collections.Generic;
using System.Threading;

internal sealed class Program : Helpers
{
    /// <summary>
    /// Shared by every step. Because each caller waits for its job to finish before returning, at
    /// most one of this class's jobs is in flight at a time.
    /// </summary>
    private static readonly WorkerPool pool = new WorkerPool(1);
    private static readonly string usage = StringTable.Get(27282);

    public static int Run(string[] args)
    {
        // Reads args[1] through args[3] unconditionally, so fewer than four arguments must stop
        // here before any indexing happens.
        if (args.Length < 4)
        {
            Console.WriteLine(usage);
            return 31;
        }
        if (!Helpers.ValidateAccount(args[1]))
        {
            Log.Warning(StringTable.Get(21873));
            return 31;
        }

        ServerProfile profile = new ServerProfile
        {
            Address = args[2],
            Location = args[3],
            Details = ParseOptions(args),
        };

        FileNode source = null;
        FileNode target = null;
        int result;
        // The kind decides which side is S3 (the DirectoryNode). For Download S3 is the source;
        // for Upload it is the target.
        if (profile.Kind == ActionKind.Download)
        {
            // Drops the first three characters of the address before building the remote node, so
            // the argument must be at least three characters long or Remove throws.
            source = new DirectoryNode(profile.Address.Remove(0, 3));
            result = ScanDirectory(source);
            if (result != 0)
            {
                return result;
            }
            target = new ScopedNotification(profile.Location);
            result = LoadNode(target);
            if (result != 0)
            {
                return result;
            }
        }
        else if (profile.Kind == ActionKind.Upload)
        {
            source = new ScopedNotification(profile.Address);
            result = LoadNode(source);
            if (result != 0)
            {
                return result;
            }
            // Strips three leading characters from the location, just as the Download branch does
            // for the address.
            target = new DirectoryNode(profile.Location.Remove(0, 3));
            result = ScanDirectory(target);
            if (result != 0)
            {
                return result;
            }
        }
        else
        {
            Log.Error(StringTable.Get(21793));
            return 31;
        }

        // Compare runs only after both sides have loaded without error, because it works on the
        // two node trees built above.
        result = Compare(source, target, profile.Details);
        if (result != 0)
        {
            return result;
        }

        PrintSummary(source, target);

        // Force skips the prompt. Otherwise only a single y or Y keypress continues, and any other
        // key ends the run with 0 and no transfer.
        if (!profile.Details.Force)
        {
            Log.Info(StringTable.Get(21994));
            ConsoleKeyInfo key = Console.ReadKey();
            if ('y' != key.KeyChar && 'Y' != key.KeyChar)
            {
                return 0;
            }
        }
        return Transfer(source, target, profile);
    }

    /// <summary>
    /// Loads a locally built node. The exitCode local is captured by the callback and written on
    /// the job's thread, and it is read only after WaitOne returns, which orders the write before
    /// the read. The wait has no timeout, so it ends only when Completed sets the signal.
    /// </summary>
    private static int LoadNode(FileNode node)
    {
        Log.Info(StringTable.Get(21956));
        Helpers.BeginProgress();
        AutoResetEvent signal = new AutoResetEvent(false);
        int exitCode = 0;

        NodeEvent job = new NodeEvent(node);
        job.Started = (sender, e) => Helpers.ReportProgress((sender as Job).Status);
        job.Completed = (sender, e) =>
        {
            Helpers.EndProgress();
            Job done = sender as Job;
            if (done.HasFailed)
            {
                Log.Error(StringTable.Get(27724) + done.ErrorMessage);
                exitCode = 31;
            }
            signal.Set();
        };
        pool.Enqueue(job);

        signal.WaitOne();
        signal.Dispose();
        return exitCode;
    }

    /// <summary>
    /// Mirrors LoadNode but never calls BeginProgress or EndProgress, so no progress is reported
    /// while the scan runs.
    /// </summary>
    private static int ScanDirectory(FileNode node)
    {
        Log.Info(StringTable.Get(21932));
        AutoResetEvent signal = new AutoResetEvent(false);
        int exitCode = 0;

        pool.Enqueue(new ScanEvent(node)
        {
            Completed = (sender, e) =>
            {
                Job done = sender as Job;
                if (done.HasFailed)
                {
                    Log.Error(StringTable.Get(27730) + done.ErrorMessage);
                    exitCode = 31;
                }
                signal.Set();
            }
        });

        signal.WaitOne();
        signal.Dispose();
        return exitCode;
    }

    /// <summary>
    /// Queues a CopyEvent over both trees with the parsed options. The Count helpers read the
    /// IsNew, IsChanged, IsObsolete and IsSkipped flags from the nodes after this step.
    /// </summary>
    private static int Compare(FileNode source, FileNode target, Config options)
    {
        Log.Info(StringTable.Get(21943));
        Helpers.BeginProgress();
        AutoResetEvent signal = new AutoResetEvent(false);
        int exitCode = 0;

        CopyEvent job = new CopyEvent(source, target, options);
        job.Started = (sender, e) => Helpers.ReportProgress((sender as Job).Status);
        job.Completed = (sender, e) =>
        {
            Helpers.EndProgress();
            Job done = sender as Job;
            if (done.HasFailed)
            {
                Log.Error(StringTable.Get(27699) + done.ErrorMessage);
                exitCode = 31;
            }
            signal.Set();
        };
        pool.Enqueue(job);

        signal.WaitOne();
        signal.Dispose();
        return exitCode;
    }

    /// <summary>
    /// New, changed and skipped counts come from the source tree, while obsolete counts come from
    /// the target tree. Each size slot receives null when its total is zero, and string.Format
    /// prints null as an empty string, so a zero size leaves no text in the summary.
    /// </summary>
    private static void PrintSummary(FileNode source, FileNode target)
    {
        long newCount = 0L;
        long newSize = 0L;
        CountNew(source, ref newCount, ref newSize);

        long changedCount = 0L;
        long changedSize = 0L;
        CountChanged(source, ref changedCount, ref changedSize);

        long obsoleteCount = 0L;
        long obsoleteSize = 0L;
        CountObsolete(target, ref obsoleteCount, ref obsoleteSize);

        long skippedCount = 0L;
        long skippedSize = 0L;
        CountSkipped(source, ref skippedCount, ref skippedSize);

        Log.Info(StringTable.Get(21891));
        Log.Info(string.Format(StringTable.Get(27255), new object[]
        {
            newCount,
            newSize > 0L ? StringTable.Get(27136) + SizeFormatter.Format(newSize) + StringTable.Get(27165) : null,
            changedCount,
            changedSize > 0L ? StringTable.Get(27136) + SizeFormatter.Format(changedSize) + StringTable.Get(27165) : null,
            obsoleteCount,
            obsoleteSize > 0L ? StringTable.Get(27136) + SizeFormatter.Format(obsoleteSize) + StringTable.Get(27165) : null,
            skippedCount,
            skippedSize > 0L ? StringTable.Get(27136) + SizeFormatter.Format(skippedSize) + StringTable.Get(27165) : null,
            source.FileCount,
            source.TotalSize > 0L ? StringTable.Get(27136) + SizeFormatter.Format(source.TotalSize) + StringTable.Get(27165) : null,
        }));
    }

    /// <summary>
    /// Counts every flagged node, directories included, but adds only file sizes to the total. A
    /// flagged directory is counted and then descended into. For example, a new directory holding
    /// two new files of 10 and 20 bytes gives count 3 and size 30.
    /// </summary>
    private static void CountNew(FileNode node, ref long count, ref long size)
    {
        FileNode[] children = node.Children;
        for (int index = 0; index < children.Length; index++)
        {
            FileNode child = children[index];
            if (child.IsNew)
            {
                count++;
                Log.Info(StringTable.Get(27167) + child.Name);
            }
            if (child.IsDirectory)
            {
                CountNew(child, ref count, ref size);
            }
            else if (child.IsNew)
            {
                size += child.Size;
            }
        }
    }

    /// <summary>
    /// Same walk as CountNew, keyed on IsChanged.
    /// </summary>
    private static void CountChanged(FileNode node, ref long count, ref long size)
    {
        FileNode[] children = node.Children;
        for (int index = 0; index < children.Length; index++)
        {
            FileNode child = children[index];
            if (child.IsChanged)
            {
                count++;
                Log.Info(StringTable.Get(27162) + child.Name);
            }
            if (child.IsDirectory)
            {
                CountChanged(child, ref count, ref size);
            }
            else if (child.IsChanged)
            {
                size += child.Size;
            }
        }
    }

    /// <summary>
    /// Same walk, keyed on IsObsolete. PrintSummary calls it on the target tree rather than the
    /// source.
    /// </summary>
    private static void CountObsolete(FileNode node, ref long count, ref long size)
    {
        FileNode[] children = node.Children;
        for (int index = 0; index < children.Length; index++)
        {
            FileNode child = children[index];
            if (child.IsObsolete)
            {
                count++;
                Log.Info(StringTable.Get(27373) + child.Name);
            }
            if (child.IsDirectory)
            {
                CountObsolete(child, ref count, ref size);
            }
            else if (child.IsObsolete)
            {
                size += child.Size;
            }
        }
    }

    /// <summary>
    /// Same walk, keyed on IsSkipped.
    /// </summary>
    private static void CountSkipped(FileNode node, ref long count, ref long size)
    {
        FileNode[] children = node.Children;
        for (int index = 0; index < children.Length; index++)
        {
            FileNode child = children[index];
            if (child.IsSkipped)
            {
                count++;
                Log.Info(StringTable.Get(27364) + child.Name);
            }
            if (child.IsDirectory)
            {
                CountSkipped(child, ref count, ref size);
            }
            else if (child.IsSkipped)
            {
                size += child.Size;
            }
        }
    }

    /// <summary>
    /// Each MessageReceived event appends that node's name to failedPaths. The list is read only
    /// after the wait, once the job has completed. The run returns 31 if the job itself failed or
    /// if any name was collected, even when the job reports success.
    /// </summary>
    private static int Transfer(FileNode source, FileNode target, ServerProfile profile)
    {
        Log.Info(StringTable.Get(27388));
        AutoResetEvent signal = new AutoResetEvent(false);
        bool failed = false;
        List<string> failedPaths = new List<string>();

        pool.Enqueue(new TransferEvent(source, target, profile)
        {
            MessageReceived = (sender, e) => failedPaths.Add(e.Node.Name),
            Completed = (sender, e) =>
            {
                Job done = sender as Job;
                failed = done.HasFailed;
                if (failed)
                {
                    Log.Error(StringTable.Get(27671) + done.ErrorMessage);
                }
                signal.Set();
            }
        });

        signal.WaitOne();
        signal.Dispose();

        if (failedPaths.Count > 0)
        {
            PrintList(failedPaths.ToArray());
        }
        else
        {
            Log.Info(StringTable.Get(27335));
        }

        if (failed || failedPaths.Count > 0)
        {
            return 31;
        }
        return 0;
    }

    /// <summary>
    /// Prints each item through a format string taken from the string table, one line per item,
    /// between 80-character dash rules.
    /// </summary>
    private static void PrintList(string[] items)
    {
        Console.ForegroundColor = ConsoleColor.Yellow;
        Console.WriteLine();
        Console.WriteLine();
        Console.WriteLine(new string('-', 80));
        Console.WriteLine(StringTable.Get(27302));
        Console.WriteLine(new string('-', 80));
        foreach (string item in items)
        {
            Console.WriteLine(StringTable.Get(27304), item);
        }
        Console.WriteLine(new string('-', 80));
        Console.WriteLine();
    }

    /// <summary>
    /// Only args[4] is examined, and each flag is matched as a substring, so several flags can be
    /// combined in one argument in any order. With no fifth argument, only Preview is set
    /// explicitly and every other field keeps the value it has in a new Config.
    /// </summary>
    private static Config ParseOptions(string[] args)
    {
        Config options = new Config();
        options.Preview = false;
        if (args.Length < 5)
        {
            return options;
        }

        string flags = args[4];
        if (flags.Contains(StringTable.Get(27288)))
        {
            options.Mode = CopyMode.Primary;
        }
        if (flags.Contains(StringTable.Get(27290)))
        {
            options.Mode = CopyMode.Secondary;
        }
        // Runs after the two single-mode checks so that its result wins: when both markers are
        // present, Mode ends up as Both instead of Secondary.
        if (flags.Contains(StringTable.Get(27288)) && flags.Contains(StringTable.Get(27290)))
        {
            options.Mode = CopyMode.Both;
        }
        if (flags.Contains(StringTable.Get(27284)))
        {
            options.Overwrite = true;
        }
        if (flags.Contains(StringTable.Get(27286)))
        {
            options.Preview = true;
        }
        if (flags.Contains(StringTable.Get(27280)))
        {
            options.Force = true;
        }
        return options;
    }
}
