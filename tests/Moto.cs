using System;
using System.IO;
using System.Net;
using System.Xml.Linq;

/// <summary>
/// What the end-to-end tests share: the accounts file with an S3-compatible account for the moto
/// server at S3CLI_TEST_ENDPOINT, and plain requests to moto to make buckets and put and read
/// objects without the program's own code. Test classes that run a command join the collection
/// <see cref="Serial"/>, since the commands keep static state (current account, event handlers).
/// </summary>
public static class Moto
{
    public const string Serial = "program commands";
    public const string Account = "moto";
    public static readonly string Endpoint = Environment.GetEnvironmentVariable("S3CLI_TEST_ENDPOINT") ?? "127.0.0.1:5000";

    /// <summary>An account element as StorageAccount.FromXml reads it, keys encrypted with the default master password.</summary>
    public static XElement CompatibleAccountXml(string profileName, string endpoint)
    {
        string password = StringTable.Get(36399);
        Func<int, object, XElement> field = (id, value) => new XElement(StringTable.Get(id), value);
        return new XElement("account",
            field(35319, 1), field(35314, Crypto.Encrypt("test", password, 4)), field(35268, Crypto.Encrypt("test", password, 4)),
            field(35284, profileName), field(35281, profileName), field(35244, false), field(35261, 4), field(35225, endpoint));
    }

    /// <summary>Writes the accounts file with these accounts only.</summary>
    public static void WriteAccounts(params XElement[] accounts)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(Signar.AccountsFile));
        new XElement("accounts", accounts).Save(Signar.AccountsFile);
    }

    /// <summary>Writes the accounts file with the moto account and makes failed jobs retry at once.</summary>
    public static void UseMotoAccount()
    {
        WriteAccounts(CompatibleAccountXml(Account, Endpoint));
        AppConfig.Settings.RetryDelay.Value = 0;
    }

    public static void MakeBucket(string bucket)
    {
        Send("PUT", bucket, null);
    }

    public static void PutObject(string bucket, string key, byte[] content)
    {
        Send("PUT", bucket + "/" + key, content);
    }

    /// <summary>The object's bytes, or null when moto has no such object.</summary>
    public static byte[] GetObject(string bucket, string key)
    {
        try
        {
            return Send("GET", bucket + "/" + key, null);
        }
        catch (WebException e) when ((e.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.NotFound)
        {
            return null;
        }
    }

    /// <summary>A new empty local folder.</summary>
    public static string NewFolder()
    {
        return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "s3cli-" + Guid.NewGuid().ToString("N"))).FullName;
    }

    private static byte[] Send(string method, string path, byte[] body)
    {
        var request = (HttpWebRequest)WebRequest.Create("http://" + Endpoint + "/" + path);
        request.Method = method;
        // moto serves the service named in the credential scope and checks no signature.
        request.Headers["Authorization"] = "AWS4-HMAC-SHA256 Credential=test/20200101/us-east-1/s3/aws4_request, SignedHeaders=host, Signature=0";
        if (body != null || method == "PUT")
        {
            request.ContentType = "application/octet-stream";
            request.ContentLength = body == null ? 0 : body.Length;
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(body ?? new byte[0], 0, body == null ? 0 : body.Length);
            }
        }
        using (var response = (HttpWebResponse)request.GetResponse())
        using (var result = new MemoryStream())
        {
            response.GetResponseStream().CopyTo(result);
            return result.ToArray();
        }
    }
}
