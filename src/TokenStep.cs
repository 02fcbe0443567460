public class TokenStep : SyncTaskBase
{
    private readonly string token;

    protected override string InitStatus()
    {
        return StringTable.Get(13139) + token + StringTable.Get(13070);
    }

    /// <summary>
    /// Only token is kept, for status text; value is handed to h and not stored.
    /// </summary>
    public TokenStep(string token, string value): base(StringTable.Get(13067))
    {
        this.token = token;
        h(StringTable.Get(13295), token);
        h(StringTable.Get(13076), value);
    }

    public override void Do()
    {
        if (w_)
        {
            return;
        }
        BeginWork();
        ai();
        SetStatus(StringTable.Get(13286) + token);
    }
}
