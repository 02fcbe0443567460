using System;
using System.Collections.Generic;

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
        Dictionary<string, object> values = SsoLoginRequest.Post(this.region, "/device_authorization",
            new { clientId = this.clientId, clientSecret = this.clientSecret, startUrl = this.startUrl });
        object complete;
        this.Result = new SsoDeviceAuthorization
        {
            // The complete address already carries the user code, so the user need not type it.
            VerificationUri = values.TryGetValue("verificationUriComplete", out complete) && complete != null
                ? (string)complete
                : (string)values["verificationUri"],
            DeviceCode = (string)values["deviceCode"],
            Interval = Convert.ToInt32(values["interval"]),
            ExpiresIn = Convert.ToInt32(values["expiresIn"])
        };
    }
}
