using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml;

/// <summary>
/// A unit of work run by WorkerPool. ProcessJob calls Do, retrying up to MaxRetries more times,
/// keeps the error type and message of a failure, sets the final state and then calls Finally,
/// which raises the completion callback. The request members send one signed S3 request for the job's account.
/// </summary>
public class Job
{
    public JobState State;
    public WorkerPool Owner;
    public int MaxRetries = 2;
    public int Attempts;
    public bool IsAborted;
    public bool SetsFinalState = true;
    public bool IsSendingBody;
    public bool MayRetryQuietly;
    public string ErrorType;
    public string ErrorMessage;
    public EventHandler Completed;
    public EventHandler Started;
    public string Status;
    public string Name;
    public string Bucket;
    public string Key;
    public StorageAccount Context;

    private static readonly Dictionary<string, string> bucketRegions = new Dictionary<string, string>();
    private readonly Dictionary<string, string> headers = new Dictionary<string, string>();
    private string bodyFile;
    private byte[] body;

    public bool HasFailed
    {
        get { return State == JobState.Failed; }
    }

    public string Description
    {
        get { return ToString(); }
    }

    protected StorageAccount Account
    {
        get { return Context ?? Accounts.Current; }
    }

    public virtual void Do()
    {
    }

    protected virtual string InitStatus()
    {
        return null;
    }

    public void Finally()
    {
        if (Completed != null)
        {
            Completed(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Marks the start of the work: the status becomes the job's opening text and Started is
    /// raised.
    /// </summary>
    public void BeginWork()
    {
        Status = InitStatus();
        if (Started != null)
        {
            Started(this, EventArgs.Empty);
        }
    }

    public void SetStatus(string status)
    {
        Status = status;
    }

    /// <summary>
    /// A permanent error's final code; the job keeps it as its error type.
    /// </summary>
    public void KeepErrorType(string errorType)
    {
        ErrorType = errorType;
    }

    /// <summary>
    /// Takes the error code and message from an S3 error reply, or the HTTP status when the reply
    /// has no body (as for HEAD).
    /// </summary>
    public void ReadErrorReply(WebException exception)
    {
        var response = exception.Response as HttpWebResponse;
        if (response == null)
        {
            return;
        }
        ErrorType = response.StatusCode.ToString();
        ErrorMessage = response.StatusDescription;
        try
        {
            var document = new XmlDocument();
            using (Stream stream = response.GetResponseStream())
            {
                document.Load(stream);
            }
            if (document.DocumentElement["Code"] != null)
            {
                ErrorType = document.DocumentElement["Code"].InnerText;
            }
            if (document.DocumentElement["Message"] != null)
            {
                ErrorMessage = document.DocumentElement["Message"].InnerText;
            }
        }
        catch (XmlException)
        {
        }
    }

    public void SetHeader(string name, string value)
    {
        headers[name] = value;
    }

    public void SetBodyFile(string filePath)
    {
        bodyFile = filePath;
    }

    protected void SetBody(byte[] content)
    {
        body = content;
    }

    public void ResetRequest()
    {
        headers.Clear();
        bodyFile = null;
        body = null;
    }

    protected string RegionOf(string bucket)
    {
        lock (bucketRegions)
        {
            string region;
            return bucket != null && bucketRegions.TryGetValue(bucket, out region) ? region : Account.DefaultRegion.Code;
        }
    }

    protected static void SetRegion(string bucket, string region)
    {
        lock (bucketRegions)
        {
            bucketRegions[bucket] = region;
        }
    }

    /// <summary>
    /// Builds an S3 request for a bucket and key (either may be empty) with the headers and body
    /// set so far, signed with the account's keys.
    /// </summary>
    protected HttpWebRequest CreateRequest(string method, string bucket, string objectKey, IDictionary<string, string> query)
    {
        StorageAccount account = Account;
        // The keys are fetched first, as a kind whose keys come from a file takes its endpoint
        // from that file too.
        _ = account.AccessKey;
        string host = account.GetApiEndpoint(RegionOf(bucket));
        // An endpoint given with a port (a service other than AWS) is reached path-style.
        bool pathStyle = string.IsNullOrEmpty(bucket) || account.AddressingModel == AddressingStyle.Path || bucket.Contains(".") || host.Contains(":");
        string resource = "/" + (string.IsNullOrEmpty(bucket) ? string.Empty : bucket + "/") + AwsSignature.UriEncode(objectKey ?? string.Empty, false);
        string path = pathStyle ? resource : "/" + AwsSignature.UriEncode(objectKey ?? string.Empty, false);
        return CreateRequest(method, (pathStyle ? host : bucket + "." + host), path, resource, query ?? new Dictionary<string, string>(), "s3", RegionOf(bucket));
    }

    protected HttpWebRequest CreateRequest(string method, string host, string path, string resource, IDictionary<string, string> query, string service, string region)
    {
        StorageAccount account = Account;
        string queryText = AwsSignature.CanonicalQuery(query);
        var uri = new Uri((account.EnableSSL ? "https://" : "http://") + host + path + (queryText.Length > 0 ? "?" + queryText : string.Empty));
        var request = (HttpWebRequest)WebRequest.Create(uri);
        request.Method = method;
        request.AllowWriteStreamBuffering = false;
        DateTime now = DateTime.UtcNow;
        string payloadHash = AwsSignature.EmptyPayloadHash;
        if (bodyFile != null)
        {
            using (FileStream stream = File.OpenRead(bodyFile))
            using (var sha = System.Security.Cryptography.SHA256.Create())
            {
                payloadHash = AwsSignature.Hex(sha.ComputeHash(stream));
                request.ContentLength = stream.Length;
            }
        }
        else if (body != null)
        {
            payloadHash = AwsSignature.Hex(AwsSignature.Sha256(body));
            request.ContentLength = body.Length;
        }
        else if (method == "PUT" || method == "POST")
        {
            request.ContentLength = 0;
        }
        var signed = new Dictionary<string, string>(headers);
        signed["x-amz-date"] = now.ToString("yyyyMMdd'T'HHmmss'Z'", CultureInfo.InvariantCulture);
        signed["x-amz-content-sha256"] = payloadHash;
        string token = account.Token;
        if (!string.IsNullOrEmpty(token))
        {
            signed["x-amz-security-token"] = token;
        }
        string subresources = string.Join("&", query.Where(q => q.Key == "versionId" || q.Key == "location" || q.Key == "uploads").Select(q => q.Key + "=" + q.Value));
        string authorization;
        if (account.Signature == SignatureVersion.V2 && service == "s3")
        {
            authorization = AwsSignature.V2(account.AccessKey, account.SecretKey, method, resource + (subresources.Length > 0 ? "?" + subresources : string.Empty), signed);
        }
        else
        {
            signed["host"] = uri.IsDefaultPort ? uri.Host : uri.Host + ":" + uri.Port;
            authorization = AwsSignature.V4(account.AccessKey, account.SecretKey, region, service, method, path, query, signed, payloadHash, now);
            signed.Remove("host");
        }
        foreach (KeyValuePair<string, string> header in signed)
        {
            if (header.Key == "Content-Type")
            {
                request.ContentType = header.Value;
            }
            else
            {
                request.Headers[header.Key] = header.Value;
            }
        }
        request.Headers["Authorization"] = authorization;
        return request;
    }

    /// <summary>
    /// Sends the request with the body set for it and returns the reply; an error reply throws a
    /// WebException.
    /// </summary>
    protected HttpWebResponse Send(HttpWebRequest request)
    {
        if (bodyFile != null || body != null)
        {
            using (Stream stream = request.GetRequestStream())
            {
                if (bodyFile != null)
                {
                    using (FileStream file = File.OpenRead(bodyFile))
                    {
                        file.CopyTo(stream);
                    }
                }
                else
                {
                    stream.Write(body, 0, body.Length);
                }
            }
        }
        return (HttpWebResponse)request.GetResponse();
    }
}
