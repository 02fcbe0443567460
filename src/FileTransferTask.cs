public class FileTransferTask : SyncTaskBase
{
    private readonly TargetSpec target;

    public TargetSpec Config
    {
        get { return target; }
    }

    protected override string InitStatus()
    {
        return StringTable.a(12850) + target.b + StringTable.a(12829) + target.djk;
    }

    public FileTransferTask(TargetSpec target): base(StringTable.a(12822))
    {
        this.target = target;
        h(StringTable.a(13050), this.target.djk);
        h(StringTable.a(13025), this.target.b);
    }

    public override void Do()
    {
        if (w_)
        {
            return;
        }
        ax();
        // The value ai returns is never read, and the target stays as passed to the constructor.
        ai();
        ay(StringTable.a(13005) + target.b + StringTable.a(13008) + target.djk);
    }
}
