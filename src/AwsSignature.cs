using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// AWS request signing: Signature Version 4 and, for accounts that ask for it, Version 2.
/// </summary>
public static class AwsSignature
{
    public const string EmptyPayloadHash = "e3b0c44298fc1c149afbf4c8996fb92427ae41e4649b934ca495991b7852b855";

    /// <summary>
    /// Returns the Authorization header of a V4 request. The headers must hold every header to
    /// sign, host and x-amz-date among them; the query values are not yet encoded.
    /// </summary>
    public static string V4(string accessKey, string secretKey, string region, string service, string method, string path, IDictionary<string, string> query, IDictionary<string, string> headers, string payloadHash, DateTime time)
    {
        string date = time.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
        var signed = headers.OrderBy(h => h.Key.ToLowerInvariant(), StringComparer.Ordinal).ToList();
        string signedHeaders = string.Join(";", signed.Select(h => h.Key.ToLowerInvariant()));
        string canonicalRequest = method + "\n" + path + "\n" + CanonicalQuery(query) + "\n"
            + string.Concat(signed.Select(h => h.Key.ToLowerInvariant() + ":" + h.Value.Trim() + "\n")) + "\n"
            + signedHeaders + "\n" + payloadHash;
        string scope = date + "/" + region + "/" + service + "/aws4_request";
        string stringToSign = "AWS4-HMAC-SHA256\n" + time.ToString("yyyyMMdd'T'HHmmss'Z'", CultureInfo.InvariantCulture) + "\n" + scope + "\n" + Hex(Sha256(Encoding.UTF8.GetBytes(canonicalRequest)));
        byte[] key = Encoding.UTF8.GetBytes("AWS4" + secretKey);
        foreach (string part in new[] { date, region, service, "aws4_request" })
        {
            key = HmacSha256(key, part);
        }
        return "AWS4-HMAC-SHA256 Credential=" + accessKey + "/" + scope + ", SignedHeaders=" + signedHeaders + ", Signature=" + Hex(HmacSha256(key, stringToSign));
    }

    /// <summary>
    /// Returns the Authorization header of a V2 request; the resource is the path with the bucket
    /// and any sub-resource such as versionId.
    /// </summary>
    public static string V2(string accessKey, string secretKey, string method, string resource, IDictionary<string, string> headers)
    {
        string contentType;
        headers.TryGetValue("Content-Type", out contentType);
        string amzHeaders = string.Concat(headers.Where(h => h.Key.StartsWith("x-amz-", StringComparison.OrdinalIgnoreCase))
            .OrderBy(h => h.Key.ToLowerInvariant(), StringComparer.Ordinal)
            .Select(h => h.Key.ToLowerInvariant() + ":" + h.Value.Trim() + "\n"));
        string stringToSign = method + "\n\n" + contentType + "\n\n" + amzHeaders + resource;
        using (var hmac = new HMACSHA1(Encoding.UTF8.GetBytes(secretKey)))
        {
            return "AWS " + accessKey + ":" + Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(stringToSign)));
        }
    }

    public static string CanonicalQuery(IDictionary<string, string> query)
    {
        return string.Join("&", query.Select(q => UriEncode(q.Key, true) + "=" + UriEncode(q.Value ?? string.Empty, true)).OrderBy(q => q, StringComparer.Ordinal));
    }

    /// <summary>
    /// Percent-encodes everything but the unreserved characters; a slash stays when encodeSlash is
    /// false, as in an object key path.
    /// </summary>
    public static string UriEncode(string value, bool encodeSlash)
    {
        var builder = new StringBuilder();
        foreach (byte b in Encoding.UTF8.GetBytes(value))
        {
            char c = (char)b;
            if ((c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || (c >= '0' && c <= '9') || c == '-' || c == '_' || c == '.' || c == '~' || (c == '/' && !encodeSlash))
            {
                builder.Append(c);
            }
            else
            {
                builder.Append('%').Append(b.ToString("X2"));
            }
        }
        return builder.ToString();
    }

    public static byte[] Sha256(byte[] data)
    {
        using (var sha = SHA256.Create())
        {
            return sha.ComputeHash(data);
        }
    }

    public static string Hex(byte[] bytes)
    {
        return string.Concat(bytes.Select(b => b.ToString("x2")));
    }

    private static byte[] HmacSha256(byte[] key, string data)
    {
        using (var hmac = new HMACSHA256(key))
        {
            return hmac.ComputeHash(Encoding.UTF8.GetBytes(data));
        }
    }
}
