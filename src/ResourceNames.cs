/// <summary>
/// Resource names of the program, hidden like its texts: the same token stand-in as StringTable.
/// </summary>
public static class ResourceNames
{
    public static string Get(int id)
    {
        return StringTable.Get(id);
    }
}
