/*
 * Produces request authorisation strings in two ways. BuildSignature HMACs a payload of
 * whole-second Unix time, path and query with the account's secret key, then formats the access
 * key, timestamp and escaped Base64 signature. BuildRequestUrl chooses between two host layouts,
 * assembles key-sorted headers and an https Uri, and hex-encodes the bytes cz.k returns as a
 * signature header. It then prefixes what cz.a makes of the headers.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;

public class RequestSigner {
    public static string BuildSignature(string path, string query, DateTime time) {
        string timestamp, payload, signature;
        double seconds;
        // With no algorithm name, HMAC.Create returns the framework's default HMAC implementation.
        var hmac = HMAC.Create();
        hmac.Key = Encoding.ASCII.GetBytes(Accounts.Current.SecretKey);
        // Truncated to whole seconds, so for example 90.7 seconds past the epoch becomes the
        // timestamp "90".
        seconds = ToUnixSeconds(time);
        timestamp = seconds.ToString();
        payload = StringTable.Get(44020) + timestamp + StringTable.Get(43981) + path + StringTable.Get(43982) + query;
        signature = Convert.ToBase64String(hmac.ComputeHash(Encoding.ASCII.GetBytes(payload)));
        // Base64 output can contain '+', '/' and '=', which EscapeDataString percent-encodes, so
        // the signature survives as a single query or header value.
        return String.Format(StringTable.Get(43976), Accounts.Current.AccessKey, timestamp, Uri.EscapeDataString(signature));
    }

    public static string BuildRequestUrl(string region, string bucket, string objectKey, int nonce, string host) {
        Uri uri;
        string signature;
        var account = Accounts.Current;
        var now = DateTime.Now;
        var contentHash = StringTable.Get(43966);
        // If the host already starts with the bucket and separator, the bucket goes into the host
        // name and the path is just objectKey. Otherwise the host is the bare endpoint and the
        // bucket leads the path.
        var withoutBucketPrefix = !host.StartsWith(bucket + StringTable.Get(43913));
        var hostName = withoutBucketPrefix ? account.GetApiEndpoint(region) : bucket + StringTable.Get(43913) + account.GetApiEndpoint(region);
        var hostParameters = new SortedDictionary<string, string> {
                { StringTable.Get(43915), hostName }
            };
        // SortedDictionary orders entries by key with the default string comparer, so the order
        // seen by cz.k and cz.a does not depend on insertion order.
        var headers = new SortedDictionary<string, string> {
                { StringTable.Get(43910), StringTable.Get(43926) },
                { StringTable.Get(43105), String.Format(StringTable.Get(43120), account.AccessKey, ai.i(now), region) },
                { StringTable.Get(43052), ai.g(now) },
                { StringTable.Get(43041), nonce.ToString() },
                { StringTable.Get(43063), StringTable.Get(43915) }
            };

        // The token header is added only for a non-empty token and then falls into its sorted
        // position.
        if (!String.IsNullOrEmpty(account.Token)) {
            headers.Add(StringTable.Get(43011), Uri.EscapeDataString(account.Token));
        }

        var path = withoutBucketPrefix ? bucket + Encoder.cys + objectKey : objectKey;
        uri = new Uri(Uri.UriSchemeHttps + Uri.SchemeDelimiter + hostName + Encoder.cys + path);
        // The signature is computed before its own header is added, so that header is not part of
        // the signed set.
        signature = HexEncoder.ToHexString(cz.k(account, region, StringTable.Get(43246), StringTable.Get(43243), uri, headers, now, hostParameters, contentHash));
        headers.Add(StringTable.Get(43239), signature);
        return StringTable.Get(43255) + cz.a(headers);
    }

    private static double ToUnixSeconds(DateTime time) {
        TimeSpan span;
        // ToUniversalTime treats a time of Unspecified kind as local, so callers should pass a
        // local or UTC time. The epoch value here has Unspecified kind, but subtraction ignores
        // kind.
        span = (time.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0));
        // The cast truncates toward zero, so 2.9 seconds gives 2, and times before the epoch round
        // up toward zero.
        return (long)span.TotalSeconds;
    }
}
