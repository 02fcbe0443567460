using System.Collections.Generic;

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
        Dictionary<string, object> values = SsoLoginRequest.Post(this.region, "/token", new
        {
            clientId = this.clientId,
            clientSecret = this.clientSecret,
            grantType = "urn:ietf:params:oauth:grant-type:device_code",
            deviceCode = this.deviceCode
        });
        this.Result = new SsoToken { AccessToken = (string)values["accessToken"] };
    }
}
