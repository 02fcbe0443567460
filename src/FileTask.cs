/// <summary>
/// Uploads a local file to a bucket under a key, possibly swapping in a rewritten copy first. The
/// constructor records the path and tries to read its size, ignoring errors. Do reads the size
/// again, rewrites non-empty files, switches to the rewritten file when one was produced, sets a
/// MIME header from the key and sends the body through the base job.
/// </summary>
public class FileTask : UploadJob
{
	protected override string InitStatus()
	{
		string status = base.InitStatus();
		if (status != null)
		{
			return base.InitStatus();
		}
		// ShortStatus gives a message with only the file path; otherwise path, bucket and key all
		// appear.
		return (!this.ShortStatus) ? (StringTable.Get(5561) + this.FilePath + StringTable.Get(5513) + this.Bucket + StringTable.Get(5508) + this.Key) : (StringTable.Get(5510) + this.FilePath);
	}

	public FileTask(string bucket, string myKey, string filePath)
	{
		this.Bucket = bucket;
		this.Key = myKey;
		this.FilePath = filePath;
		this.Name = filePath;
		try
		{
			// Errors are swallowed here; Do reads the size again outside any try block.
			this.FileSize = FileInfoReader.GetFileSize(filePath);
		}
		catch
		{
		}
	}

	public override void Do()
	{
		this.BeginWork();
		// Skipped files get a status message but send nothing.
		if (!this.ShouldFileBeProcessed)
		{
			this.SetStatus(StringTable.Get(5529) + this.Bucket + StringTable.Get(5527) + this.Key + StringTable.Get(5521));
			return;
		}
		this.IsSendingBody = true;
		this.AllowQuietRetry();
		this.FileSize = FileInfoReader.GetFileSize(this.FilePath);
		// Zero-length files skip the rewrite step.
		if (this.FileSize > 0L)
		{
			try
			{
				this.RewriteFile();
			}
			catch
			{
				// The rewrite is undone before rethrowing, so the caller still sees the original
				// exception.
				this.UndoRewrite();
				throw;
			}
			if (this.IsAborted)
			{
				return;
			}
			if (!this.IsOriginalFile)
			{
				this.UseRewrittenFile();
				// After the switch the size is read from Name, not FilePath.
				this.FileSize = FileInfoReader.GetFileSize(this.Name);
			}
		}
		this.SetHeader(StringTable.Get(10877), System.Web.MimeMapping.GetMimeMapping(this.Key));
		this.SetBodyFile(this.FilePath);
		base.Do();
		// An abort during sending returns before BodySent, so no success status is set.
		if (this.IsAborted)
		{
			return;
		}
		this.BodySent();
		this.SetStatus(StringTable.Get(10864) + this.FilePath + StringTable.Get(10841) + this.Bucket + StringTable.Get(5527) + this.Key);
	}

	public override string ToString()
	{
		return StringTable.Get(10836) + this.Name + StringTable.Get(10791) + this.Bucket + StringTable.Get(10785) + this.Key;
	}
}
