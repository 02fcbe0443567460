/// <summary>
/// Surrounds text with two fixed strings fetched from StringTable by number.
/// </summary>
public static class TagFormatter
{
    public static string Wrap(string text)
    {
        return StringTable.Get(56997) + text + StringTable.Get(56981);
    }
}
