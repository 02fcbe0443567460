using System;
using System.Collections.Generic;
using System.Security;
using System.Text;
using System.Xml;
using s3browser_win32;

/// <summary>
/// Keys of a role assumed through STS with the keys of the stored account that ProfileName names.
/// </summary>
public class AssumeRoleAccount : LazyLoadingAccount
{
    public string RoleArn = string.Empty;

    public override AccountType AccountType
    {
        get { return AccountType.AssumeRole; }
    }

    protected override void UpdateAccessKeys()
    {
        RequestKeys(new Dictionary<string, string>
        {
            { "Action", "AssumeRole" },
            { "RoleArn", RoleArn },
            { "RoleSessionName", "s3cli" }
        });
    }

    /// <summary>
    /// The source profile and the role, as XML in Base64 like the other kinds' data.
    /// </summary>
    protected override string SerializeAccountData()
    {
        string xml = "<AssumeRole><ProfileName>" + SecurityElement.Escape(ProfileName) + "</ProfileName><RoleArn>" + SecurityElement.Escape(RoleArn) + "</RoleArn></AssumeRole>";
        return Convert.ToBase64String(Encoding.UTF8.GetBytes(xml));
    }

    protected override void DeserializeAccountData(string _raw_data)
    {
        if (string.IsNullOrEmpty(_raw_data))
        {
            return;
        }
        XmlElement root = XmlDocuments.LoadXmlDocument(Encoding.UTF8.GetString(Convert.FromBase64String(_raw_data))).DocumentElement;
        ProfileName = root["ProfileName"] != null ? root["ProfileName"].InnerText : ProfileName;
        RoleArn = root["RoleArn"] != null ? root["RoleArn"].InnerText : RoleArn;
    }

    public override string TypeSpecificDetailsToHumanReadableString(bool _include_secret_keys)
    {
        return "Profile: " + ProfileName + ", Role ARN: " + RoleArn;
    }
}
