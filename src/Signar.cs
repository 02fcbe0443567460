using System;
using System.IO;
using System.Linq;
using System.Xml;

/// <summary>
/// Finds stored accounts in the accounts file (s3cli/accounts.xml in the user's application data
/// folder): a root element with one element per account, as StorageAccount.FromXml reads it.
/// </summary>
public static class Signar
{
    public static readonly string AccountsFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "s3cli", "accounts.xml");

    static Signar()
    {
        StorageAccount.CredentialsRequested += AskMasterPassword;
        StorageAccount.DecryptionFailed += (sender, e) => Console.Error.WriteLine("Wrong master password.");
    }

    /// <summary>
    /// The stored account whose profile name is given, with its keys decrypted; null when there is
    /// no such account or its keys cannot be decrypted.
    /// </summary>
    public static StorageAccount MakeAccount(string profileName)
    {
        if (!File.Exists(AccountsFile))
        {
            return null;
        }
        var document = new XmlDocument();
        document.Load(AccountsFile);
        foreach (XmlElement element in document.DocumentElement.ChildNodes.OfType<XmlElement>())
        {
            StorageAccount account = StorageAccount.FromXml(element.OuterXml);
            if (account.ProfileName == profileName)
            {
                return account.TryDecryptAccessKeys() ? account : null;
            }
        }
        return null;
    }

    private static void AskMasterPassword(object sender, CredentialsRequestArgs e)
    {
        Console.Write("Master password: ");
        e.Password = Console.ReadLine();
        e.Cancel = e.Password == null;
    }
}
