using System;
using System.Xml;

public class ModifiedInfo
{
    /// <summary>
    /// DateTime.MinValue stands for no date, so a reply lacking either element gives false.
    /// </summary>
    public bool HasModifiedDate
    {
        get { return modifiedDate > DateTime.MinValue; }
    }

    public static ModifiedInfo ParseModified(string xml)
    {
        XmlElement root = XmlDocuments.c(xml).DocumentElement[StringTable.a(12360)];
        if (root == null)
        {
            return new ModifiedInfo();
        }
        XmlNode node = root[StringTable.a(12374)];
        if (node == null)
        {
            return new ModifiedInfo();
        }
        // Unlike the two checks above, a missing inner element or unparsable text throws here.
        return new ModifiedInfo
        {
            modifiedDate = DateTime.Parse(node[StringTable.a(12325)].InnerText, System.Globalization.CultureInfo.InvariantCulture)
        };
    }

    private DateTime modifiedDate = DateTime.MinValue;
}
