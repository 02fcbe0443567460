/// <summary>
/// Uploads one local file to a bucket under a key; the file path is also kept as the source path
/// that is re-sized after a rewrite.
/// </summary>
public class FileTask : jn
{
	protected override string InitStatus()
	{
		string status = base.InitStatus();
		if (status != null)
		{
			return base.InitStatus();
		}
		return (!this.eg) ? (StringTable.Get(5561) + this.em + StringTable.Get(5513) + this.Bucket + StringTable.Get(5508) + this.Key) : (StringTable.Get(5510) + this.em);
	}

	public FileTask(string bucket, string myKey, string filePath)
	{
		this.Bucket = bucket;
		this.Key = myKey;
		this.em = filePath;
		this.Name = filePath;
		try
		{
			// A size read failure here is ignored; Do reads the size again before uploading.
			this.bf = FileInfoReader.o(filePath);
		}
		catch
		{
		}
	}

	public override void Do()
	{
		this.ax();
		bool flag = this.ShouldFileBeProcessed;
		if (!flag)
		{
			this.SetStatus(StringTable.Get(5529) + this.Bucket + StringTable.Get(5527) + this.Key + StringTable.Get(5521));
			return;
		}
		// Size is re-read at run time because the file may have changed since construction.
		this.deh = true;
		this.@as();
		this.bf = FileInfoReader.o(this.em);
		if (this.bf > 0L)
		{
			try
			{
				// On failure the local step is undone before the exception propagates.
				this.b();
			}
			catch
			{
				this.f();
				throw;
			}
			if (this.dex)
			{
				return;
			}
			// When that step ran, the upload source becomes the rewritten file, so its size is
			// refreshed from it.
			if (!this.ek)
			{
				this.e();
				this.bf = FileInfoReader.o(this.Name);
			}
		}
		// Header and body are set before base.Do sends the request.
		this.n(StringTable.Get(10877), global::aj.a(this.Key));
		this.h(this.em);
		base.Do();
		if (this.dex)
		{
			return;
		}
		this.g();
		this.SetStatus(StringTable.Get(10864) + this.em + StringTable.Get(10841) + this.Bucket + StringTable.Get(5527) + this.Key);
	}

	public override string ToString()
	{
		return StringTable.Get(10836) + this.Name + StringTable.Get(10791) + this.Bucket + StringTable.Get(10785) + this.Key;
	}
}
