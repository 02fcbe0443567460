using System;
using System.Net;

/// <summary>
/// Reads the name of the instance's IAM role from the EC2 instance metadata service.
/// </summary>
public class RoleNameResponse : Job
{
    public string Role;

    /// <summary>
    /// The metadata service address: AWS_EC2_METADATA_SERVICE_ENDPOINT when set, else the
    /// standard link-local address.
    /// </summary>
    internal static string Endpoint
    {
        get
        {
            string endpoint = Environment.GetEnvironmentVariable("AWS_EC2_METADATA_SERVICE_ENDPOINT");
            return (string.IsNullOrEmpty(endpoint) ? "http://169.254.169.254" : endpoint).TrimEnd('/');
        }
    }

    public override void Do()
    {
        using (WebClient client = new WebClient())
        {
            // The service lists one role name per line; an instance has at most one role.
            string roles = client.DownloadString(Endpoint + "/latest/meta-data/iam/security-credentials/");
            this.Role = roles.Split('\n')[0].Trim();
        }
    }
}
