/*
 * Sends a list request for a bucket and key prefix, parses the HTTP reply into a FetchedResponse
 * kept on the task, and copies its next marker into the inherited marker field. If the request
 * throws a WebException that handleWebException classes as a region mismatch, AutoDetectRegion
 * runs and the request is sent once more. Any other web error is rethrown.
 */
using System.Linq;
using System.Net;

public class DownloadTask : ComponentBase
{
    /// <summary>
    /// Response returns this empty instance until Do has run.
    /// </summary>
    private FetchedResponse response = new FetchedResponse();

    public FetchedResponse Response
    {
        get
        {
            return response;
        }
        private set
        {
            response = value;
        }
    }

    // Code for Status - for logging.
    protected override string InitStatus()
    {
        return "List uploads in " + Bucket + " bucket. Prefix: " + Key;
    }

    public DownloadTask(string bucketName, EntityBase prefix)
    {
        this.Bucket = bucketName;
        this.Key = prefix != null ? prefix.Key : null;
        this.versionId = prefix != null ? prefix.VersionId : null;
    }

    public override void Do()
    {
        if (aborted)
        {
            // Abort waiting for response if user has cancelled request
            return;
        }

        ResetRequest();
        // Only the first entry in request_encryption is applied as SSE-C headers.
        if (request_encryption.Any())
        {
            Apply_SSE_C_Headers(request_encryption.First());
        }

        try
        {
            Response = GetObjectList();
        }
        catch (WebException ex)
        {
            handleWebException(ex);
            if (RegionMisMatchError == exceptionType)
            {
                AutoDetectRegion();
                // A second failure here is not caught and goes to the caller.
                Response = GetObjectList();
            }
            else
            {
                throw;
            }
        }

        marker = Response.nextMarker;

        SetStatus("List uploads in " + Bucket + " bucket finished. Prefix: " + Key);
    }

    private FetchedResponse GetObjectList()
    {
        // The using block disposes the HTTP response as soon as Parse returns.
        using (var httpResponse = GetResponse(GetRequest(ListOperation, null)))
        {
            return FetchedResponse.Parse(httpResponse);
        }
    }
}
