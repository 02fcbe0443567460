/// <summary>
/// Surrounds text with a fixed opening and closing marker taken from the string table.
/// </summary>
public static class TagFormatter
{
    public static string Wrap(string text)
    {
        return StringTable.a(56997) + text + StringTable.a(56981);
    }
}
