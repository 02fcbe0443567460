/*
 * Runs the account kinds end to end against the Moto test server. Each test writes accounts to the
 * stored list, then an upload through FileTransfer or a direct key read shows which keys that kind
 * ended up with. The tests cover the master password prompt, key re-encryption, config-file
 * profiles, STS-derived accounts, instance metadata, SSO device login against stub servers,
 * environment variables and per-partition S3 hosts. The class belongs to the Moto.Serial
 * collection, so it never runs in parallel with other members, because it swaps console input,
 * environment variables and static event handlers. Each instance gets a fresh folder, which
 * Dispose deletes.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using s3browser_win32;
using Xunit;

[Collection(Moto.Serial)]
public class AccountTests : IDisposable
{
    private readonly string folder = Moto.NewFolder();

    public AccountTests()
    {
        // A zero retry delay keeps retried requests from slowing the tests; xUnit builds a new
        // instance per test, so this runs before each one.
        AppConfig.Settings.RetryDelay.Value = 0;
    }

    public void Dispose()
    {
        // The recursive delete removes every file the test wrote into its folder.
        Directory.Delete(folder, true);
    }

    private static XElement Field(int id, object value)
    {
        // Element names come from StringTable ids, so they match the names the account loader
        // reads.
        return new XElement(StringTable.Get(id), value);
    }

    /// <summary>A stored account of this kind; keys (when given) encrypted with the password under the key version.</summary>
    private static XElement AccountXml(AccountType kind, string name, XElement data = null, string key = "", string password = null, int version = 4)
    {
        // A null password falls back to the StringTable password that the re-encryption test also
        // decrypts with.
        string stored = Crypto.Encrypt(key, password ?? StringTable.Get(36399), version);
        // The same encrypted value fills two fields, the account name fills two more, and the
        // endpoint is always Moto's. Data, when given, is stored as unformatted XML in UTF-8
        // Base64, the same shape SerializeAccountData produces.
        return new XElement("account", Field(35319, (int)kind), Field(35284, name), Field(35281, name), Field(35314, stored),
            Field(35268, stored), Field(35261, version), Field(35244, false), Field(35225, Moto.Endpoint),
            data == null ? null : Field(35216, Convert.ToBase64String(Encoding.UTF8.GetBytes(data.ToString(SaveOptions.DisableFormatting)))));
    }

    private void AssertUploads(string account)
    {
        // A fresh bucket name with 12 hex characters keeps runs from seeing each other's objects.
        string bucket = "account-" + Guid.NewGuid().ToString("N").Substring(0, 12);
        Moto.MakeBucket(bucket);
        File.WriteAllText(Path.Combine(folder, "a.txt"), "alpha");

        // The wildcard picks up a.txt and the trailing slash puts it under its own name in the
        // bucket root; exit code 0 is success.
        Assert.Equal(0, FileTransfer.RunTransfer(new[] { "upload", account, Path.Combine(folder, "*.txt"), bucket + "/" }));

        Assert.Equal(Encoding.UTF8.GetBytes("alpha"), Moto.GetObject(bucket, "a.txt"));
    }

    private static void WithEnvironment(string[] names, string[] values, Action action)
    {
        // Old values are saved before any change, and unset ones save as null, so the finally
        // block restores or removes each variable even when the action fails.
        string[] saved = Array.ConvertAll(names, Environment.GetEnvironmentVariable);
        try
        {
            for (int i = 0; i < names.Length; i++) Environment.SetEnvironmentVariable(names[i], values[i]);
            action();
        }
        finally
        {
            for (int i = 0; i < names.Length; i++) Environment.SetEnvironmentVariable(names[i], saved[i]);
        }
    }

    [Fact]
    public void AWrongMasterPasswordIsRefusedAndAskedAgainThenTheRightOneOpensTheKeysForTheUpload()
    {
        Moto.WriteAccounts(AccountXml(AccountType.Compatible, "locked", key: "test", password: "right-pw"));
        // Three lines: a wrong password, the right one, and a marker that must stay unread to show
        // the prompting stopped once a password worked.
        var input = new StringReader("wrong-pw\nright-pw\nunread\n");
        int failures = 0;
        EventHandler failed = (sender, e) => failures++;
        TextReader console = Console.In;
        // Console input is swapped and the handler subscribed before the upload, and both are
        // undone in finally, so a failing assert cannot leak them into later tests.
        Console.SetIn(input);
        StorageAccount.DecryptionFailed += failed;
        try
        {
            AssertUploads("locked");
        }
        finally
        {
            StorageAccount.DecryptionFailed -= failed;
            Console.SetIn(console);
        }

        Assert.Equal(1, failures);
        // The marker still being there proves no third read took place.
        Assert.Equal("unread", input.ReadLine());
    }

    [Fact]
    public void ValidateAccountRefusesAnUnknownNameAndKeysLeftClosedAtTheEndOfInput()
    {
        Moto.WriteAccounts(AccountXml(AccountType.Compatible, "locked", key: "test", password: "right-pw"));
        int failures = 0;
        EventHandler failed = (sender, e) => failures++;
        TextReader console = Console.In;
        Console.SetIn(new StringReader("wrong-pw\n"));
        StorageAccount.DecryptionFailed += failed;
        try
        {
            // An unknown account name fails without any decryption attempt.
            Assert.False(Helpers.ValidateAccount("no-such-account"));
            Assert.Equal(0, failures);
            // Input holds just one wrong password; at the end of input the prompt gives up, so
            // validation fails after exactly one counted failure.
            Assert.False(Helpers.ValidateAccount("locked"));
        }
        finally
        {
            StorageAccount.DecryptionFailed -= failed;
            Console.SetIn(console);
        }

        Assert.Equal(1, failures);
    }

    [Fact]
    public void KeysOfVersion3AreReEncryptedUnderVersion4OnceTheyOpen()
    {
        string password = StringTable.Get(36399);
        // Version 3 keys, encrypted with the default password.
        Moto.WriteAccounts(AccountXml(AccountType.Compatible, "old", key: "test", version: 3));

        StorageAccount account = Signar.MakeAccount("old");

        Assert.Equal("test", account.AccessKey);
        // The re-encrypted values are private, so reflection reads the instance fields directly.
        Func<string, object> field = name => typeof(StorageAccount).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(account);
        Assert.Equal(4, field("keyVersion"));
        // Both keys decrypt under version 4 with the same password, so opening the account rewrote
        // both of them.
        Assert.Equal("test", Crypto.Decrypt((string)field("encryptedAccessKey"), password, 4));
        Assert.Equal("test", Crypto.Decrypt((string)field("encryptedSecretKey"), password, 4));
    }

    private XElement ConfigFileAccountXml(string name, string file, string profile)
    {
        // The data element holds the credentials file path and the profile name.
        return AccountXml(AccountType.ConfigFile, name, new XElement(StringTable.Get(34267), Field(34261, file), Field(34263, profile)));
    }

    private static string Ini(string section, string key, string secret = "test", string endpoint = null)
    {
        // Builds one INI section with access and secret key lines, plus an endpoint line only when
        // one is given; every line ends in a newline so sections concatenate.
        return "[" + section + "]\n" + StringTable.Get(33834) + " = " + key + "\n" + StringTable.Get(34043) + " = " + secret + "\n"
            + (endpoint == null ? "" : StringTable.Get(34175) + " = " + endpoint + "\n");
    }

    [Fact]
    public void ConfigFileAccountUploadsWithTheFilesKeysAndEndpointAndRereadsTheFileOnlyWhenItChanges()
    {
        string file = Path.Combine(folder, "credentials");
        // The section name is a StringTable prefix followed by dev, and a token line follows the
        // section's keys.
        File.WriteAllText(file, Ini(StringTable.Get(34163) + "dev", "test", endpoint: Moto.Endpoint) + StringTable.Get(33938) + " = file-token\n");
        // Backdating the write time by ten minutes lets the test later restore exactly the same
        // stamp.
        DateTime written = DateTime.Now.AddMinutes(-10);
        File.SetLastWriteTime(file, written);
        Moto.WriteAccounts(ConfigFileAccountXml("from-file", file, "dev"));

        AssertUploads("from-file");
        Assert.Equal("file-token", Accounts.Current.Token);

        File.WriteAllText(file, Ini(StringTable.Get(34163) + "dev", "new-key", endpoint: Moto.Endpoint));
        // The file is rewritten but its old stamp restored, so the account must not notice: the
        // old key stays.
        File.SetLastWriteTime(file, written);
        Assert.Equal("test", Accounts.Current.AccessKey);
        // Moving the stamp one minute later makes the next read load new-key, so changes are
        // detected by write time, not by content.
        File.SetLastWriteTime(file, written.AddMinutes(1));
        Assert.Equal("new-key", Accounts.Current.AccessKey);
    }

    [Fact]
    public void ConfigFileProfileIsThePrefixedSectionElseTheBareNameElseTheFirstSection()
    {
        string file = Path.Combine(folder, "config");
        // Sections in order: first, bare a, prefixed a, bare b; there is no section for c.
        File.WriteAllText(file, Ini("first", "first-key") + Ini("a", "bare-a") + Ini(StringTable.Get(34163) + "a", "prefixed-a") + Ini("b", "bare-b"));
        Moto.WriteAccounts(ConfigFileAccountXml("a", file, "a"), ConfigFileAccountXml("b", file, "b"), ConfigFileAccountXml("c", file, "c"));

        // a has both a bare and a prefixed section, and the prefixed one wins even though the bare
        // one comes first.
        Assert.Equal("prefixed-a", Signar.MakeAccount("a").AccessKey);
        // b has only its bare section.
        Assert.Equal("bare-b", Signar.MakeAccount("b").AccessKey);
        // c has no section, so the first section in the file is used.
        Assert.Equal("first-key", Signar.MakeAccount("c").AccessKey);
    }

    [Theory]
    [InlineData(AccountType.AssumeRole, "ASIA")]
    [InlineData(AccountType.GetSessionToken, "AKIA")]
    public void StsAccountsUploadSignedWithTheKeysMotosStsGivesForTheSourceAccount(AccountType kind, string keyPrefix)
    {
        var profile = new XElement("ProfileName", Moto.Account);
        // AssumeRole data carries a role ARN besides the profile; SessionToken data carries only
        // the profile.
        XElement data = kind == AccountType.AssumeRole
            ? new XElement("AssumeRole", profile, new XElement("RoleArn", "arn:aws:iam::123456789012:role/s3cli"))
            : new XElement("SessionToken", profile);
        // The source account with Moto's keys is stored under Moto.Account, the ProfileName both
        // STS kinds point at.
        Moto.WriteAccounts(Moto.CompatibleAccountXml(Moto.Account, Moto.Endpoint), AccountXml(kind, "sts", data));

        AssertUploads("sts");

        Assert.Equal(kind, Accounts.Current.AccountType);
        // The test expects ASIA-prefixed keys from assumed roles and AKIA-prefixed keys from
        // session tokens.
        Assert.StartsWith(keyPrefix, Accounts.Current.AccessKey);
        // A secret other than test shows the temporary keys were used, not the source account's
        // keys.
        Assert.NotEqual("test", Accounts.Current.SecretKey);
        Assert.False(string.IsNullOrEmpty(Accounts.Current.Token));
    }

    [Fact]
    public void Ec2RoleAccountTakesTheRoleKeysFromTheInstanceMetadata()
    {
        // Instance metadata lookups are pointed at Moto's server, which answers with the fixed
        // role keys asserted below.
        WithEnvironment(new[] { "AWS_EC2_METADATA_SERVICE_ENDPOINT" }, new[] { "http://" + Moto.Endpoint }, () =>
        {
            StorageAccount account = StorageAccount.Create(AccountType.Ec2Role);

            Assert.Equal("test-key", account.AccessKey);
            Assert.Equal("test-secret-key", account.SecretKey);
            Assert.Equal("test-session-token", account.Token);
        });
    }

    [Fact]
    public void SsoAccountTakesTheRoleKeysAfterTheDeviceLogin()
    {
        // Walks up from the test binary folder to the first ancestor holding the stub script;
        // TrimEnd drops the trailing slash so GetDirectoryName moves up one level each time.
        string stub = AppDomain.CurrentDomain.BaseDirectory;
        while (!File.Exists(Path.Combine(stub, "stubs", "sso_server.py"))) stub = Path.GetDirectoryName(stub.TrimEnd('/'));
        int port = FreePort();
        var start = new ProcessStartInfo("python3", "\"" + Path.Combine(stub, "stubs", "sso_server.py") + "\" " + port) { UseShellExecute = false, RedirectStandardError = true };
        using (Process server = Process.Start(start))
        {
            // The empty handler with BeginErrorReadLine keeps draining stderr, so a full pipe
            // cannot block the stub.
            server.ErrorDataReceived += (sender, e) => { };
            server.BeginErrorReadLine();
            try
            {
                // Waits up to 100 times 50 ms, about five seconds, for the port to accept
                // connections; the test goes on either way.
                for (int i = 0; i < 100 && !Listening(port); i++) Thread.Sleep(50);
                string url = "http://127.0.0.1:" + port;
                // Both the OIDC and SSO endpoints point at the stub, so device login and role
                // credentials both come from it.
                WithEnvironment(new[] { "AWS_ENDPOINT_URL_SSO_OIDC", "AWS_ENDPOINT_URL_SSO" }, new[] { url, url }, () =>
                {
                    StorageAccount account = StorageAccount.FromXml(SsoAccountXml().ToString());

                    // The expected keys embed the account id and role name from the stored account
                    // data.
                    Assert.Equal("ASIA-123456789012-Reader", account.AccessKey);
                    Assert.Equal("secret-123456789012-Reader", account.SecretKey);
                    Assert.Equal("session-123456789012-Reader", account.Token);
                });
            }
            finally
            {
                // Kill then WaitForExit, so the stub is gone before the test ends.
                server.Kill();
                server.WaitForExit();
            }
        }
    }

    [Fact]
    public void SsoAccountStopsPollingWhenTheDeviceCodeExpiresWithoutASignIn()
    {
        // HttpListener prefixes must end with a slash.
        string url = "http://127.0.0.1:" + FreePort() + "/";
        var server = new HttpListener();
        server.Prefixes.Add(url);
        server.Start();
        new Thread(() =>
        {
            // Registers and starts the device login, then answers every token poll as still pending.
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    // GetContext throws once Close runs in the finally block, which ends this
                    // thread.
                    context = server.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                string path = context.Request.Url.AbsolutePath;
                // Token polls get 400 with authorization_pending; the register and authorization
                // paths get 200.
                context.Response.StatusCode = path == "/token" ? 400 : 200;
                // The device code expires after 1 second with a 1-second poll interval, so the
                // account has to give up soon after.
                byte[] body = Encoding.UTF8.GetBytes(path == "/client/register" ? "{\"clientId\":\"c\",\"clientSecret\":\"s\"}"
                    : path == "/device_authorization" ? "{\"deviceCode\":\"d\",\"verificationUri\":\"v\",\"interval\":1,\"expiresIn\":1}"
                    : "{\"error\":\"authorization_pending\"}");
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }) { IsBackground = true }.Start();
        try
        {
            // Only the OIDC endpoint is redirected; this flow is expected to stop before anything
            // else is contacted.
            WithEnvironment(new[] { "AWS_ENDPOINT_URL_SSO_OIDC" }, new[] { url.TrimEnd('/') }, () =>
            {
                StorageAccount account = StorageAccount.FromXml(SsoAccountXml().ToString());
                // Starts non-empty so that a read that never ran would fail the empty check.
                string key = "unread";
                // Reading on a background thread lets Join time out instead of hanging the test if
                // polling never stops.
                var reader = new Thread(() => key = account.AccessKey) { IsBackground = true };
                reader.Start();

                // 30 seconds is far beyond the 1-second expiry; an empty key shows the login gave
                // up without keys.
                Assert.True(reader.Join(TimeSpan.FromSeconds(30)));
                Assert.True(string.IsNullOrEmpty(key));
            });
        }
        finally
        {
            server.Close();
        }
    }

    /// <summary>A stored SSO account for the role Reader in account 123456789012.</summary>
    private static XElement SsoAccountXml()
    {
        // The data fields hold the start URL, SSO region, account id and role name.
        return AccountXml(AccountType.SSO, "sso", new XElement(StringTable.Get(39411),
            Field(39371, "https://example.awsapps.com/start"), Field(39369, "eu-west-1"), Field(39373, "123456789012"), Field(39375, "Reader")));
    }

    private static int FreePort()
    {
        // Port 0 makes the OS pick a free port; it is released at once, so another process could
        // take it before the stub binds.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    private static bool Listening(int port)
    {
        try
        {
            // A refused connection throws SocketException, meaning nothing listens yet.
            using (new TcpClient("127.0.0.1", port)) return true;
        }
        catch (SocketException)
        {
            return false;
        }
    }

    [Fact]
    public void EnvironmentVariablesAccountKeepsTheKeysForItsWindowThenReadsTheVariablesAgain()
    {
        string[] names = { "AWS_ACCESS_KEY_ID", "AWS_SECRET_ACCESS_KEY", "AWS_SESSION_TOKEN" };
        WithEnvironment(names, new[] { "env-key", "env-secret", "env-token" }, () =>
        {
            // The keys come from the three standard AWS variables set above.
            StorageAccount account = StorageAccount.Create(AccountType.EnvironmentVariables);
            Assert.Equal("env-key", account.AccessKey);
            Assert.Equal("env-secret", account.SecretKey);
            Assert.Equal("env-token", account.Token);

            // A change right after the first read has no effect, so the values are cached.
            Environment.SetEnvironmentVariable("AWS_ACCESS_KEY_ID", "env-key-2");
            Assert.Equal("env-key", account.AccessKey);
            // After a 3.1-second sleep the new key is read, so the cache window must be shorter
            // than that for the test to pass.
            Thread.Sleep(3100);
            Assert.Equal("env-key-2", account.AccessKey);
        });
    }

    /// <summary>
    /// Rows of kind, region and expected host; GovCloud rows build the host from two StringTable
    /// pieces around the region.
    /// </summary>
    public static TheoryData<AccountType, string, string> AwsEndpoints => new TheoryData<AccountType, string, string>
    {
        { AccountType.Default, "eu-west-1", "s3.eu-west-1.amazonaws.com" },
        { AccountType.China, "cn-northwest-1", "s3.cn-northwest-1.amazonaws.com.cn" },
        { AccountType.GovCloud, "us-gov-east-1", StringTable.Get(34374) + "us-gov-east-1" + StringTable.Get(34370) },
        { AccountType.GovCloudFips, "us-gov-west-1", StringTable.Get(34503) + "us-gov-west-1" + StringTable.Get(34526) },
        { AccountType.EnvironmentVariables, "ap-south-1", "s3.ap-south-1.amazonaws.com" },
        { AccountType.Ec2Role, "us-west-2", "s3.us-west-2.amazonaws.com" },
        { AccountType.SSO, "sa-east-1", "s3.sa-east-1.amazonaws.com" },
    };

    [Theory]
    [MemberData(nameof(AwsEndpoints))]
    public void AwsHostedKindsComputeTheRegionsEndpoint(AccountType kind, string region, string endpoint)
    {
        // Create builds each kind without stored data, so the endpoint depends only on kind and
        // region.
        Assert.Equal(endpoint, StorageAccount.Create(kind).GetApiEndpoint(region));
    }
}
