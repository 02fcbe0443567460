/*
 * Parses an XML string into a new XmlDocument; malformed text throws XmlException.
 */
using System.Xml;

public static class XmlDocuments
{
    public static XmlDocument LoadXmlDocument(string xml)
    {
        var document = new XmlDocument();
        document.LoadXml(xml);
        return document;
    }
}
