public class FileTransferTask : SyncTaskBase
{
    private readonly TargetSpec target;

    public TargetSpec Config
    {
        get { return target; }
    }

    protected override string InitStatus()
    {
        return StringTable.Get(12850) + target.b + StringTable.Get(12829) + target.djk;
    }

    public FileTransferTask(TargetSpec target): base(StringTable.Get(12822))
    {
        this.target = target;
        h(StringTable.Get(13050), this.target.djk);
        h(StringTable.Get(13025), this.target.b);
    }

    public override void Do()
    {
        if (w_)
        {
            return;
        }
        BeginWork();
        // The value ai returns is never read, and the target stays as passed to the constructor.
        ai();
        SetStatus(StringTable.Get(13005) + target.b + StringTable.Get(13008) + target.djk);
    }
}
