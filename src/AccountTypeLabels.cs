/*
 * Maps each account type to a display label looked up from StringTable by numeric id, and exposes
 * one lazily built shared instance. The map and AccountType.Unknown, which has no label of its
 * own, are handed to CatalogBase.
 */
using System;
using System.Collections.Generic;

public class AccountTypeLabels : CatalogBase<s3browser_win32.AccountType>
{
    private AccountTypeLabels() : base(new Dictionary<s3browser_win32.AccountType, string>
    {
        {s3browser_win32.AccountType.Default, StringTable.Get(36777)},
        {s3browser_win32.AccountType.Compatible, StringTable.Get(36795)},
        {s3browser_win32.AccountType.China, StringTable.Get(36737)},
        {s3browser_win32.AccountType.GovCloud, StringTable.Get(36754)},
        {s3browser_win32.AccountType.GovCloudFips, StringTable.Get(35959)},
        {s3browser_win32.AccountType.Ec2Role, StringTable.Get(35887)},
        {s3browser_win32.AccountType.AssumeRole, StringTable.Get(35888)},
        {s3browser_win32.AccountType.GetSessionToken, StringTable.Get(35867)},
        {s3browser_win32.AccountType.SSO, StringTable.Get(36089)},
        {s3browser_win32.AccountType.EnvironmentVariables, StringTable.Get(36043)},
        {s3browser_win32.AccountType.ConfigFile, StringTable.Get(36020)}
    }, s3browser_win32.AccountType.Unknown)
    {
    }

    /// <summary>
    /// Lazy&lt;T&gt; in its default mode runs the constructor once, even when the first accesses
    /// happen at the same time. The private constructor leaves Instance as the only way to get an
    /// object.
    /// </summary>
    private static readonly Lazy<AccountTypeLabels> instance = new Lazy<AccountTypeLabels>(() => new AccountTypeLabels());

    public static AccountTypeLabels Instance => AccountTypeLabels.instance.Value;
}
