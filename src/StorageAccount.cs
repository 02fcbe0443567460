/*
 * Holds one stored account profile: its keys (kept both as plaintext and as ciphertext under a
 * master password and key version), connection options, per-path settings and region data.
 * Subclasses chosen by Create or FromXml supply the account type, region table and endpoints.
 * FromXml loads only ciphertext, so TryDecryptAccessKeys must run before AccessKey or SecretKey
 * hold values; it may prompt through the two static events. Describe writes the ciphertext back
 * out, and ToDisplayString builds a readable summary that can mask the alias.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using s3browser_win32;
using System.Text;
using System.Xml;
using System.Security;

public abstract class StorageAccount
{
    private readonly string acceleratedEndpoint;
    /// <summary>
    /// Version passed to every Crypto call; FromXml sets 1 when the stored value is missing or
    /// empty, and TryDecryptAccessKeys raises any value of 3 or below to 4 after a successful
    /// decrypt.
    /// </summary>
    private int keyVersion = 4;
    public string DisplayName;
    public string ProfileName;

    private string accessKey;

    /// <summary>
    /// Ciphertext that Describe writes out; it is set by the AccessKey setter, by the
    /// MasterPassword setter, or directly by FromXml.
    /// </summary>
    private string encryptedAccessKey;

    private string secretKey;

    private string encryptedSecretKey;

    private string token;

    private bool enableSsl = true;

    private string masterPassword = DefaultMasterPassword;

    private string alias = string.Empty;

    /// <summary>
    /// Never changed in place: AddSetting and RemoveSetting each assign a new array.
    /// </summary>
    public PathInfo[] CustomSettings = new PathInfo[] { };

    private string tag;

    public bool IsVerified;

    public string Note;

    private string sigV2Endpoint;

    private SignatureVersion signature = SignatureVersion.V4;

    private AddressingStyle addressingModel = AddressingStyle.VirtualHosted;

    /// <summary>
    /// Static, so one handler serves every account instance; TryDecryptAccessKeys needs both this
    /// and DecryptionFailed before it will prompt.
    /// </summary>
    public static event CredentialsRequestHandler CredentialsRequested;

    public static event EventHandler DecryptionFailed;

    public abstract AccountType AccountType { get; }

    public virtual bool EnableSSL
    {
        get { return enableSsl; }
        set { enableSsl = value; }
    }

    public virtual string AccessKey
    {
        get { return accessKey; }
        // Setting a key re-encrypts it at once with the current MasterPassword and keyVersion, so the
        // encrypted form saved by Describe stays in step with the plaintext.
        set { accessKey = value == null ? null : value.Trim(); encryptedAccessKey = Crypto.Encrypt(accessKey, MasterPassword, keyVersion); }
    }

    public virtual string SecretKey
    {
        get { return this.secretKey; }
        set { this.secretKey = value == null ? null : value.Trim(); this.encryptedSecretKey = Crypto.Encrypt(this.secretKey, MasterPassword, keyVersion); }
    }

    public virtual string Token
    {
        get { return this.token; }
        set { this.token = value; }
    }

    public bool CredentialsMissing
    {
        // True when either key is null or empty; a failed decrypt is detected this way.
        get { return string.IsNullOrEmpty(accessKey) || string.IsNullOrEmpty(this.secretKey); }
    }

    public virtual bool TryDecryptAccessKeys()
    {
        // With either ciphertext empty, nothing is decrypted and the plaintext fields keep
        // whatever they held, yet the call still reports success.
        if (string.IsNullOrEmpty(encryptedAccessKey) || string.IsNullOrEmpty(this.encryptedSecretKey))
        {
            return true;
        }

        // First attempt uses the current MasterPassword, which is DefaultMasterPassword unless one
        // was set, so accounts without a master password open without any prompt.
        accessKey = Crypto.Decrypt(encryptedAccessKey, MasterPassword, keyVersion);
        this.secretKey = Crypto.Decrypt(this.encryptedSecretKey, MasterPassword, keyVersion);

        // Both handlers must be attached before prompting; without them the loop below could
        // neither ask again nor report a failure. Keys that already open need no prompt.
        if (this.CredentialsMissing && (CredentialsRequested == null || DecryptionFailed == null))
        {
            Log.Warning(StringTable.Get(35403));
            return false;
        }

        // Loops until both keys decrypt to non-empty values or the handler sets args.Cancel, so a
        // handler that never sets it and never supplies a working value keeps this prompting.
        while (this.CredentialsMissing)
        {
            CredentialsRequestArgs args = new CredentialsRequestArgs();
            CredentialsRequested(this, args);

            if (args.Cancel)
            {
                break;
            }

            // Each retry re-decrypts the stored ciphertext with the value returned by the handler,
            // which replaces MasterPassword; the encrypted fields are never rewritten here, so a wrong
            // value costs only another attempt.
            MasterPassword = args.Password;
            accessKey = Crypto.Decrypt(encryptedAccessKey, MasterPassword, keyVersion);
            this.secretKey = Crypto.Decrypt(this.encryptedSecretKey, MasterPassword, keyVersion);

            if (this.CredentialsMissing)
            {
                DecryptionFailed(this, EventArgs.Empty);
            }
        }

        // Upgrade step: for example, an account loaded with keyVersion 1 is decrypted with version
        // 1 and then re-encrypted with version 4, so the next Describe writes version 4
        // ciphertext. It is skipped on cancel or failure, so the stored ciphertext stays readable
        // with its old version.
        if (keyVersion <= 3 && !this.CredentialsMissing)
        {
            keyVersion = 4;

            encryptedAccessKey = Crypto.Encrypt(accessKey, MasterPassword, keyVersion);
            this.encryptedSecretKey = Crypto.Encrypt(this.secretKey, MasterPassword, keyVersion);
        }

        return !this.CredentialsMissing;
    }

    public string MasterPassword
    {
        get { return this.masterPassword; }
        // MasterPassword is an input to key encryption, so changing it re-encrypts any plaintext
        // key held in memory; without this the ciphertext would no longer match the password it is
        // decrypted with.
        set
        {
            // Null or empty falls back to DefaultMasterPassword, so HasMasterPassword is false for both.
            masterPassword = (string.IsNullOrEmpty(value) ? DefaultMasterPassword : value);

            if (!string.IsNullOrEmpty(accessKey))
            {
                encryptedAccessKey = Crypto.Encrypt(accessKey, masterPassword, keyVersion);
            }

            if (!string.IsNullOrEmpty(this.secretKey))
            {
                this.encryptedSecretKey = Crypto.Encrypt(this.secretKey, masterPassword, keyVersion);
            }
        }
    }

    public bool HasMasterPassword
    {
        // Plain string comparison, so setting a password equal to the default string also reads as
        // no master password.
        get { return this.MasterPassword != DefaultMasterPassword; }
    }

    /// <summary>
    /// Static fields are initialised before any instance exists, so the masterPassword field
    /// initialiser above can read this value.
    /// </summary>
    private static readonly string DefaultMasterPassword = StringTable.Get(36399);

    protected virtual string Tag
    {
        get { return tag; }
        set { tag = value; }
    }

    public string Alias
    {
        // Trims again on read and passes null through, so callers must allow for a null alias.
        get { var x = alias; return x == null ? null : x.Trim(); }
        set { this.alias = value == null ? null : value.Trim(); }
    }

    public void AddSetting(PathInfo setting)
    {
        // Appends without checking, so the same setting can be added twice.
        this.CustomSettings = CustomSettings.Concat(new[] { setting }).ToArray();
    }

    public void RemoveSetting(PathInfo setting)
    {
        // Except is a set operation: it removes every element equal to the argument and also
        // collapses duplicates among the remaining settings.
        this.CustomSettings = CustomSettings.Except(new[] { setting }).ToArray();
    }

    public static StorageAccount Create(AccountType type)
    {
        // Each AccountType value maps to a fresh instance of its subclass; any value not listed is
        // logged and falls back to DefaultAccount rather than throwing.
        switch (type)
        {
            case AccountType.Default:
                {
                    return new DefaultAccount();
                }
            case AccountType.Compatible:
                {
                    return new CompatibleAccount();
                }
            case AccountType.China:
                {
                    return new ChinaAccount();
                }
            case AccountType.GovCloud:
                {
                    return new GovCloudPartition();
                }
            case AccountType.GovCloudFips:
                {
                    return new GovCloudFipsPartition();
                }
            case AccountType.AssumeRole:
                {
                    return new AssumeRoleAccount();
                }
            case AccountType.Ec2Role:
                {
                    return new Ec2RoleAccount();
                }
            case AccountType.EnvironmentVariables:
                {
                    return new EnvironmentVariablesAccount();
                }
            case AccountType.GetSessionToken:
                {
                    return new SessionTokenAccount();
                }
            case AccountType.ConfigFile:
                {
                    return new ConfigFileAccount();
                }
            case AccountType.SSO:
                {
                    return new SsoAccount();
                }
        }
        Log.Warning(StringTable.Get(35346) + type);
        return new DefaultAccount();
    }

    public virtual string SigV2Endpoint
    {
        get { return this.sigV2Endpoint; }
        set { this.sigV2Endpoint = value; }
    }

    public virtual string AcceleratedEndpoint
    {
        get { return this.acceleratedEndpoint; }
    }

    public virtual SignatureVersion Signature
    {
        get { return this.signature; }
        set { this.signature = value; }
    }

    public virtual AddressingStyle AddressingModel
    {
        get { return addressingModel; }
        set { addressingModel = value; }
    }

    public virtual string IamEndpoint
    {
        get { return StringTable.Get(35523); }
        set { throw new NotImplementedException(StringTable.Get(35501)); }
    }

    public virtual string StsEndpoint
    {
        get { return StringTable.Get(35511); }
        set { throw new NotImplementedException(StringTable.Get(35457)); }
    }

    public virtual string IamEndpointScheme
    {
        get { return Uri.UriSchemeHttps; }
        set { throw new NotImplementedException(StringTable.Get(35691)); }
    }

    public abstract bool CloudFrontSupported
    {
        get;
    }

    public abstract bool TransferAccelerationSupported
    {
        get;
    }

    public abstract Coefficients[] Regions
    {
        get;
    }

    public Coefficients DefaultRegion
    {
        // Assumes Regions has at least one entry; an empty array makes this, and every lookup
        // fallback that uses it, throw.
        get { return Regions[0]; }
    }

    public bool HasMultipleRegions
    {
        get { return Regions.Length > 1; }
    }

    public IEnumerable<string> RegionCodes
    {
        get
        {
            return Regions.Select(m => m.Code);
        }
    }

    private Coefficients FindRegion(string name)
    {
        // Regions are matched on Name here, whereas GetRegionName matches on Code and returns
        // Name; GetRegionCode goes the other way.
        return Regions.Where(q => q.Name == name).FirstOrDefault();
    }

    public string GetRegionName(string code)
    {
        // On an unknown code the lookup logs and returns the default region's Name instead of
        // null, so callers always receive a usable name.
        Coefficients found = Regions.Where(m => m.Code == code).FirstOrDefault();

        if (null == found)
        {
            Log.Warning(StringTable.Get(35659) + code);
            return DefaultRegion.Name;
        }

        return found.Name;
    }

    public string GetRegionCode(string name)
    {
        var found = FindRegion(name);

        if (null == found)
        {
            Log.Warning(StringTable.Get(35647) + name);
            return DefaultRegion.Code;
        }

        return found.Code;
    }

    public abstract string GetApiEndpoint(string _region_code);

    public abstract string GetWebsiteEndpoint(string _region_code);

    public SignatureVersion GetSignature(string name)
    {
        // Falls back to the account-wide Signature rather than the default region's, so a region
        // missing from the table follows the account setting.
        var found = FindRegion(name);

        if (null == found)
        {
            Log.Warning(StringTable.Get(35603) + name);
            return Signature;
        }

        return found.Signature;
    }

    public float GetLimit(LimitKind kind, Factor factor, string name)
    {
        // float.MaxValue is returned whenever the region, the kind or the factor is missing, so a
        // missing entry acts as no limit; for example, a region with Factors[kind] lacking factor
        // logs once and yields float.MaxValue.
        var found = FindRegion(name);

        if (null == found)
        {
            Log.Warning(StringTable.Get(35797) + name);
            return float.MaxValue;
        }

        if (!found.Factors.ContainsKey(kind))
        {
            Log.Warning(StringTable.Get(35712) + EnumFormatter.Instance.GetLabel(kind));
            return float.MaxValue;
        }

        if (!found.Factors[kind].ContainsKey(factor))
        {
            Log.Warning(StringTable.Get(34889) + EnumNames.Instance.GetLabel(factor));
            return float.MaxValue;
        }

        return found.Factors[kind][factor];
    }

    public string Describe()
    {
        // Builds the stored text form; free-text fields pass through SecurityElement.Escape, and
        // both keys appear only as ciphertext.
        StringBuilder stringBuilder = new StringBuilder();

        stringBuilder.AppendFormat(StringTable.Get(34867), new object[] { EnableSSL.ToString() });
        stringBuilder.AppendFormat(StringTable.Get(34816), new object[] { encryptedSecretKey });
        stringBuilder.AppendFormat(StringTable.Get(35045), new object[] { (int)AccountType });
        stringBuilder.AppendFormat(StringTable.Get(35060), new object[] { SecurityElement.Escape(ProfileName) });
        stringBuilder.AppendFormat(StringTable.Get(35015), new object[] { encryptedAccessKey });
        stringBuilder.AppendFormat(StringTable.Get(34984), new object[] { SecurityElement.Escape(DisplayName) });
        stringBuilder.Append(StringTable.Get(35007));
        // The token is written only when present and when the account is not an AccountBase.
        if (!(this is AccountBase) && !string.IsNullOrEmpty(Token))
        {
            stringBuilder.AppendFormat(StringTable.Get(34993), new object[] { Token });
        }
        stringBuilder.AppendFormat(StringTable.Get(34946), new object[] { SecurityElement.Escape(Note) });
        // Writing keyVersion lets the reader decrypt with the same version the ciphertext was made
        // with.
        stringBuilder.AppendFormat(StringTable.Get(35169), new object[] { keyVersion.ToString() });
        if (!string.IsNullOrEmpty(Alias))
        {
            stringBuilder.AppendFormat(StringTable.Get(35146), new object[] { SecurityElement.Escape(Alias) });
        }
        // The wrapper is emitted only when settings exist, with each PathInfo serialising itself
        // through ToXml.
        if (CustomSettings.Count() > 0)
        {
            stringBuilder.Append(StringTable.Get(35119));
            stringBuilder.Append(string.Join(null, CustomSettings.Select(n => n.ToXml())));
            stringBuilder.Append(StringTable.Get(35129));
        }
        // Only Compatible accounts write SigV2Endpoint, matching FromXml, which reads it only into
        // a CompatibleAccount.
        if (AccountType.Compatible == AccountType)
        {
            stringBuilder.AppendFormat(StringTable.Get(35082), new object[] { SecurityElement.Escape(SigV2Endpoint) });
        }
        if (!string.IsNullOrEmpty(Tag))
        {
            stringBuilder.AppendFormat(StringTable.Get(35309), new object[] {
                SecurityElement.Escape(Tag)
            });
        }
        stringBuilder.Append(StringTable.Get(35298));

        return stringBuilder.ToString();
    }

    public static StorageAccount FromXml(string xml)
    {
        // The type element is read first because it selects the subclass; when it is absent the
        // enum's zero value is passed to Create. A non-numeric value makes int.Parse throw.
        var root = XmlDocuments.LoadXmlDocument(xml).DocumentElement;

        StorageAccount account = Create(root[StringTable.Get(35319)] != null ? (AccountType)int.Parse(root[StringTable.Get(35319)].InnerText) : default(AccountType));

        // Ciphertext is written to the private fields directly, bypassing the AccessKey and
        // SecretKey setters, which would re-encrypt; plaintext stays unset until
        // TryDecryptAccessKeys. These four elements are required, and a missing one throws when
        // InnerText is read.
        account.encryptedAccessKey = root[StringTable.Get(35314)].InnerText;
        account.encryptedSecretKey = root[StringTable.Get(35268)].InnerText;
        account.Token = null == root[StringTable.Get(35294)] ? null : root[StringTable.Get(35294)].InnerText;

        account.DisplayName = root[StringTable.Get(35284)].InnerText;
        account.ProfileName = root[StringTable.Get(35281)].InnerText;

        if (root[StringTable.Get(35244)] != null)
        {
            // Absent SSL element keeps the field default of true; a present but malformed value
            // makes bool.Parse throw.
            account.EnableSSL = bool.Parse(root[StringTable.Get(35244)].InnerText);
        }

        account.Note = null == root[StringTable.Get(35240)] ? null : root[StringTable.Get(35240)].InnerText;
        // A missing or empty version element means version 1 ciphertext.
        if (string.IsNullOrEmpty(null == root[StringTable.Get(35261)] ? null : root[StringTable.Get(35261)].InnerText))
        {
            account.keyVersion = 1;
        }
        else
        {
            account.keyVersion = int.Parse(root[StringTable.Get(35261)].InnerText);
        }
        // Goes through the Alias setter, so the loaded value is trimmed.
        account.Alias = null == root[StringTable.Get(35255)] ? null : root[StringTable.Get(35255)].InnerText;

        if (root[StringTable.Get(35209)] != null)
        {
            // Each child node becomes one PathInfo, replacing the empty default array.
            account.CustomSettings = root[StringTable.Get(35209)].ChildNodes.Cast<XmlNode>().Select(n => PathInfo.FromXml(n)).ToArray();
        }

        var compatible = account as CompatibleAccount;

        if (compatible != null)
        {
            compatible.SigV2Endpoint = null == root[StringTable.Get(35225)] ? null : root[StringTable.Get(35225)].InnerText;
        }

        account.Tag = null == root[StringTable.Get(35216)] ? null : root[StringTable.Get(35216)].InnerText;

        return account;
    }

    public string ToDisplayString(bool includeSecrets)
    {
        // Header built from the type label, a 40-dash rule, the profile name and the display name.
        string text = string.Concat(new string[]
        {
            StringTable.Get(36460),
            AccountTypeLabels.Instance.GetLabel(AccountType),
            StringTable.Get(36460),
            new string('-', 40),
            StringTable.Get(36457),
            ProfileName,
            StringTable.Get(36448),
            DisplayName,
            StringTable.Get(36460)
        });
        // Without includeSecrets the alias is masked one asterisk per character, so "prod" shows
        // as "****" and only its length leaks.
        if (this.Alias != null)
        {
            text += StringTable.Get(36473) + (includeSecrets ? this.Alias : new string('*', this.Alias.Length)) + StringTable.Get(36460);
        }

        // When there are no custom settings that part is null, which string.Concat treats as
        // empty, so no settings line appears.
        return string.Concat(new string[]
        {
            text,
            TypeSpecificDetailsToHumanReadableString(includeSecrets),
            StringTable.Get(36460),
            this.CustomSettings.Any() ? (StringTable.Get(36429) + string.Join<PathInfo>(StringTable.Get(36447), CustomSettings) + StringTable.Get(36460)) : null,
            string.Format(StringTable.Get(36440), new object[]
            {
                EnableSSL.ToString()
            })
        });
    }

    /// <summary>
    /// Each subclass supplies its own lines, and must respect the flag for hiding secret values.
    /// </summary>
    public abstract string TypeSpecificDetailsToHumanReadableString(bool _include_secret_keys);
}
