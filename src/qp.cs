/// <summary>
/// Resource names of the program, hidden like its texts: the same token stand-in as StringTable.
/// </summary>
public static class qp
{
    public static string a(int id)
    {
        return StringTable.Get(id);
    }
}
