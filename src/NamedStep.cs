public class NamedStep : SyncTaskBase
{
    private readonly string name;

    protected override string InitStatus()
    {
        return StringTable.a(12965) + name + StringTable.a(12932);
    }

    /// <summary>
    /// Only name is kept, for status text; value is handed to h and not stored.
    /// </summary>
    public NamedStep(string name, string value): base(StringTable.a(12929))
    {
        this.name = name;
        h(StringTable.a(13157), name);
        h(StringTable.a(12946), value);
    }

    public override void Do()
    {
        if (w_)
        {
            return;
        }
        ax();
        ai();
        ay(StringTable.a(13180) + name);
    }
}
