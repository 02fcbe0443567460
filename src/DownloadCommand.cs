/*
 * Builds a request for the object named by a bucket name and an optional entity's key and version
 * id, then runs it once through the base class's reset and execute steps. Status text is set
 * before and after the run.
 */
using System;

public class DownloadCommand : CommandBase
{
    // Code for Status - for logging
    protected override string InitStatus()
    {
        return "Get Object Retention. Path: " + Bucket + "/" + Key + "?retention&versionId=" + versionId;
    }

    public DownloadCommand(string bucketName, EntityBase prefix)
    {
        this.Bucket = bucketName;
        // A null entity leaves both Key and versionId null, and string concatenation shows them as
        // empty in the status and ToString text.
        if (prefix == null)
        {
            this.Key = null;
            this.versionId = null;
        }
        else
        {
            this.Key = prefix.Key;
            this.versionId = prefix.VersionId;
        }
    }

    public override void Do()
    {
        base.Do();
        // base.Do runs first and may set aborted. In that case the request is neither reset nor
        // sent.
        if (aborted)
        {
            return;
        }

        ResetRequest();
        ExecuteRequest();
        SetStatus("Get Object Retention finished. Path: " + Bucket + "/" + Key);
    }

    public override string ToString()
    {
        return "GetObjectLegalHold: Path: " + Key + ". VersionId: " + versionId + ".";
    }
}
