/// <summary>
/// Sends a local file to a bucket under a key and records a name read from the response. The
/// constructor stores bucket, key, name, path and size, and adds optional headers from a
/// hex-encoded MD5 digest and from metadata entries. Do then attaches the file as the body, reads
/// the response and builds a status line from those fields.
/// </summary>
public class ArchiveTask : CancelHandle
{
	protected override string InitStatus()
	{
		string status = base.InitStatus();
		// A non-null base status wins; otherwise the prefix depends on whether Name was set.
		if (status != null)
		{
			return base.InitStatus();
		}
		if (this.Name != null)
		{
			return StringTable.Get(10361) + this.Bucket + StringTable.Get(10328) + this.Key;
		}
		return StringTable.Get(10330) + this.Bucket + StringTable.Get(10328) + this.Key;
	}

	public ArchiveTask(string bucket, string myKey, string path, string destinationPath, long eventSize, byte[] md5, ge[] metadata)
	{
		this.Bucket = bucket;
		this.Key = myKey;
		this.Name = path;
		this.FilePath = destinationPath;
		this.FileSize = eventSize;
		if (md5 != null)
		{
			this.SetHeader(StringTable.Get(10299), HexEncoder.ToHexString(md5));
		}
		// Null and empty metadata arrays both skip this header.
		if (metadata != null && metadata.Length != 0)
		{
			this.SetHeader(StringTable.Get(10245), new gg(metadata).b());
		}
	}

	public override void Do()
	{
		if (this.w_)
		{
			return;
		}
		this.BeginWork();
		this.IsSendingBody = true;
		this.g(StringTable.Get(10478));
		// The MIME type is guessed from the key's extension only when this check returns false, so
		// an earlier value for the header is kept.
		if (!this.r(StringTable.Get(10267)))
		{
			this.SetHeader(StringTable.Get(10267), System.Web.MimeMapping.GetMimeMapping(this.Key));
		}
		this.SetBodyFile(this.FilePath);
		this.ed.Name = WorkTracker.ReadXmlText(this.an());
		this.IsSendingBody = false;
		this.SetStatus(StringTable.Get(10470) + this.Bucket + StringTable.Get(10453) + this.Key + StringTable.Get(10455) + this.ed.Name);
	}
}
