/// <summary>
/// Stand-in for the program's hidden text table: each id gives an opaque token of three
/// characters (a letter, then two letters or digits) computed from the id alone. The texts
/// themselves stay hidden; nothing here decodes them.
/// </summary>
public static class StringTable
{
    private const string Digits = "0123456789abcdefghijklmnopqrstuvwxyz";
    private const int Count = 26 * 36 * 36;

    public static string Get(int id)
    {
        int n = (id % Count * 7853 + id / Count * 7919) % Count;
        return new string(new[] { (char)('a' + n / 1296), Digits[n / 36 % 36], Digits[n % 36] });
    }
}
