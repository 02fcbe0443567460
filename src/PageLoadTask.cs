/// <summary>
/// A job that, unless w_ is set, builds Document from ai() and reports the length of its c in the
/// status.
/// </summary>
public class PageLoadTask : Job
{

    public ParsedDocument Document { get { return document; } private set { document = value; } }
    protected override string InitStatus() { return StringTable.Get(63263); }

    public override void Do()
    {
        if (!base.w_)
        {
            BeginWork();
            Document = ParsedDocument.a(ai());
            SetStatus(string.Format(StringTable.Get(63460), this.Document.c.Length));
        }

    }

    /// <summary>
    /// Starts as a new instance, so Document isn't null before Do runs.
    /// </summary>
    private ParsedDocument document = new ParsedDocument();
}
