using System.Security;
using System.Xml;

/// <summary>
/// A "bucket/key" path: the bucket up to the first separator, the key after it.
/// </summary>
public class PathInfo
{
    public string BucketName;
    public string Key;

    public PathInfo(string path)
    {
        int index = path.IndexOf(Encoder.RemoteSeparator);
        BucketName = index < 0 ? path : path.Substring(0, index);
        Key = index < 0 ? string.Empty : path.Substring(index + 1);
    }

    /// <summary>
    /// The key as a folder prefix: empty, or ending with the separator.
    /// </summary>
    public string KeyWithoutBucket
    {
        get { return string.IsNullOrEmpty(Key) ? string.Empty : Encoder.Concat(Key, Encoder.RemoteSeparator); }
    }

    public string ToXml()
    {
        return "<Path>" + SecurityElement.Escape(ToString()) + "</Path>";
    }

    public static PathInfo FromXml(XmlNode node)
    {
        return new PathInfo(node.InnerText);
    }

    public override string ToString()
    {
        return string.IsNullOrEmpty(Key) ? BucketName : BucketName + Encoder.RemoteSeparator + Key;
    }
}
