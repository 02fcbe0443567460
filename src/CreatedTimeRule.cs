/*
 * Matches files by creation time against one fixed DateTime, using exact equality, inequality,
 * strictly later (Newer) or strictly earlier (Older). The moment is saved as the decimal text of
 * DateTime.ToBinary, so the string constructor restores it, Kind included, through FromBinary.
 */
using System;

using DateTime = System.DateTime;


public class CreatedTimeRule : FileRule
{
	
	public override ColorKind[] SupportedComparisonTypes{ get{
		return new ColorKind[]{ ColorKind.Equal, ColorKind.NotEqual, ColorKind.Newer, ColorKind.Older };
	}}
	public override string Pattern{ get{
		return this.file_date_time.ToBinary().ToString();
	} }
	public override string HumanReadablePattern{ get{ return file_date_time.ToString(); } }
	
	private readonly DateTime file_date_time = DateTime.MinValue;
	
	public CreatedTimeRule( ColorKind _compareType, DateTime _file_date_time ) :
		base(true, RuleKind.CreatedTime, _compareType) {
		this.file_date_time = _file_date_time;
	}
	
	public CreatedTimeRule( bool ie, ColorKind _compareType, string _file_date_time ) :
		base(ie, RuleKind.CreatedTime, _compareType) {
		this.file_date_time = DateTime.FromBinary(long.Parse( _file_date_time ));
	}

	public override bool IsMatch( string _file_path ){
		DateTime dt = FileInfoReader.GetCreationTime( _file_path );
		switch( comparisonType ){
			// DateTime equality compares ticks, so a creation time one tick away from the stored
			// moment fails Equal.
			case ColorKind.Equal: return dt == this.file_date_time;
			case ColorKind.NotEqual: return dt != this.file_date_time;
			case ColorKind.Newer: return dt > this.file_date_time;
			case ColorKind.Older: return dt < this.file_date_time;
			// Unsupported comparison types are logged and treated as a match.
			default:
				Log.Debug( StringTable.Get(51290) + (int)comparisonType);
				return true;
		}
	}
}
