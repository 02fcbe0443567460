/// <summary>
/// Creates an S3 folder: an empty object whose key ends with the delimiter.
/// </summary>
public class KeyProvider : Job
{
    public KeyProvider(string bucket, string key)
    {
        Bucket = bucket;
        Key = Encoder.Concat(key, Encoder.RemoteSeparator);
    }

    protected override string InitStatus()
    {
        return "Create folder " + Bucket + "/" + Key;
    }

    public override void Do()
    {
        BeginWork();
        using (Send(CreateRequest("PUT", Bucket, Key, null)))
        {
        }
        SetStatus("Created folder " + Bucket + "/" + Key);
    }
}
