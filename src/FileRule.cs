/*
 * Base class for the file-matching rules. It keeps whether a rule is inclusive, its kind and its
 * comparison type. It also turns a rule into configuration text, and FromXml builds a rule from
 * four XML attributes. FromXml picks the subclass by kind, and each subclass parses its own
 * pattern string.
 */
using System.Xml;
using System.Text.RegularExpressions;

public abstract class FileRule
{
	protected RuleKind ruleKind;
	protected ColorKind comparisonType = ColorKind.Equal;
	public RuleKind Kind{ get{return this.ruleKind;}}
	public bool IsInclusive = true;
	
	public ColorKind ComparisonType{ get{return this.comparisonType;}}
	public abstract ColorKind[] SupportedComparisonTypes{ get; }
	public abstract string Pattern{ get; }
	public abstract string HumanReadablePattern{ get; }
	public abstract bool IsMatch( string _file_path );
	
	
	public FileRule( bool ie, RuleKind _type, ColorKind _compareType ){
		this.IsInclusive = ie;
		this.ruleKind = _type;
		this.comparisonType = _compareType;
	}
	
	/// <summary>
	/// Kind and comparison type are written as integers, and the pattern is XML-escaped so
	/// characters such as &lt; or &amp; survive inside the markup.
	/// </summary>
	public string ToConfigString(){
		return string.Format( StringTable.Get(51932),
			this.IsInclusive, (int) this.ruleKind, (int)this.comparisonType, System.Security.SecurityElement.Escape(this.Pattern) );
	}
	
	public static FileRule FromXml( XmlNode xn ){
		// A malformed value makes the Parse calls throw, and a missing attribute gives null, so
		// reading its InnerText throws.
		bool headerStatus = bool.Parse(xn.Attributes[StringTable.Get(51898)].InnerText);
		RuleKind type = (RuleKind)int.Parse(xn.Attributes[StringTable.Get(51894)].InnerText);
		ColorKind comp = (ColorKind)int.Parse(xn.Attributes[StringTable.Get(51888)].InnerText);
		string pattern = xn.Attributes[StringTable.Get(51892)].InnerText;
		
		switch( type ){
			case RuleKind.Name: return new NameRule( headerStatus, comp, pattern );
			case RuleKind.Regex: return new RegexRule( headerStatus, comp, pattern );
			case RuleKind.Attributes: return new AttributeRule( headerStatus, comp, pattern );
			case RuleKind.ModifiedTime: return new ModifiedTimeRule( headerStatus, comp, pattern );
			case RuleKind.CreatedTime: return new CreatedTimeRule( headerStatus, comp, pattern );
		}
		
        // Reached only for a kind outside the five handled above; the caller then receives null.
        Log.Debug(StringTable.Get(51890) + (int)type);
	 	
	 	return null;
	 }
	
}
