using System;

/// <summary>
/// Shared steps of the commands: the account named on the command line and progress output.
/// </summary>
public class Helpers
{
    /// <summary>
    /// Makes the stored account of that name the current one; false when there is none or its
    /// keys cannot be decrypted.
    /// </summary>
    public static bool ValidateAccount(string name)
    {
        StorageAccount account = Signar.MakeAccount(name);
        if (account == null)
        {
            return false;
        }
        Accounts.Current = account;
        return true;
    }

    public static void OnProgress(object sender, EventArgs e)
    {
        Log.Info(((Job)sender).Status);
    }

    /// <summary>
    /// Progress is one console line that ReportProgress rewrites and EndProgress closes; nothing
    /// needs to be prepared before it.
    /// </summary>
    public static void BeginProgress()
    {
    }

    public static void ReportProgress(string status)
    {
        Console.Write("\r" + status);
    }

    public static void EndProgress()
    {
        Console.WriteLine();
    }
}
