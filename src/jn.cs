/// <summary>
/// Uploads a local file with a signed PUT of its bytes to the job's bucket and key. No rewrite
/// step (b, e, f) is configured in this program, so ek stays set and the file is sent as it is.
/// </summary>
public class jn : Job
{
    public bool ShouldFileBeProcessed = true;
    public bool CreateFolder;
    protected bool eg;
    protected bool ek = true;
    protected string em;
    protected long bf;

    /// <summary>
    /// The upload body is starting: one quiet retry is allowed while it is sent (see
    /// WorkerPool.HandleWebException).
    /// </summary>
    protected void @as()
    {
        dei = true;
    }

    protected void b()
    {
    }

    protected void e()
    {
    }

    protected void f()
    {
    }

    /// <summary>
    /// The upload body has been sent.
    /// </summary>
    protected void g()
    {
        deh = false;
    }

    public override void Do()
    {
        using (Send(CreateRequest("PUT", Bucket, Key, null)))
        {
        }
    }
}
