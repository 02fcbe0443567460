/*
 * Obtains temporary keys through an SSO device-authorization flow and stores the account's four
 * settings as Base64-encoded XML. UpdateAccessKeys chains four steps: SsoLoginRequest yields a
 * client id and secret, SsoAccountRequest turns them into a device code and a verification
 * address, SsoCredentialsRetriever is polled until the browser login finishes, and
 * SsoRoleCredentialsRequest exchanges the access token for keys. A failed request job, or polling
 * past the device code's lifetime, is logged and returns early, and the held keys stay unchanged.
 */
using System;
using System.Diagnostics;
using System.Security;
using System.Text;
using System.Xml;

using s3browser_win32;

public class SsoAccount : AccountBase
{
    public string AccessKeyId = string.Empty;
    public string SsoRegion = string.Empty;
    public string SecretAccessKey = string.Empty;
    public string SessionToken = string.Empty;

    /// <summary>
    /// The static constructor fills these element names from the string table, and
    /// DeserializeAccountData looks elements up by them, so changing those entries stops stored
    /// data from being found.
    /// </summary>
    private static readonly string Tn_Root;
    private static readonly string Tn_AccessKeyId;
    private static readonly string Tn_SsoRegion;
    private static readonly string Tn_SecretAccessKey;
    private static readonly string Tn_SessionToken;

    public override AccountType AccountType
    {
        get
        {
            return AccountType.SSO;
        }
    }

    protected override void UpdateAccessKeys()
    {
        SsoLoginRequest loginRequest = new SsoLoginRequest(this.SsoRegion);
        if (!WorkerPool.ProcessJob(loginRequest))
        {
            Log.NonInteractiveError("Failed to acquire SSO role credentials: " + loginRequest.ErrorMessage);
            return;
        }

        SsoAccountRequest accountRequest = new SsoAccountRequest(this.SsoRegion, loginRequest.Result.ClientId, loginRequest.Result.ClientSecret, this.AccessKeyId);
        if (!WorkerPool.ProcessJob(accountRequest))
        {
            Log.NonInteractiveError("Failed to create SSO token: " + accountRequest.ErrorMessage);
            return;
        }

        Log.Info(StringTable.Get(39077));
        // The verification address comes from the service response, so it is opened only when it
        // parses as an absolute http or https URI.
        if (SsoAccount.IsWebAddress(accountRequest.Result.VerificationUri))
        {
            Process.Start(accountRequest.Result.VerificationUri);
        }
        Log.Info(StringTable.Get(39064));

        SsoCredentialsRetriever retriever = new SsoCredentialsRetriever(this.SsoRegion, loginRequest.Result.ClientId, loginRequest.Result.ClientSecret, accountRequest.Result.DeviceCode);
        // Polls until the browser login completes or the device code expires. Only WebException
        // is retried; any other exception leaves the method.
        DateTime expires = DateTime.Now.AddSeconds(accountRequest.Result.ExpiresIn);
        while (true)
        {
            try
            {
                retriever.Do();
            }
            catch (System.Net.WebException e)
            {
                if (DateTime.Now >= expires)
                {
                    Log.NonInteractiveError("Failed to get SSO token: " + e.Message);
                    return;
                }
                // Waits at least 5 seconds between attempts: an Interval of 2 gives 5000 ms, and
                // an Interval of 10 gives 10000 ms.
                System.Threading.Thread.Sleep(Math.Max(5000, accountRequest.Result.Interval * 1000));
                continue;
            }
            break;
        }

        SsoRoleCredentialsRequest roleRequest = new SsoRoleCredentialsRequest(this.SsoRegion, this.SecretAccessKey, this.SessionToken, retriever.Result.AccessToken);
        if (!WorkerPool.ProcessJob(roleRequest))
        {
            Log.NonInteractiveError("Failed to login through credentials: " + roleRequest.ErrorMessage);
            return;
        }
        this.m_AccessId = roleRequest.Result.AccessKeyId;
        this.m_SecretKey = roleRequest.Result.SecretAccessKey;
        this.m_SessionToken = roleRequest.Result.SessionToken;
        this.m_Expires = roleRequest.Result.Expiration;
    }

    private static bool IsWebAddress(string _address)
    {
        Uri uri;
        return Uri.TryCreate(_address, UriKind.Absolute, out uri)
               && (uri.Scheme == Uri.UriSchemeHttps || uri.Scheme == Uri.UriSchemeHttp);
    }

    protected override string SerializeAccountData()
    {
        StringBuilder stringBuilder = new StringBuilder();
        // Each value is escaped with SecurityElement.Escape so characters such as < or & cannot
        // break the XML. The text is then UTF-8 encoded and converted to Base64, so it is stored
        // as a single string.
        stringBuilder.AppendFormat(StringTable.Get(39228), SsoAccount.Tn_Root);
        stringBuilder.AppendFormat("<{0}>{1}</{0}>", SsoAccount.Tn_AccessKeyId, SecurityElement.Escape(this.AccessKeyId));
        stringBuilder.AppendFormat("<{0}>{1}</{0}>", SsoAccount.Tn_SsoRegion, SecurityElement.Escape(this.SsoRegion));
        stringBuilder.AppendFormat("<{0}>{1}</{0}>", SsoAccount.Tn_SecretAccessKey, SecurityElement.Escape(this.SecretAccessKey));
        stringBuilder.AppendFormat("<{0}>{1}</{0}>", SsoAccount.Tn_SessionToken, SecurityElement.Escape(this.SessionToken));
        stringBuilder.AppendFormat(StringTable.Get(39226), SsoAccount.Tn_Root);

        return Convert.ToBase64String(new UTF8Encoding().GetBytes(stringBuilder.ToString()));
    }

    protected override void DeserializeAccountData(string _raw_data)
    {
        // Null or empty data leaves all four fields as they are, while invalid Base64 throws from
        // Convert.FromBase64String.
        if (string.IsNullOrEmpty(_raw_data))
        {
            return;
        }
        XmlElement documentElement = XmlDocuments.LoadXmlDocument(new UTF8Encoding().GetString(Convert.FromBase64String(_raw_data))).DocumentElement;

        // Each element is optional, and a missing one keeps that field's current value.
        if (documentElement[SsoAccount.Tn_AccessKeyId] != null)
        {
            this.AccessKeyId = documentElement[SsoAccount.Tn_AccessKeyId].InnerText;
        }

        if (documentElement[SsoAccount.Tn_SsoRegion] != null)
        {
            this.SsoRegion = documentElement[SsoAccount.Tn_SsoRegion].InnerText;
        }

        if (documentElement[SsoAccount.Tn_SecretAccessKey] != null)
        {
            this.SecretAccessKey = documentElement[SsoAccount.Tn_SecretAccessKey].InnerText;
        }

        if (documentElement[SsoAccount.Tn_SessionToken] != null)
        {
            this.SessionToken = documentElement[SsoAccount.Tn_SessionToken].InnerText;
        }
    }

    public override string TypeSpecificDetailsToHumanReadableString(bool _include_secret_keys)
    {
        // When secrets are excluded, AccessKeyId and SecretAccessKey become as many asterisks as
        // they have characters, so a 12-character value shows as 12 asterisks. SsoRegion and
        // SessionToken are always shown as they are.
        return "Region: " + ((_include_secret_keys) ? AccessKeyId : new string('*', this.AccessKeyId.Length))
               + ", StartUrl: " + this.SsoRegion
               + ", Account ID: " + ((_include_secret_keys) ? SecretAccessKey : new string('*', this.SecretAccessKey.Length))
               + ", Role ARN: " + SessionToken;
    }

    static SsoAccount()
    {
        Tn_Root = StringTable.Get(39411);
        Tn_SecretAccessKey = StringTable.Get(39373);
        Tn_SessionToken = StringTable.Get(39375);
        Tn_SsoRegion = StringTable.Get(39369);
        Tn_AccessKeyId = StringTable.Get(39371);
    }
}
