/*
 * Account whose keys are temporary credentials from STS GetSessionToken; UpdateAccessKeys passes
 * just the Action parameter to RequestKeys. Only the source ProfileName is stored, as UTF-8 XML
 * wrapped in Base64, and the details string shows only that name.
 */
using System;
using System.Collections.Generic;
using System.Security;
using System.Text;
using System.Xml;
using s3browser_win32;

/// <summary>
/// Temporary keys from STS GetSessionToken, asked for with the keys of the stored account that
/// ProfileName names.
/// </summary>
public class SessionTokenAccount : LazyLoadingAccount
{
    public override AccountType AccountType
    {
        get { return AccountType.GetSessionToken; }
    }

    protected override void UpdateAccessKeys()
    {
        RequestKeys(new Dictionary<string, string> { { "Action", "GetSessionToken" } });
    }

    protected override string SerializeAccountData()
    {
        // Escape turns XML special characters in the name into entities, so the element parses
        // back to the same text.
        string xml = "<SessionToken><ProfileName>" + SecurityElement.Escape(ProfileName) + "</ProfileName></SessionToken>";
        return Convert.ToBase64String(Encoding.UTF8.GetBytes(xml));
    }

    protected override void DeserializeAccountData(string _raw_data)
    {
        if (string.IsNullOrEmpty(_raw_data))
        {
            return;
        }
        XmlElement root = XmlDocuments.LoadXmlDocument(Encoding.UTF8.GetString(Convert.FromBase64String(_raw_data))).DocumentElement;
        // Empty or null data returns before this point and leaves the account unchanged; a missing
        // ProfileName element keeps the current value instead of clearing it.
        ProfileName = root["ProfileName"] != null ? root["ProfileName"].InnerText : ProfileName;
    }

    public override string TypeSpecificDetailsToHumanReadableString(bool _include_secret_keys)
    {
        return "Profile: " + ProfileName;
    }
}
