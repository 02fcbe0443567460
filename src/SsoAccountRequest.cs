using System;
using System.Collections.Generic;
using System.Net;
using System.Web.Script.Serialization;

/// <summary>
/// Starts a device login for a start URL with SSO OIDC (StartDeviceAuthorization).
/// </summary>
public class SsoAccountRequest : Job
{
    private readonly string region;
    private readonly string clientId;
    private readonly string clientSecret;
    private readonly string startUrl;

    public SsoDeviceAuthorization Result;

    public SsoAccountRequest(string region, string clientId, string clientSecret, string startUrl)
    {
        this.region = region;
        this.clientId = clientId;
        this.clientSecret = clientSecret;
        this.startUrl = startUrl;
    }

    public override void Do()
    {
        JavaScriptSerializer serializer = new JavaScriptSerializer();
        using (WebClient client = new WebClient())
        {
            client.Headers[HttpRequestHeader.ContentType] = "application/json";
            string json = client.UploadString(SsoLoginRequest.Endpoint(this.region) + "/device_authorization",
                serializer.Serialize(new { clientId = this.clientId, clientSecret = this.clientSecret, startUrl = this.startUrl }));
            Dictionary<string, object> values = serializer.Deserialize<Dictionary<string, object>>(json);
            object complete;
            this.Result = new SsoDeviceAuthorization
            {
                // The complete address already carries the user code, so the user need not type it.
                VerificationUri = values.TryGetValue("verificationUriComplete", out complete) && complete != null
                    ? (string)complete
                    : (string)values["verificationUri"],
                DeviceCode = (string)values["deviceCode"],
                Interval = Convert.ToInt32(values["interval"])
            };
        }
    }
}
