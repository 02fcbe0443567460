using System.Net;

public class LinkSource : SyncTaskBase
{
    private readonly string source;

    protected override string InitStatus()
    {
        return StringTable.a(12350) + source + StringTable.a(12318);
    }

    public ModifiedInfo lastFetched = new ModifiedInfo();

    public LinkSource(string source): base(StringTable.a(12315))
    {
        this.source = source;
        h(StringTable.a(12523), this.source);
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
            if (StringTable.a(12514) != dfb)
            {
                throw;
            }
        }
        ay(StringTable.a(12529) + source);
    }
}
