/*
 * Job that makes one STS query-API call. The action parameters plus a fixed API version are
 * form-encoded into a POST body and sent to Account's STS host, with sts as the service and its
 * default region code. The first Credentials element of the reply becomes Result.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml;

/// <summary>
/// One call of the STS query API (AssumeRole, GetSessionToken) signed with another account's keys;
/// Result holds the temporary credentials of the reply.
/// </summary>
public class StsRequest : Job
{
    public SessionCredentials Result;
    private readonly Dictionary<string, string> parameters;

    public StsRequest(StorageAccount account, Dictionary<string, string> parameters)
    {
        Context = account;
        this.parameters = parameters;
        // This writes into the caller's dictionary, so the passed instance gains the Version entry
        // too.
        this.parameters["Version"] = "2011-06-15";
    }

    protected override string InitStatus()
    {
        return "STS " + parameters["Action"];
    }

    public override void Do()
    {
        BeginWork();
        ResetRequest();
        SetHeader("Content-Type", "application/x-www-form-urlencoded");
        SetBody(Encoding.UTF8.GetBytes(AwsSignature.CanonicalQuery(parameters)));
        var document = new XmlDocument();
        using (HttpWebResponse response = Send(CreateRequest("POST", Account.StsEndpoint, "/", "/", new Dictionary<string, string>(), "sts", Account.DefaultRegion.Code)))
        {
            document.Load(response.GetResponseStream());
        }
        // First throws InvalidOperationException when the reply has no Credentials element, and a
        // missing child makes InnerText fail on null, so Result stays unset when a reply is
        // partial.
        XmlElement credentials = document.GetElementsByTagName("Credentials").OfType<XmlElement>().First();
        // Expires is parsed without AdjustToUniversal, so a time ending in Z comes back converted
        // to local time.
        Result = new SessionCredentials
        {
            AccessKeyId = credentials["AccessKeyId"].InnerText,
            SecretAccessKey = credentials["SecretAccessKey"].InnerText,
            Token = credentials["SessionToken"].InnerText,
            Expires = DateTime.Parse(credentials["Expiration"].InnerText, CultureInfo.InvariantCulture)
        };
        SetStatus("STS " + parameters["Action"] + " finished");
    }
}
