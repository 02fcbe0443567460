public class TokenStep : SyncTaskBase
{
    private readonly string token;

    protected override string InitStatus()
    {
        return StringTable.a(13139) + token + StringTable.a(13070);
    }

    /// <summary>
    /// Only token is kept, for status text; value is handed to h and not stored.
    /// </summary>
    public TokenStep(string token, string value): base(StringTable.a(13067))
    {
        this.token = token;
        h(StringTable.a(13295), token);
        h(StringTable.a(13076), value);
    }

    public override void Do()
    {
        if (w_)
        {
            return;
        }
        ax();
        ai();
        ay(StringTable.a(13286) + token);
    }
}
