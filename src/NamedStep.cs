public class NamedStep : SyncTaskBase
{
    private readonly string name;

    protected override string InitStatus()
    {
        return StringTable.Get(12965) + name + StringTable.Get(12932);
    }

    /// <summary>
    /// Only name is kept, for status text; value is handed to h and not stored.
    /// </summary>
    public NamedStep(string name, string value): base(StringTable.Get(12929))
    {
        this.name = name;
        h(StringTable.Get(13157), name);
        h(StringTable.Get(12946), value);
    }

    public override void Do()
    {
        if (w_)
        {
            return;
        }
        BeginWork();
        ai();
        SetStatus(StringTable.Get(13180) + name);
    }
}
