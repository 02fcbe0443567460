using System.Collections.Generic;

/// <summary>
/// Deletes one object version: a signed DELETE of the bucket, key and version id.
/// </summary>
public class CommandBase : Job
{
    protected string versionId;
    protected bool aborted;

    public override void Do()
    {
        BeginWork();
    }

    protected void ExecuteRequest()
    {
        var query = new Dictionary<string, string>();
        if (!string.IsNullOrEmpty(versionId))
        {
            query["versionId"] = versionId;
        }
        using (Send(CreateRequest("DELETE", Bucket, Key, query)))
        {
        }
    }
}
