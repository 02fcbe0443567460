using System;
using System.Collections.Generic;
using System.Xml;

public class CodeSource : SyncTaskBase
{
    public FeedEntry[] Entries
    {
        // Returns a copy, so callers cannot change the collected list.
        get { return entries.ToArray(); }
    }

    protected override string InitStatus()
    {
        return StringTable.Get(12600);
    }

    /// <summary>
    /// Never cleared, so a second Do appends to the entries from the first.
    /// </summary>
    private readonly List<FeedEntry> entries = new List<FeedEntry>();

    public CodeSource() : base(StringTable.Get(12548))
    {
    }

    public override void Do()
    {
        if (base.w_)
        {
            return;
        }
        BeginWork();
        bool flag = false;
        string text = null;
        do
        {
            // From the second page on, the token read below is passed to h; looping ends once flag
            // is false, IsAborted is true or the token is empty.
            if (!string.IsNullOrEmpty(text))
            {
                h(StringTable.Get(12574), text);
            }
            XmlNode node = XmlDocuments.LoadXmlDocument(ai()).DocumentElement[StringTable.Get(12567)];
            if (node != null)
            {
                if (node[StringTable.Get(12775)] != null)
                {
                    foreach (XmlNode child in node[StringTable.Get(12775)].ChildNodes)
                    {
                        entries.Add(FeedEntry.FromXml(child));
                    }
                }
                if (node[StringTable.Get(12797)] != null)
                {
                    flag = bool.Parse(node[StringTable.Get(12797)].InnerText);
                }
                if (flag)
                {
                    text = node[StringTable.Get(12574)].InnerText;
                }
            }
        }
        while (flag && !IsAborted && !string.IsNullOrEmpty(text));
        SetStatus(string.Format(StringTable.Get(12785), entries.Count));
    }
}
