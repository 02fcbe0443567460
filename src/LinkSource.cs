using System.Net;

public class LinkSource : SyncTaskBase
{
    private readonly string source;

    protected override string InitStatus()
    {
        return StringTable.Get(12350) + source + StringTable.Get(12318);
    }

    public ModifiedInfo lastFetched = new ModifiedInfo();

    public LinkSource(string source): base(StringTable.Get(12315))
    {
        this.source = source;
        h(StringTable.Get(12523), this.source);
    }

    public override void Do()
    {
        if (w_)
        {
            return;
        }
        BeginWork();
        // On a WebException, ReadErrorReply runs first; the exception is swallowed only when
        // ErrorType equals that string, leaving lastFetched unchanged and SetStatus still reached.
        try
        {
            lastFetched = ModifiedInfo.ParseModified(ai());
        }
        catch (WebException ex)
        {
            ReadErrorReply(ex);
            if (StringTable.Get(12514) != ErrorType)
            {
                throw;
            }
        }
        SetStatus(StringTable.Get(12529) + source);
    }
}
