using s3browser_win32;

/// <summary>
/// An S3-compatible service at the endpoint (host:port) the account stores, reached with
/// path-style addresses; the same endpoint serves STS.
/// </summary>
public class CompatibleAccount : DefaultAccount
{
    public CompatibleAccount()
    {
        AddressingModel = AddressingStyle.Path;
    }

    public override AccountType AccountType
    {
        get { return AccountType.Compatible; }
    }

    public override bool CloudFrontSupported
    {
        get { return false; }
    }

    public override bool TransferAccelerationSupported
    {
        get { return false; }
    }

    public override string StsEndpoint
    {
        get { return SigV2Endpoint; }
    }

    public override string GetApiEndpoint(string _region_code)
    {
        return SigV2Endpoint;
    }

    public override string GetWebsiteEndpoint(string _region_code)
    {
        return null;
    }

    public override string TypeSpecificDetailsToHumanReadableString(bool _include_secret_keys)
    {
        return base.TypeSpecificDetailsToHumanReadableString(_include_secret_keys) + ", Endpoint: " + SigV2Endpoint;
    }
}
