/*
 * Uploads local files to a remote bucket and key from command-line arguments. RunTransfer
 * validates the arguments, splits the local path into a folder and a file mask, and collects the
 * matching files. It then attaches a tracker to the failure and completion events and starts the
 * upload. The calling thread waits on an AutoResetEvent until the uploader signals completion,
 * then prints any failed jobs and returns 0x1f if there were any.
 */
using System;
using System.Collections.Generic;
using System.Threading;

internal sealed class FileTransfer : Helpers
{
    private static readonly string UsageText = StringTable.Get(0x512e);

    /// <summary>
    /// Needs four arguments: index 1 is the account, index 2 the local path and index 3 the remote
    /// target. No matching files is treated as success and returns 0.
    /// </summary>
    public static int RunTransfer(string[] args)
    {
        TransferTracker tracker = new TransferTracker();
        if (args.Length < 4)
        {
            Console.WriteLine(UsageText);
            return 0x1f;
        }
        if (!Helpers.ValidateAccount(args[1]))
        {
            Log.Error(StringTable.Get(0x50a1));
            return 0x1f;
        }
        string folder;
        string mask;
        SplitLocalPath(args[2], out folder, out mask);
        string[] files = FileInfoReader.GetFiles(folder, mask);
        if (files.Length < 1)
        {
            Log.Info(StringTable.Get(0x5091));
            return 0;
        }
        tracker.Items = new List<Job>();
        // Both handlers are subscribed before Upload starts, so a completion or failure raised
        // during the upload is not missed.
        JobQueue.JobFailed += tracker.AddItem;
        tracker.DoneSignal = new AutoResetEvent(false);
        Uploader.Completed += tracker.SignalDone;
        ProgressNotifier.ProgressChanged += Helpers.OnProgress;
        PathInfo target = new PathInfo(args[3]);
        Uploader.Upload(target.BucketName, target.Key, files);
        // Blocks until SignalDone sets the event; if Uploader.Completed never fires, this wait
        // does not return.
        tracker.DoneSignal.WaitOne();
        if (tracker.Items.Count > 0)
        {
            PrintFailures(tracker.Items.ToArray());
        }
        if (tracker.Items.Count > 0)
        {
            return 0x1f;
        }
        return 0;
    }

    /// <summary>
    /// An existing directory is taken whole with the default mask from the table. Otherwise the
    /// path splits at its last separator; for example, "C:\data\*.log" gives folder "C:\data" and
    /// mask "*.log".
    /// </summary>
    private static void SplitLocalPath(string localPath, out string folder, out string mask)
    {
        string path = localPath.TrimEnd(new char[] { System.IO.Path.DirectorySeparatorChar });
        if (FileInfoReader.DirectoryExists(path))
        {
            folder = path;
            mask = StringTable.Get(0x517f);
            return;
        }
        int index = path.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
        // A separator at index 0 or 1, or none at all (-1), uses the table's default folder and
        // keeps the whole path as the mask.
        if (index <= 1)
        {
            folder = StringTable.Get(0x5179);
            mask = path;
        }
        else
        {
            folder = path.Substring(0, index);
            mask = path.Substring(index + 1);
        }
        if (folder.EndsWith(StringTable.Get(0x517b)))
        {
            folder = string.Concat(folder, StringTable.Get(0x5175));
        }
    }

    private static void PrintFailures(Job[] jobs)
    {
        Console.ForegroundColor = ConsoleColor.Yellow;
        Console.WriteLine();
        Console.WriteLine();
        Console.WriteLine(new string('-', 80));
        Console.WriteLine(StringTable.Get(0x5177));
        Console.WriteLine(new string('-', 80));
        // The print delegate is created once and cached statically, then applied to each failed
        // job in order.
        if (ItemPrinter.PrintAction == null)
        {
            ItemPrinter.PrintAction = new Action<Job>(ItemPrinter.Instance.PrintItem);
        }
        CollectionExtensions.ForEach<Job>(jobs, ItemPrinter.PrintAction);
        Console.WriteLine(new string('-', 80));
        Console.WriteLine();
    }

    private sealed class TransferTracker
    {
        public List<Job> Items;
        public AutoResetEvent DoneSignal;

        internal void AddItem(object sender, JobEventArgs e)
        {
            this.Items.Add(e.Job);
        }

        internal void SignalDone(object sender, EventArgs e)
        {
            this.DoneSignal.Set();
        }
    }

    [Serializable]
    private sealed class ItemPrinter
    {
        public static readonly FileTransfer.ItemPrinter Instance = new FileTransfer.ItemPrinter();
        public static Action<Job> PrintAction;

        internal void PrintItem(Job job)
        {
            Console.WriteLine(StringTable.Get(0x5486) + job.Name + StringTable.Get(0x5495) + job.Bucket + StringTable.Get(0x5567) + job.Key + StringTable.Get(0x5561) + job.ErrorMessage + StringTable.Get(0x5574));
        }
    }
}
