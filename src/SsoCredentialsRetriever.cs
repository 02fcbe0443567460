using System.Collections.Generic;
using System.Net;
using System.Web.Script.Serialization;

/// <summary>
/// Asks SSO OIDC for the access token of a device login (CreateToken). While the user has not yet
/// signed in, the service answers HTTP 400 and the WebException leaves Do(), so the caller polls.
/// </summary>
public class SsoCredentialsRetriever : Job
{
    private readonly string region;
    private readonly string clientId;
    private readonly string clientSecret;
    private readonly string deviceCode;

    public SsoToken Result;

    public SsoCredentialsRetriever(string region, string clientId, string clientSecret, string deviceCode)
    {
        this.region = region;
        this.clientId = clientId;
        this.clientSecret = clientSecret;
        this.deviceCode = deviceCode;
    }

    public override void Do()
    {
        JavaScriptSerializer serializer = new JavaScriptSerializer();
        using (WebClient client = new WebClient())
        {
            client.Headers[HttpRequestHeader.ContentType] = "application/json";
            string json = client.UploadString(SsoLoginRequest.Endpoint(this.region) + "/token",
                serializer.Serialize(new
                {
                    clientId = this.clientId,
                    clientSecret = this.clientSecret,
                    grantType = "urn:ietf:params:oauth:grant-type:device_code",
                    deviceCode = this.deviceCode
                }));
            Dictionary<string, object> values = serializer.Deserialize<Dictionary<string, object>>(json);
            this.Result = new SsoToken { AccessToken = (string)values["accessToken"] };
        }
    }
}
