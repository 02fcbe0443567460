using System;
using System.Xml;

public class FeedEntry
{
    public string identifier;
    public string author;
    public string title;
    public string url;

    public DateTime published = DateTime.MinValue;

    public string category;

    public FeedEntry(string title, string identifier, string url)
    {
        this.title = title;
        // Titles over 64 characters are cut to the first 64, and a null title throws here; FromXml
        // applies no such limit.
        if (this.title.Length > 64)
        {
            this.title = this.title.Substring(0, 64);
        }
        this.identifier = identifier;
        this.url = url;
    }

    private FeedEntry()
    {
    }

    /// <summary>
    /// Each missing child element leaves its field null, or published at MinValue.
    /// </summary>
    public static FeedEntry FromXml(XmlNode node)
    {
        FeedEntry entry = new FeedEntry();
        if (node[StringTable.Get(12455)] != null)
        {
            entry.identifier = node[StringTable.Get(12455)].InnerText;
        }
        if (node[StringTable.Get(12450)] != null)
        {
            entry.author = node[StringTable.Get(12450)].InnerText;
        }
        if (node[StringTable.Get(12478)] != null)
        {
            entry.title = node[StringTable.Get(12478)].InnerText;
        }
        if (node[StringTable.Get(12465)] != null)
        {
            // Percent-escapes are decoded, so %20 becomes a space; the public constructor stores
            // url as given.
            entry.url = Uri.UnescapeDataString(node[StringTable.Get(12465)].InnerText);
        }
        if (node[StringTable.Get(12440)] != null)
        {
            entry.published = DateTime.Parse(node[StringTable.Get(12440)].InnerText, System.Globalization.CultureInfo.InvariantCulture);
        }
        if (node[StringTable.Get(12653)] != null)
        {
            entry.category = node[StringTable.Get(12653)].InnerText;
        }
        return entry;
    }

    public override string ToString()
    {
        return string.Format(StringTable.Get(12650), identifier, author, title, url, published, category);
    }
}
