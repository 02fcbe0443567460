public class ArchiveTask : CancelHandle
{
	protected override string InitStatus()
	{
		string status = base.InitStatus();
		if (status != null)
		{
			return base.InitStatus();
		}
		if (this.ah_ != null)
		{
			return StringTable.Get(10361) + this.ae_ + StringTable.Get(10328) + this.af_;
		}
		return StringTable.Get(10330) + this.ae_ + StringTable.Get(10328) + this.af_;
	}

	/// <summary>
	/// Records an archive item; md5 and metadata headers are added only when supplied.
	/// </summary>
	public ArchiveTask(string bucket, string myKey, string path, string destinationPath, long eventSize, byte[] md5, ge[] metadata)
	{
		this.ae_ = bucket;
		this.af_ = myKey;
		this.ah_ = path;
		this.em = destinationPath;
		this.bf = eventSize;
		if (md5 != null)
		{
			this.n(StringTable.Get(10299), HexEncoder.ToHexString(md5));
		}
		// An empty metadata array adds no header, same as null.
		if (metadata != null && metadata.Length != 0)
		{
			this.n(StringTable.Get(10245), new gg(metadata).b());
		}
	}

	public override void Do()
	{
		if (this.w_)
		{
			return;
		}
		this.ax();
		this.deh = true;
		this.g(StringTable.Get(10478));
		// A header already set is kept rather than overwritten.
		if (!this.r(StringTable.Get(10267)))
		{
			this.n(StringTable.Get(10267), System.Web.MimeMapping.GetMimeMapping(this.af_));
		}
		this.h(this.em);
		// The item's name comes from the XML response body, so it is only available after the
		// request completes.
		this.ed.Name = WorkTracker.ReadXmlText(this.an());
		// Cleared only on success; an exception leaves it set.
		this.deh = false;
		this.ay(StringTable.Get(10470) + this.ae_ + StringTable.Get(10453) + this.af_ + StringTable.Get(10455) + this.ed.Name);
	}
}
