using System;

/// <summary>
/// Reports each finished job of a transfer; the sender is the job.
/// </summary>
public static class ProgressNotifier
{
    public delegate void ProgressHandler(object sender, EventArgs e);

    public static ProgressHandler ProgressChanged;
}
