using System.Web;

/// <summary>
/// The content type of an object, from its key's extension.
/// </summary>
public static class aj
{
    public static string a(string key)
    {
        return MimeMapping.GetMimeMapping(key);
    }
}
