public static class XmlDocuments
{
    public static LoadedXmlDocument LoadXmlDocument(string xml)
    {
        var document = new LoadedXmlDocument();
        document.LoadXml(xml);
        return document;
    }

    public static LoadedXmlDocument c(string xml)
    {
        return LoadXmlDocument(xml);
    }
}
