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
		return (!this.eg) ? (StringTable.a(5561) + this.em + StringTable.a(5513) + this.ae_ + StringTable.a(5508) + this.af_) : (StringTable.a(5510) + this.em);
	}

	public FileTask(string bucket, string myKey, string filePath)
	{
		this.ae_ = bucket;
		this.af_ = myKey;
		this.em = filePath;
		this.ah_ = filePath;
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
			this.av(StringTable.a(5529) + this.ae_ + StringTable.a(5527) + this.af_ + StringTable.a(5521));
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
				this.bf = FileInfoReader.o(this.ah_);
			}
		}
		// Header and body are set before base.Do sends the request.
		this.n(StringTable.a(10877), global::aj.a(this.af_));
		this.h(this.em);
		base.Do();
		if (this.dex)
		{
			return;
		}
		this.g();
		this.ay(StringTable.a(10864) + this.em + StringTable.a(10841) + this.ae_ + StringTable.a(5527) + this.af_);
	}

	public override string ToString()
	{
		return StringTable.a(10836) + this.ah_ + StringTable.a(10791) + this.ae_ + StringTable.a(10785) + this.af_;
	}
}
