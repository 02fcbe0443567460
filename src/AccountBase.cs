using System;

/// <summary>
/// An account whose keys come from elsewhere (environment, a file, a metadata or sign-in service,
/// STS) and are fetched again whenever they are about to expire. The kind's own settings are kept
/// in Tag. The S3 endpoints are AWS's.
/// </summary>
public abstract class AccountBase : StorageAccount
{
    private static readonly DefaultAccount aws = new DefaultAccount();
    private readonly object refreshLock = new object();
    protected string m_AccessId;
    protected string m_SecretKey;
    protected string m_SessionToken;
    protected DateTime m_Expires = DateTime.MinValue;

    protected virtual bool KeysAboutToExpire
    {
        get { return DateTime.Now.AddMinutes(5) > m_Expires; }
    }

    protected abstract void UpdateAccessKeys();

    protected abstract string SerializeAccountData();

    protected abstract void DeserializeAccountData(string _raw_data);

    protected override string Tag
    {
        get { return SerializeAccountData(); }
        set { DeserializeAccountData(value); }
    }

    public override string AccessKey
    {
        get { RefreshKeys(); return m_AccessId; }
    }

    public override string SecretKey
    {
        get { RefreshKeys(); return m_SecretKey; }
    }

    public override string Token
    {
        get { RefreshKeys(); return m_SessionToken; }
    }

    private void RefreshKeys()
    {
        lock (refreshLock)
        {
            if (KeysAboutToExpire)
            {
                UpdateAccessKeys();
            }
        }
    }

    public override bool CloudFrontSupported
    {
        get { return aws.CloudFrontSupported; }
    }

    public override bool TransferAccelerationSupported
    {
        get { return aws.TransferAccelerationSupported; }
    }

    public override Coefficients[] Regions
    {
        get { return aws.Regions; }
    }

    public override string GetApiEndpoint(string _region_code)
    {
        return aws.GetApiEndpoint(_region_code);
    }

    public override string GetWebsiteEndpoint(string _region_code)
    {
        return aws.GetWebsiteEndpoint(_region_code);
    }

    public override string TypeSpecificDetailsToHumanReadableString(bool _include_secret_keys)
    {
        return string.Empty;
    }
}
