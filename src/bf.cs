/*
 * Holds lazily created singleton catalogs that map enum values to localized strings from
 * StringTable, plus small EventArgs types that carry status text, request and response pairs, and
 * messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Cache;
public class LabelCatalog : CatalogBase<CopyMode>
{
	public static LabelCatalog Instance
	{
		get { return instance.Value; }
	}

	/// <summary>
	/// Three enum values are mapped to localized strings, and CopyMode.Fourth is passed to the base
	/// constructor as a separate argument, not as a dictionary entry.
	/// </summary>
	private LabelCatalog() :
		base(new Dictionary<CopyMode, string>()
			{
				{CopyMode.First, StringTable.Get(46509)},
				{CopyMode.Second, StringTable.Get(46505)},
				{CopyMode.Third, StringTable.Get(46497)},
			},
			CopyMode.Fourth
			)
	{
	}

	/// <summary>
	/// Lazy with its default mode builds the instance once, on the first read of Instance, even
	/// when threads race.
	/// </summary>
	private static readonly Lazy<LabelCatalog> instance = new Lazy<LabelCatalog>(() => new LabelCatalog());
}
public class PageContext : ViewBase
	{
		public StorageAccount Context;
}
public class StatusEventArgs : EventArgs
{
	public String Text;
}
public class ResultEventArgs : EventArgs
{
	public RequestInfo Request;
	public ResponseInfo Response;

	public ResultEventArgs(RequestInfo a_request, ResponseInfo a_response)
	{
		Request = a_request;
		Response = a_response;
	}
}
/// <summary>
/// Message starts as an empty string, not null, so readers can use it without a null check.
/// </summary>
public abstract class MessageArgs : EventArgs
{
	public String Message = String.Empty;
}
public class WarningArgs : MessageArgs
{
	public String Detail = String.Empty;
}
public class InfoArgs : MessageArgs
{
	public String Note = String.Empty;
}
public class StatusCatalog : CatalogBase<RuleKind>
{
	public static StatusCatalog Instance
	{
		get { return instance.Value; }
	}

	/// <summary>
	/// The pattern matches LabelCatalog: RuleKind.First to Fifth get strings, and RuleKind.Sixth is
	/// handed to the base class on its own.
	/// </summary>
	private StatusCatalog()
		: base(new Dictionary<RuleKind, string>()
		{
			{RuleKind.First, StringTable.Get(51798)},
			{RuleKind.Second, StringTable.Get(51752)},
			{RuleKind.Third, StringTable.Get(51746)},
			{RuleKind.Fourth, StringTable.Get(51762)},
			{RuleKind.Fifth, StringTable.Get(51740)},
		},
			RuleKind.Sixth
			)
	{
	}

	private static readonly Lazy<StatusCatalog> instance = new Lazy<StatusCatalog>(() => new StatusCatalog());
}
public class ColorCatalog : CatalogBase<ColorKind>
{
	public static ColorCatalog Instance
	{
		get { return instance.Value; }
	}

	private ColorCatalog()
		: base(new Dictionary<ColorKind, string>()
			{
				{ColorKind.First, StringTable.Get(51941)},
				{ColorKind.Second, StringTable.Get(51960)},
				{ColorKind.Third, StringTable.Get(51954)},
				{ColorKind.Fourth, StringTable.Get(51915)}
			},
			ColorKind.Fifth
			)
	{
	}

	private static readonly Lazy<ColorCatalog> instance = new Lazy<ColorCatalog>(() => new ColorCatalog());
}
