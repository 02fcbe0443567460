/*
 * Matches files by their attribute flags. A rule holds a FileAttributes mask and saves and reloads
 * it as an unsigned decimal number. IsMatch reads the file's attributes through FileInfoReader and
 * needs every checked flag in the mask to be set on the file. For NotEqual the result is inverted.
 */
using System;
using System.IO;
using System.Text;


public class AttributeRule : FileRule
{
	
	public override ColorKind[] SupportedComparisonTypes{ get{
		return new ColorKind[]{ ColorKind.Equal, ColorKind.NotEqual };
	}}
	/// <summary>
	/// The mask is written as its unsigned integer value, so ReadOnly|Hidden becomes "3"; the
	/// string constructor reads that text back with uint.Parse.
	/// </summary>
	public override string Pattern{ get{ return ((uint)this.pattern).ToString(); } }
	public override string HumanReadablePattern{ get{
		StringBuilder res = new StringBuilder();
		if((this.pattern & FileAttributes.Normal) > 0) res.Append(StringTable.Get(51994));
		if((this.pattern & FileAttributes.Directory) > 0) res.Append(StringTable.Get(51987));
		if((this.pattern & FileAttributes.ReadOnly) > 0) res.Append(StringTable.Get(52202));
		if((this.pattern & FileAttributes.Hidden) > 0) res.Append(StringTable.Get(52223));
		if((this.pattern & FileAttributes.System) > 0) res.Append(StringTable.Get(52214));
		if((this.pattern & FileAttributes.Archive) > 0) res.Append(StringTable.Get(52169));
		if((this.pattern & FileAttributes.Compressed) > 0) res.Append(StringTable.Get(52163));
		if((this.pattern & FileAttributes.Encrypted) > 0) res.Append(StringTable.Get(52182));
		// Each set flag adds a StringTable label in a fixed order. Surrounding whitespace is
		// trimmed first, then leading or trailing commas.
		return res.ToString().Trim().Trim(',');
	} }
	
	private readonly FileAttributes pattern = FileAttributes.Normal;
	
	public AttributeRule( ColorKind _compareType, FileAttributes _pattern ) :
		base(true, RuleKind.Attributes, _compareType) {
		this.pattern = _pattern;
	}
	
	public AttributeRule( bool ie, ColorKind _compareType, string _pattern ) :
		base(ie, RuleKind.Attributes, _compareType) {
		// Text that is not an unsigned integer throws here; the parsed number is cast to
		// FileAttributes without checking which bits it holds.
		this.pattern = (FileAttributes) uint.Parse( _pattern );
	}

	public override bool IsMatch( string _file_path ){
		bool match;
		
		switch( comparisonType ){
			case ColorKind.Equal: match = matchReadAttributes( _file_path );
							break;
			case ColorKind.NotEqual: match = ! matchReadAttributes( _file_path );
							break;
			// Any other comparison type is logged, and the rule counts as matched.
			default:
				Log.Debug( StringTable.Get(52138) + (int)comparisonType);
				return true;
		}
		return match;
	}
	
	
	/// <summary>
	/// Only the eight flags tested below count: each one set in the mask must also be set on the
	/// file, and other mask bits are ignored, so a mask with none of them matches every file. For
	/// mask ReadOnly|Hidden and a file with only ReadOnly, the Hidden test clears rc and the result
	/// is false.
	/// </summary>
	private bool matchReadAttributes( string fn ){
		bool rc = true;
		FileAttributes r = FileInfoReader.GetAttributes( fn );
		
		if((FileAttributes.Normal & pattern) > 0) rc &= (( FileAttributes.Normal & r) > 0);
		if((FileAttributes.Directory & pattern) > 0) rc &= (( FileAttributes.Directory & r) > 0);
		if((FileAttributes.ReadOnly & pattern) > 0) rc &= (( FileAttributes.ReadOnly & r) > 0);
		if((FileAttributes.Hidden & pattern) > 0) rc &= (( FileAttributes.Hidden & r) > 0);
		if((FileAttributes.System & pattern) > 0) rc &= (( FileAttributes.System & r) > 0);
		if((FileAttributes.Archive & pattern) > 0) rc &= (( FileAttributes.Archive & r) > 0);
		if((FileAttributes.Compressed & pattern) > 0) rc &= (( FileAttributes.Compressed & r) > 0);
		if((FileAttributes.Encrypted & pattern) > 0) rc &= (( FileAttributes.Encrypted & r) > 0);
			
		return rc;
	}
}
