using System;
using System.Collections.Generic;
using System.Net;
using System.Security.Cryptography;

/// <summary>
/// A request on one object (bucket, key and version) whose reply headers are kept as its metadata;
/// a reply naming another region can be retried after AutoDetectRegion.
/// </summary>
public class ComponentBase : Job
{
    protected const string ListOperation = "HEAD";
    protected const string RegionMisMatchError = S3ErrorCodes.AuthorizationHeaderMalformed;
    protected string versionId;
    protected string marker;
    protected string exceptionType;
    protected bool aborted;
    protected IEnumerable<byte[]> request_encryption = new byte[0][];
    public WebHeaderCollection Metadata;

    /// <summary>
    /// Sets the headers of a customer-provided encryption key.
    /// </summary>
    protected void Apply_SSE_C_Headers(byte[] customerKey)
    {
        SetHeader("x-amz-server-side-encryption-customer-algorithm", "AES256");
        SetHeader("x-amz-server-side-encryption-customer-key", Convert.ToBase64String(customerKey));
        using (MD5 md5 = MD5.Create())
        {
            SetHeader("x-amz-server-side-encryption-customer-key-MD5", Convert.ToBase64String(md5.ComputeHash(customerKey)));
        }
    }

    protected HttpWebRequest GetRequest(string method, string subresource)
    {
        var query = new Dictionary<string, string>();
        if (!string.IsNullOrEmpty(versionId))
        {
            query["versionId"] = versionId;
        }
        if (!string.IsNullOrEmpty(subresource))
        {
            query[subresource] = string.Empty;
        }
        return CreateRequest(method, Bucket, Key, query);
    }

    protected HttpWebResponse GetResponse(HttpWebRequest request)
    {
        HttpWebResponse response = Send(request);
        Metadata = response.Headers;
        return response;
    }

    protected void handleWebException(WebException exception)
    {
        ReadErrorReply(exception);
        exceptionType = ErrorType;
    }

    /// <summary>
    /// Asks S3 for the bucket's region and uses it for the bucket's later requests.
    /// </summary>
    protected void AutoDetectRegion()
    {
        HttpWebResponse response;
        try
        {
            response = Send(CreateRequest("HEAD", Bucket, null, null));
        }
        catch (WebException ex)
        {
            response = ex.Response as HttpWebResponse;
            if (response == null)
            {
                throw;
            }
        }
        using (response)
        {
            string region = response.Headers["x-amz-bucket-region"];
            if (!string.IsNullOrEmpty(region))
            {
                SetRegion(Bucket, region);
            }
        }
    }
}
