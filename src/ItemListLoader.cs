/*
 * Lists a bucket's items by sending repeated requests and appending each parsed page to a list.
 * The loop stops when the parsed result's g flag is false or the job is aborted.
 */
using System.Collections.Generic;

public class ItemListLoader : Job
{
	protected override string InitStatus()
	{
		return StringTable.Get(10410) + this.Bucket;
	}

	public eh[] Items
	{
		get
		{
			// ToArray returns a new array, so callers can't change the internal list.
			return this.er.ToArray();
		}
	}

	private List<eh> er = new List<eh>();

	public ItemListLoader(string bucket)
	{
		this.Bucket = bucket;
		this.g(StringTable.Get(10379));
	}

	public override void Do()
	{
		if (this.w_)
		{
			return;
		}
		this.BeginWork();
		// Reset on each run so repeated Do calls don't pile up items.
		this.er = new List<eh>();
		eg result = new eg();
		do
		{
			// Values from the previous page feed the next request; when a value is empty, j is
			// called with that name instead.
			if (!string.IsNullOrEmpty(result.d))
			{
				this.SetBodyFile(StringTable.Get(10371), result.d);
			}
			else
			{
				this.j(StringTable.Get(10371));
			}
			if (!string.IsNullOrEmpty(result.e))
			{
				this.SetBodyFile(StringTable.Get(10388), result.e);
			}
			else
			{
				this.j(StringTable.Get(10388));
			}
			result = eg.a(this.ai());
			this.er.AddRange(result.i);
		}
		while (result.g && !this.IsAborted);
		this.SetStatus(string.Format(StringTable.Get(10599), this.er.Count, this.Bucket));
	}
}
