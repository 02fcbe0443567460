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
        XmlElement root = XmlDocuments.LoadXmlDocument(xml).DocumentElement[StringTable.Get(12360)];
        if (root == null)
        {
            return new ModifiedInfo();
        }
        XmlNode node = root[StringTable.Get(12374)];
        if (node == null)
        {
            return new ModifiedInfo();
        }
        // Unlike the two checks above, a missing inner element or unparsable text throws here.
        return new ModifiedInfo
        {
            modifiedDate = DateTime.Parse(node[StringTable.Get(12325)].InnerText, System.Globalization.CultureInfo.InvariantCulture)
        };
    }

    private DateTime modifiedDate = DateTime.MinValue;
}
