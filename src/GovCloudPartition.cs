/*
 * Describes the GovCloud storage partition. It has a fixed IAM endpoint and two regions, and
 * builds API endpoints by wrapping the region code. CloudFront, transfer acceleration and website
 * endpoints are not offered.
 */
using s3browser_win32;

public class GovCloudPartition : StorageAccount
{
	public override AccountType AccountType
	{
		get
		{
			return AccountType.GovCloud;
		}
	}

	public override string IamEndpoint
	{
		get
		{
			return StringTable.Get(34431);
		}
	}

	public override bool CloudFrontSupported
	{
		get
		{
			return false;
		}
	}

	public override bool TransferAccelerationSupported
	{
		get
		{
			return false;
		}
	}

	public override Coefficients[] Regions
	{
		get
		{
			return this.regions;
		}
	}

	public override string GetApiEndpoint(string _region_code)
	{
		return StringTable.Get(34374) + _region_code + StringTable.Get(34370);
	}

	public override string GetWebsiteEndpoint(string _region_code)
	{
		return null;
	}

	public override string TypeSpecificDetailsToHumanReadableString(bool _include_secret_keys)
	{
		// The masks have fixed lengths of 20 and 40 asterisks whatever the key length, so the
		// hidden form does not reveal how long the keys are.
		return StringTable.Get(34387) + (_include_secret_keys ? base.AccessKey : new string('*', 20)) + StringTable.Get(34337) + (_include_secret_keys ? base.SecretKey : new string('*', 40));
	}

	private readonly Region[] regions = new Region[]
	{
		new Region
		{
			Name = StringTable.Get(34317),
			Code = StringTable.Get(34307)
		},
		new Region
		{
			Name = StringTable.Get(34536),
			Code = StringTable.Get(34558)
		}
	};
}
