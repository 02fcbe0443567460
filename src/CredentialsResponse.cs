using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Web.Script.Serialization;

/// <summary>
/// Reads the temporary keys of an IAM role from the EC2 instance metadata service.
/// </summary>
public class CredentialsResponse : Job
{
    private readonly string role;

    public SessionCredentials ECRole;

    public CredentialsResponse(string role)
    {
        this.role = role;
    }

    public override void Do()
    {
        using (WebClient client = new WebClient())
        {
            string json = client.DownloadString(RoleNameResponse.Endpoint + "/latest/meta-data/iam/security-credentials/" + Uri.EscapeDataString(this.role));
            Dictionary<string, object> values = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(json);
            this.ECRole = new SessionCredentials
            {
                AccessKeyId = (string)values["AccessKeyId"],
                SecretAccessKey = (string)values["SecretAccessKey"],
                Token = (string)values["Token"],
                // The service gives UTC ("2024-01-01T12:00:00Z"); this converts it to local time.
                Expires = DateTime.Parse((string)values["Expiration"], CultureInfo.InvariantCulture)
            };
        }
    }
}
