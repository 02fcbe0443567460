/*
 * Describes the China partition account: it has two regions, no CloudFront and no transfer
 * acceleration, and builds its STS, API and website host names under the China domain. It derives
 * from DefaultAccount, so the key masking of its details string comes from there.
 */
using s3browser_win32;

/// <summary>
/// An account in the AWS China regions.
/// </summary>
public class ChinaAccount : DefaultAccount
{
    private readonly Region[] regions = new Region[]
    {
        new Region { Code = "cn-north-1", Name = "cn-north-1" },
        new Region { Code = "cn-northwest-1", Name = "cn-northwest-1" }
    };

    public override AccountType AccountType
    {
        get { return AccountType.China; }
    }

    public override bool CloudFrontSupported
    {
        get { return false; }
    }

    public override bool TransferAccelerationSupported
    {
        get { return false; }
    }

    /// <summary>
    /// The Region[] field is returned as Coefficients[] through array covariance, so storing
    /// another Coefficients subtype in the returned array throws ArrayTypeMismatchException.
    /// </summary>
    public override Coefficients[] Regions
    {
        get { return regions; }
    }

    public override string StsEndpoint
    {
        get { return "sts.cn-north-1.amazonaws.com.cn"; }
    }

    public override string GetApiEndpoint(string _region_code)
    {
        return "s3." + _region_code + ".amazonaws.com.cn";
    }

    public override string GetWebsiteEndpoint(string _region_code)
    {
        return "s3-website." + _region_code + ".amazonaws.com.cn";
    }
}
