using System;
using System.Collections.Generic;
using System.Net;
using System.Web.Script.Serialization;

/// <summary>
/// Gets the temporary keys of an account role from the SSO portal (GetRoleCredentials), using
/// the access token of a finished device login.
/// </summary>
public class SsoRoleCredentialsRequest : Job
{
    private readonly string region;
    private readonly string accountId;
    private readonly string roleName;
    private readonly string accessToken;

    public SsoRoleCredentials Result;

    public SsoRoleCredentialsRequest(string region, string accountId, string roleName, string accessToken)
    {
        this.region = region;
        this.accountId = accountId;
        this.roleName = roleName;
        this.accessToken = accessToken;
    }

    public override void Do()
    {
        // The portal address: AWS_ENDPOINT_URL_SSO when set, else the region's AWS address.
        string endpoint = Environment.GetEnvironmentVariable("AWS_ENDPOINT_URL_SSO");
        if (string.IsNullOrEmpty(endpoint))
        {
            endpoint = "https://portal.sso." + this.region + ".amazonaws.com";
        }

        using (WebClient client = new WebClient())
        {
            client.Headers["x-amz-sso_bearer_token"] = this.accessToken;
            string json = client.DownloadString(endpoint.TrimEnd('/') + "/federation/credentials?account_id="
                + Uri.EscapeDataString(this.accountId) + "&role_name=" + Uri.EscapeDataString(this.roleName));
            Dictionary<string, object> values = (Dictionary<string, object>)new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(json)["roleCredentials"];
            this.Result = new SsoRoleCredentials
            {
                AccessKeyId = (string)values["accessKeyId"],
                SecretAccessKey = (string)values["secretAccessKey"],
                SessionToken = (string)values["sessionToken"],
                // The expiry comes in milliseconds since 1970 (UTC); this converts it to local time.
                Expiration = DateTimeOffset.FromUnixTimeMilliseconds(Convert.ToInt64(values["expiration"])).LocalDateTime
            };
        }
    }
}
