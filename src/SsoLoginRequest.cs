using System;
using System.Collections.Generic;
using System.Net;
using System.Web.Script.Serialization;

/// <summary>
/// Registers this program as a public client with SSO OIDC (RegisterClient).
/// </summary>
public class SsoLoginRequest : Job
{
    private readonly string region;

    public SsoLoginResult Result;

    public SsoLoginRequest(string region)
    {
        this.region = region;
    }

    /// <summary>
    /// The SSO OIDC address: AWS_ENDPOINT_URL_SSO_OIDC when set, else the region's AWS address.
    /// </summary>
    internal static string Endpoint(string region)
    {
        string endpoint = Environment.GetEnvironmentVariable("AWS_ENDPOINT_URL_SSO_OIDC");
        return (string.IsNullOrEmpty(endpoint) ? "https://oidc." + region + ".amazonaws.com" : endpoint).TrimEnd('/');
    }

    /// <summary>
    /// Posts a JSON body to an SSO OIDC path and returns the JSON reply's values.
    /// </summary>
    internal static Dictionary<string, object> Post(string region, string path, object body)
    {
        JavaScriptSerializer serializer = new JavaScriptSerializer();
        using (WebClient client = new WebClient())
        {
            client.Headers[HttpRequestHeader.ContentType] = "application/json";
            string json = client.UploadString(Endpoint(region) + path, serializer.Serialize(body));
            return serializer.Deserialize<Dictionary<string, object>>(json);
        }
    }

    public override void Do()
    {
        Dictionary<string, object> values = Post(this.region, "/client/register", new { clientName = "s3cli", clientType = "public" });
        this.Result = new SsoLoginResult
        {
            ClientId = (string)values["clientId"],
            ClientSecret = (string)values["clientSecret"]
        };
    }
}
