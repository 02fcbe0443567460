using System.Xml;

public class LoadedXmlDocument : XmlDocument
{
    public XmlElement cp_
    {
        get { return DocumentElement; }
    }
}
