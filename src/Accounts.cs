/// <summary>
/// Holds the current account: the one named on the command line, whose keys sign the requests.
/// </summary>
public static class Accounts
{
    public static StorageAccount Current;
}
