using System;
using System.IO;
using System.Threading;

public static class Uploader
{
    public static EventHandler Completed;

    /// <summary>
    /// Uploads each file under the key prefix followed by the file's name, and raises Completed
    /// once all uploads have finished.
    /// </summary>
    public static void Upload(string bucket, string keyPrefix, string[] files)
    {
        JobGroup group = new JobGroup();
        foreach (string file in files)
        {
            group.Add(new FileTask(bucket, keyPrefix + Path.GetFileName(file), file));
        }
        while (group.IsRunning)
        {
            Thread.Sleep(100);
        }
        if (Completed != null)
        {
            Completed(null, EventArgs.Empty);
        }
    }
}
