/*
 * Narrows the GovCloud partition to its FIPS variant. SSL is always on, and API endpoints and the
 * region list come from this class's own values instead of the base's.
 */
using s3browser_win32;

public class GovCloudFipsPartition : GovCloudPartition
{
	public override AccountType AccountType
	{
		get
		{
			return AccountType.GovCloudFips;
		}
	}

	public override bool EnableSSL
	{
		get
		{
			return true;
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
		return StringTable.Get(34503) + _region_code + StringTable.Get(34526);
	}

	private readonly Region[] regions = new Region[]
	{
		new Region
		{
			Name = StringTable.Get(34479),
			Code = StringTable.Get(34493)
		},
		new Region
		{
			Name = StringTable.Get(34433),
			Code = StringTable.Get(34455)
		}
	};
}
