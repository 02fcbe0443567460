using System.IO;
using System.Net;
using System.Xml;

/// <summary>
/// A parsed S3 reply: the next-page marker when the reply is a truncated listing.
/// </summary>
public class FetchedResponse
{
    public string nextMarker;

    public static FetchedResponse Parse(HttpWebResponse response)
    {
        var result = new FetchedResponse();
        string body;
        using (var reader = new StreamReader(response.GetResponseStream()))
        {
            body = reader.ReadToEnd();
        }
        if (body.Length > 0)
        {
            var document = new XmlDocument();
            document.LoadXml(body);
            XmlElement next = document.DocumentElement["NextMarker"];
            result.nextMarker = next == null ? null : next.InnerText;
        }
        return result;
    }
}
