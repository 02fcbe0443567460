/*
 * Job that lists a bucket with the version 2 list API, one GET per page, following continuation
 * tokens until a reply has none or the job is aborted. Each page adds an EntityBase per object,
 * with size, UTC modification time and storage class (null when absent), then one per common
 * prefix holding only its key. The collected list replaces Items only after the loop ends, so
 * readers see the empty array until then.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Xml;

/// <summary>
/// Lists the objects of a bucket under a prefix, page after page; with a delimiter the folders
/// below the prefix come back as folder entries instead of their contents.
/// </summary>
public class RequestInfo : Job
{
    public IEnumerable<EntityBase> Items = new EntityBase[0];
    private readonly string prefix;
    private readonly string delimiter;

    public RequestInfo(string bucket, string prefix, string delimiter)
    {
        Bucket = bucket;
        this.prefix = prefix;
        this.delimiter = delimiter;
    }

    protected override string InitStatus()
    {
        return "List " + Bucket + "/" + prefix;
    }

    public override void Do()
    {
        BeginWork();
        var items = new List<EntityBase>();
        string token = null;
        do
        {
            // A null prefix is sent as an empty prefix parameter.
            var query = new Dictionary<string, string> { { "list-type", "2" }, { "prefix", prefix ?? string.Empty } };
            if (!string.IsNullOrEmpty(delimiter))
            {
                query["delimiter"] = delimiter;
            }
            if (token != null)
            {
                query["continuation-token"] = token;
            }
            var document = new XmlDocument();
            using (HttpWebResponse response = Send(CreateRequest("GET", Bucket, null, query)))
            {
                document.Load(response.GetResponseStream());
            }
            var ns = new XmlNamespaceManager(document.NameTable);
            // Reply elements sit in the document's default namespace, so XPath needs a bound
            // prefix; binding it to the root's own URI accepts whatever namespace the server uses.
            ns.AddNamespace("s3", document.DocumentElement.NamespaceURI);
            foreach (XmlElement content in document.DocumentElement.SelectNodes("s3:Contents", ns))
            {
                items.Add(new EntityBase(content["Key"].InnerText)
                {
                    Size = long.Parse(content["Size"].InnerText),
                    LastModified = DateTime.Parse(content["LastModified"].InnerText, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal),
                    StorageClass = content["StorageClass"] == null ? null : content["StorageClass"].InnerText
                });
            }
            foreach (XmlElement folder in document.DocumentElement.SelectNodes("s3:CommonPrefixes/s3:Prefix", ns))
            {
                items.Add(new EntityBase(folder.InnerText));
            }
            // The string indexer matches by qualified name, so unprefixed children are found
            // despite the default namespace; a missing token ends the loop.
            XmlElement next = document.DocumentElement["NextContinuationToken"];
            token = next == null ? null : next.InnerText;
        }
        while (token != null && !IsAborted);
        Items = items;
        SetStatus("Listed " + items.Count + " items in " + Bucket + "/" + prefix);
    }
}
