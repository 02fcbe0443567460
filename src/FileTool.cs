/*
 * Downloads remote entities to a local folder from command-line arguments. Run validates the
 * arguments and then resolves which entities to fetch: either a single key, whose metadata comes
 * from a DownloadTask, or a prefix listing that keeps non-folders and, if wildcards are present,
 * only the keys matching the pattern. It queues one download per entity into a shared JobGroup and
 * polls until the group stops running. Jobs reported through JobQueue.JobFailed are collected and
 * printed, and any failure makes the exit code 0x1f instead of 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

internal sealed class FileTool : Helpers
{
    private static readonly string UsageText = StringTable.Get(0x5d64);

    /// <summary>
    /// Returns 0 only when entities were found and every download succeeded. Argument errors and an
    /// empty resolution both return 0x1f.
    /// </summary>
    public static int Run(string[] args)
    {
        PathInfo pathInfo;
        string localFolder;
        int exitCode = ParseArguments(args, out pathInfo, out localFolder);
        if (exitCode != 0)
        {
            return exitCode;
        }
        // A null or empty result covers both a failed listing or lookup and a listing with nothing
        // left after filtering.
        EntityBase[] entities = ResolveEntities(pathInfo);
        if ((entities != null) && entities.Any<EntityBase>())
        {
            return DownloadAll(pathInfo.BucketName, GetBasePath(pathInfo), entities, localFolder);
        }
        Console.ForegroundColor = ConsoleColor.Yellow;
        Console.WriteLine(StringTable.Get(0x5c68));
        return 0x1f;
    }

    /// <summary>
    /// Expects at least four arguments: index 1 is the account checked by ValidateAccount, index 2
    /// is the remote path and index 3 is the local folder. Index 0 is not read here. The out values
    /// are set to empty defaults first, so callers get them even on a non-zero return.
    /// </summary>
    private static int ParseArguments(string[] args, out PathInfo pathInfo, out string localFolder)
    {
        pathInfo = new PathInfo(string.Empty);
        localFolder = string.Empty;
        if (args.Length < 4)
        {
            Console.WriteLine(UsageText);
            return 0x1f;
        }
        if (!Helpers.ValidateAccount(args[1]))
        {
            Log.Error(StringTable.Get(0x5c73));
            return 0x1f;
        }
        pathInfo = new PathInfo(args[2]);
        if (string.IsNullOrEmpty(pathInfo.Key))
        {
            // Normalises a null key to an empty string, so later Contains, IndexOfAny and
            // Substring calls on Key never see null.
            pathInfo.Key = string.Empty;
        }
        // Only trailing directory separators are removed; for example, "out\" becomes "out" on
        // Windows.
        localFolder = args[3].TrimEnd(new char[] { System.IO.Path.DirectorySeparatorChar });
        return 0;
    }

    /// <summary>
    /// Local paths are built relative to this base. A key that names a file maps to its containing
    /// directory, so the file lands directly in the local folder.
    /// </summary>
    private static string GetBasePath(PathInfo pathInfo)
    {
        if (!Encoder.IsFolderPath(pathInfo.Key))
        {
            return Encoder.GetDirectory(pathInfo.Key);
        }
        return pathInfo.Key;
    }

    /// <summary>
    /// A single-object lookup is used only for a non-empty, non-folder key that lacks the
    /// StringTable marker. Every other case, including an empty key, goes through a listing.
    /// </summary>
    private static EntityBase[] ResolveEntities(PathInfo pathInfo)
    {
        if ((!string.IsNullOrEmpty(pathInfo.Key) && !Encoder.IsFolderPath(pathInfo.Key)) && !pathInfo.Key.Contains(StringTable.Get(0x5c23)))
        {
            return GetSingleEntity(pathInfo);
        }
        return ListEntities(pathInfo);
    }

    private static EntityBase[] ListEntities(PathInfo pathInfo)
    {
        PatternFilter filter = new PatternFilter();
        filter.Target = pathInfo;
        // The prefix is the key up to the first wildcard; for example, "logs/a*.txt" gives index 6
        // and prefix "logs/a". It is the whole key when no '*' or '?' is present.
        int wildcardIndex = filter.Target.Key.IndexOfAny(new char[] { '*', '?' });
        string prefix = (wildcardIndex >= 0) ? filter.Target.Key.Substring(0, wildcardIndex) : filter.Target.Key;
        // The separator is passed as delimiter only when the prefix is empty; otherwise the
        // delimiter is null.
        string delimiter = string.IsNullOrEmpty(prefix) ? Encoder.RemoteSeparator : null;
        RequestInfo request = new RequestInfo(filter.Target.BucketName, prefix, delimiter);
        if (!WorkerPool.ProcessJob(request))
        {
            Console.ForegroundColor = ConsoleColor.Yellow;
            Console.WriteLine(StringTable.Get(0x5c3d) + request.ErrorMessage);
            return new EntityBase[0];
        }
        // The visibility predicate is created once and cached in a static field for later calls.
        if (VisibilityFilter.FilterDelegate == null)
        {
            VisibilityFilter.FilterDelegate = VisibilityFilter.Instance.IsVisible;
        }
        IEnumerable<EntityBase> files = Enumerable.Where<EntityBase>(request.Items, VisibilityFilter.FilterDelegate);
        // Without wildcards, every visible listed entity is returned. With them, each key must
        // also match the full pattern.
        if (wildcardIndex < 0)
        {
            return Enumerable.ToArray<EntityBase>(files);
        }
        return Enumerable.ToArray<EntityBase>(Enumerable.Where<EntityBase>(files, filter.Matches));
    }

    private static EntityBase[] GetSingleEntity(PathInfo pathInfo)
    {
        // Fetches the single key through a job. On success, a fresh entity carries the task's
        // metadata.
        DownloadTask task = new DownloadTask(pathInfo.BucketName, new EntityBase(pathInfo.Key));
        if (WorkerPool.ProcessJob(task))
        {
            return new EntityBase[] { new EntityBase(pathInfo.Key) { Metadata = task.Metadata } };
        }
        Console.ForegroundColor = ConsoleColor.Yellow;
        Console.WriteLine(StringTable.Get(0x5c17) + task.ErrorMessage);
        return new EntityBase[0];
    }

    private static int DownloadAll(string bucketName, string basePath, EntityBase[] entities, string localFolder)
    {
        ResultCollector collector = new ResultCollector();
        collector.Results = new List<Job>();
        // Handlers are attached before any download is queued, so failures raised while jobs run
        // are captured.
        JobQueue.JobFailed += collector.OnResult;
        ProgressNotifier.ProgressChanged += Helpers.OnProgress;
        JobGroup group = new JobGroup();
        for (int index = 0; index < entities.Length; index++)
        {
            EntityBase item = entities[index];
            Downloader.Download(bucketName, item, FileInfoReader.GetLocalPath(localFolder, item.GetRelativePath(basePath)), group, TransferOptions.Overwrite, DateTime.MinValue);
        }
        // Polls the shared group every 500 ms and blocks the calling thread until all queued
        // downloads finish.
        while (group.IsRunning)
        {
            Thread.Sleep(500);
        }
        // Results holds only failed jobs, so a non-empty list both triggers the report and yields
        // 0x1f.
        if (collector.Results.Count > 0)
        {
            PrintFailures(collector.Results.ToArray());
        }
        if (collector.Results.Count > 0)
        {
            return 0x1f;
        }
        return 0;
    }

    private static void PrintFailures(Job[] jobs)
    {
        Console.ForegroundColor = ConsoleColor.Yellow;
        Console.WriteLine();
        Console.WriteLine();
        Console.WriteLine(new string('-', 80));
        Console.WriteLine(StringTable.Get(0x5cb3));
        Console.WriteLine(new string('-', 80));
        foreach (Job job in jobs)
        {
            Console.WriteLine(StringTable.Get(0x5cc8), new object[] { job.Bucket, job.Key, job.Name, job.ErrorMessage });
        }
        Console.WriteLine(new string('-', 80));
        Console.WriteLine();
    }

    private sealed class PatternFilter
    {
        public PathInfo Target;

        /// <summary>
        /// Builds the pattern from the full target key, with trailing remote separators trimmed,
        /// and tests it against each listed entity's key.
        /// </summary>
        internal bool Matches(EntityBase entity)
        {
            return new EscapedRegex(this.Target.Key.TrimEnd(new char[] { Encoder.RemoteSeparator[0] })).IsMatch(entity.Key);
        }
    }

    [Serializable]
    private sealed class VisibilityFilter
    {
        public static readonly FileTool.VisibilityFilter Instance = new FileTool.VisibilityFilter();
        public static Func<EntityBase, bool> FilterDelegate;

        internal bool IsVisible(EntityBase entity)
        {
            return !entity.IsFolder;
        }
    }

    private sealed class ResultCollector
    {
        public List<Job> Results;

        internal void OnResult(object sender, JobEventArgs e)
        {
            this.Results.Add(e.Job);
        }
    }
}
