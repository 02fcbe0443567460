public class ItemFetcher : Job
{
    protected override string InitStatus()
    {
        return StringTable.Get(2648) + path;
    }

    public ItemFetcher(string path)
    {
        this.path = path;
        this.setTitle(StringTable.Get(2593));
    }

    public override void Do()
    {
        if (cancelled)
        {
            return;
        }
        this.startTimeCounting();
        // Options are set before the status text, using default fetch options.
        this.setOptions(new FetchOptions(false, null, null).Build());
        this.setStatus(StringTable.Get(2617) + path);
    }
}
