using System.Xml;

public class ScopedNotification : FileNode {
    public ScopedNotification(string name) : base(name, Encoder.LocalSeparator) {
    }
}
/// <summary>
/// Connection profile stored as XML and read back by FromXml; the element names are looked up
/// through StringTable.
/// </summary>
public class ServerProfile {
    public ActionKind Kind {
        get {
            // Address and Location are tested against the same prefix, so the result depends on
            // which one carries it.
            bool addressMatches = Address.StartsWith(StringTable.Get(46779));
            bool locationMatches = Location.StartsWith(StringTable.Get(46779));
            // Only the address has the prefix, so the kind is Download.
            if (addressMatches && !locationMatches) {
                return ActionKind.Download;
            }
            // Only the location has the prefix, so the kind is Upload; if both or neither have it,
            // the kind is Custom.
            if (!addressMatches && locationMatches) {
                return ActionKind.Upload;
            }
            return ActionKind.Custom;
        }
    }
    public string ToXml() {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        builder.Append(StringTable.Get(46775));
        builder.AppendFormat(StringTable.Get(46771), Platform);
        // Text values are escaped so markup characters cannot break the XML; Platform is written
        // without escaping.
        builder.AppendFormat(StringTable.Get(46724), System.Security.SecurityElement.Escape(Channel));
        builder.AppendFormat(StringTable.Get(46745), System.Security.SecurityElement.Escape(Address));
        builder.AppendFormat(StringTable.Get(46738), System.Security.SecurityElement.Escape(Location));
        builder.AppendFormat(StringTable.Get(46951), System.Security.SecurityElement.Escape(this.Details.ToConfigString()));
        builder.Append(StringTable.Get(46968));
        return builder.ToString();
    }
    public static ServerProfile FromXml(System.Xml.XmlNode node) {
        // All five child elements are required; a missing one makes the indexer return null and
        // InnerText throws.
        return new ServerProfile(){Address = node[StringTable.Get(46967)].InnerText, Location = node[StringTable.Get(46961)].InnerText, Details = Config.Parse(node[StringTable.Get(46963)].InnerText), Platform = node[StringTable.Get(46925)].InnerText, Channel = node[StringTable.Get(46927)].InnerText};
    }
    public string Describe() {
        return StringTable.Get(46921) + Platform + StringTable.Get(46916) + Channel + StringTable.Get(46943) + Address + StringTable.Get(46928) + Location + StringTable.Get(46880) + ProfileFormatter.Instance.GetLabel(this.Kind) + StringTable.Get(46902) + this.Details.Describe();
    }
    public string Platform = ContentCodec.Platform.GetName().ToLower();
    public string Channel = StringTable.Get(46899);
    public string Address = string.Empty;
    public string Location = string.Empty;
    public Config Details = new Config();
    public ServerProfile() {
    }
}
