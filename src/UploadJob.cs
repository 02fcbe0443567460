/// <summary>
/// Uploads a local file with a signed PUT of its bytes to the job's bucket and key. No rewrite
/// step (RewriteFile, UseRewrittenFile, UndoRewrite) is configured in this program, so
/// IsOriginalFile stays set and the file is sent as it is.
/// </summary>
public class UploadJob : Job
{
    public bool ShouldFileBeProcessed = true;
    public bool CreateFolder;
    // When set, the opening status names only the file path.
    protected bool ShortStatus;
    protected bool IsOriginalFile = true;
    protected string FilePath;
    protected long FileSize;

    /// <summary>
    /// The upload body is starting: one quiet retry is allowed while it is sent (see
    /// WorkerPool.HandleWebException).
    /// </summary>
    protected void AllowQuietRetry()
    {
        MayRetryQuietly = true;
    }

    protected void RewriteFile()
    {
    }

    protected void UseRewrittenFile()
    {
    }

    protected void UndoRewrite()
    {
    }

    /// <summary>
    /// The upload body has been sent.
    /// </summary>
    protected void BodySent()
    {
        IsSendingBody = false;
    }

    public override void Do()
    {
        using (Send(CreateRequest("PUT", Bucket, Key, null)))
        {
        }
    }
}
