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
        ax();
        // On a WebException, ao runs first; the exception is swallowed only when dfb equals that
        // string, leaving lastFetched unchanged and ay still reached.
        try
        {
            lastFetched = ModifiedInfo.ParseModified(ai());
        }
        catch (WebException ex)
        {
            ao(ex);
            if (StringTable.Get(12514) != dfb)
            {
                throw;
            }
        }
        ay(StringTable.Get(12529) + source);
    }
}
