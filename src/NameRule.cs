/*
 * Matches files by a name pattern wrapped in EscapedRegex. The pattern is lowercased when stored
 * and the path is lowercased before each test, so letter case is ignored. NotEqual inverts the
 * test, and Pattern returns the lowercased text.
 */
using System;

public class NameRule : FileRule
{
	
	public override ColorKind[] SupportedComparisonTypes{ get{
		return new ColorKind[]{ ColorKind.Equal, ColorKind.NotEqual };
	}}
	public override string Pattern{ get{ return this.pattern_glob; } }
	public override string HumanReadablePattern{ get{ return Pattern; } }
	
	private readonly EscapedRegex pattern = new EscapedRegex( StringTable.Get(52092) );
	private readonly string pattern_glob = StringTable.Get(52092);
	
	public NameRule( ColorKind _compareType, string _pattern ) :
		base(true, RuleKind.Name, _compareType) {
		// Lowercasing here and on the path in IsMatch makes the comparison case-insensitive; a
		// null pattern throws.
		pattern_glob = _pattern.ToLower();
		pattern = new EscapedRegex( pattern_glob );
	}
	
	public NameRule( bool ie, ColorKind _compareType, string _pattern ) :
		base(ie, RuleKind.Name, _compareType){
		pattern = new EscapedRegex( StringTable.Get(52094) );
		pattern_glob = StringTable.Get(52094);
		pattern_glob = _pattern.ToLower();
		pattern = new EscapedRegex( pattern_glob );
	}

	public override bool IsMatch( string _file_path ){
		bool match;
		switch( comparisonType ){
			// The whole path, not only the file name, is given to the pattern.
			case ColorKind.Equal: match = pattern.IsMatch( _file_path.ToLower() );
										break;
			case ColorKind.NotEqual: match = ! pattern.IsMatch( _file_path.ToLower() );
										break;
			// Unsupported comparison types are logged and treated as a match.
			default:
				Log.Debug( StringTable.Get(52088) + (int)comparisonType);
				return true;
		}
		
		return match;
	}
}
