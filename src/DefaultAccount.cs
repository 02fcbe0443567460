/*
 * Describes a standard AWS account with stored access and secret keys. It has one built-in region,
 * supports CloudFront and transfer acceleration, and uses a global STS host plus regional S3 host
 * names built from the region code. Its details string shows the keys only when asked to.
 */
using s3browser_win32;

/// <summary>
/// An AWS account with stored keys.
/// </summary>
public class DefaultAccount : StorageAccount
{
    private readonly Region[] regions = new Region[]
    {
        new Region { Code = "us-east-1", Name = "us-east-1" }
    };

    public override AccountType AccountType
    {
        get { return AccountType.Default; }
    }

    public override bool CloudFrontSupported
    {
        get { return true; }
    }

    public override bool TransferAccelerationSupported
    {
        get { return true; }
    }

    public override Coefficients[] Regions
    {
        get { return regions; }
    }

    public override string StsEndpoint
    {
        get { return "sts.amazonaws.com"; }
    }

    public override string GetApiEndpoint(string _region_code)
    {
        return "s3." + _region_code + ".amazonaws.com";
    }

    public override string GetWebsiteEndpoint(string _region_code)
    {
        return "s3-website." + _region_code + ".amazonaws.com";
    }

    /// <summary>
    /// Masked output always uses 20 and 40 asterisks whatever the real key lengths, so the mask
    /// gives away no length; true puts both keys in plain text.
    /// </summary>
    public override string TypeSpecificDetailsToHumanReadableString(bool _include_secret_keys)
    {
        return "Access Key: " + (_include_secret_keys ? AccessKey : new string('*', 20)) + ", Secret Key: " + (_include_secret_keys ? SecretKey : new string('*', 40));
    }
}
