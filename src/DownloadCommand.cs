using System;

public class DownloadCommand : CommandBase
{
    // Code for Status - for logging
    protected override string InitStatus()
    {
        return "Get Object Retention. Path: " + bucketName + "/" + key + "?retention&versionId=" + versionId;
    }

    public DownloadCommand(string bucketName, EntityBase prefix)
    {
        this.bucketName = bucketName;
        // A null entity leaves key and versionId null, so status text shows them empty.
        if (prefix == null)
        {
            this.key = null;
            this.versionId = null;
        }
        else
        {
            this.key = prefix.Key;
            this.versionId = prefix.VersionId;
        }
    }

    public override void Do()
    {
        base.Do();
        // Checked after base.Do(), so an abort set there skips the request.
        if (aborted)
        {
            return;
        }

        ResetRequest();
        ExecuteRequest();
        SetStatus("Get Object Retention finished. Path: " + bucketName + "/" + key);
    }

    public override string ToString()
    {
        return "GetObjectLegalHold: Path: " + key + ". VersionId: " + versionId + ".";
    }
}
