/*
 * Tests the sync command in both directions between a local folder and the s/ prefix of a fresh
 * bucket, and also the comparison logic beneath it. The end-to-end tests call Program.Run in the
 * same process, with flags built by joining string-table entries. The theories call Config.Differs
 * and CopyEvent directly on FileNode trees built by hand. The helpers map local names under the
 * test folder and remote keys under s/, so each fixture is written as plain text. One test starts
 * the program as a separate process to supply its standard input.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

[Collection(Moto.Serial)]
public class SyncTests : IDisposable
{
    /// <summary>
    /// These strings are used only by joining them, so flags combine by appending, as in Force +
    /// Overwrite.
    /// </summary>
    private static readonly string S3 = StringTable.Get(46779);
    private static readonly string Force = StringTable.Get(27280);
    private static readonly string Overwrite = StringTable.Get(27284);
    private static readonly string Preview = StringTable.Get(27286);
    private readonly string bucket = "sync-" + Guid.NewGuid().ToString("N").Substring(0, 12);
    private readonly string folder = Moto.NewFolder();

    public SyncTests()
    {
        Moto.UseMotoAccount();
        Moto.MakeBucket(bucket);
    }

    public void Dispose()
    {
        Directory.Delete(folder, true);
    }

    private string Remote
    {
        // Remote joins the S3 prefix to bucket/s, matching the s/ key prefix that ReadRemote and
        // PutRemote add.
        get { return S3 + bucket + "/s"; }
    }

    private static int Sync(string from, string to, string flags)
    {
        return Program.Run(new[] { "sync", Moto.Account, from, to, flags });
    }

    private void WriteLocal(string name, string text)
    {
        string path = Path.Combine(folder, name);
        // Creating the parent directory first lets nested names such as sub/b.txt be written in
        // one call.
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, text);
    }

    private string ReadLocal(string name)
    {
        string path = Path.Combine(folder, name);
        // A missing file gives null, so tests can check a deletion with Assert.Null.
        return File.Exists(path) ? File.ReadAllText(path) : null;
    }

    private string ReadRemote(string key)
    {
        byte[] content = Moto.GetObject(bucket, "s/" + key);
        // GetObject's null for an absent key is passed through, so ReadRemote returns null when
        // nothing is stored.
        return content == null ? null : Encoding.UTF8.GetString(content);
    }

    private void PutRemote(string key, string text)
    {
        Moto.PutObject(bucket, "s/" + key, Encoding.UTF8.GetBytes(text));
    }

    [Fact]
    public void UploadsALocalTree()
    {
        WriteLocal("a.txt", "alpha");
        WriteLocal("sub/b.txt", "beta");

        Assert.Equal(0, Sync(folder, Remote, Force));

        Assert.Equal("alpha", ReadRemote("a.txt"));
        Assert.Equal("beta", ReadRemote("sub/b.txt"));
    }

    [Fact]
    public void DownloadsAnS3Tree()
    {
        PutRemote("a.txt", "alpha");
        PutRemote("sub/b.txt", "beta");

        Assert.Equal(0, Sync(Remote, folder, Force));

        Assert.Equal("alpha", ReadLocal("a.txt"));
        Assert.Equal("beta", ReadLocal("sub/b.txt"));
    }

    [Fact]
    public void AnUploadBringsChangedNewAndDeletedFilesToS3()
    {
        PutRemote("changed.txt", "old");
        PutRemote("deleted.txt", "gone");
        PutRemote("gone/x.txt", "gone");
        WriteLocal("changed.txt", "new text");
        WriteLocal("new.txt", "new");

        // With Force plus Overwrite the upload replaces changed.txt and adds new.txt. It also
        // removes objects that have no local counterpart, including everything under gone/.
        Assert.Equal(0, Sync(folder, Remote, Force + Overwrite));

        Assert.Equal("new text", ReadRemote("changed.txt"));
        Assert.Equal("new", ReadRemote("new.txt"));
        Assert.Null(ReadRemote("deleted.txt"));
        Assert.Null(ReadRemote("gone/x.txt"));
    }

    [Fact]
    public void ADownloadBringsChangedNewAndDeletedFilesToTheFolder()
    {
        WriteLocal("changed.txt", "old");
        WriteLocal("deleted.txt", "gone");
        WriteLocal("gone/x.txt", "gone");
        PutRemote("changed.txt", "new text");
        PutRemote("new.txt", "new");

        Assert.Equal(0, Sync(Remote, folder, Force + Overwrite));

        Assert.Equal("new text", ReadLocal("changed.txt"));
        Assert.Equal("new", ReadLocal("new.txt"));
        Assert.Null(ReadLocal("deleted.txt"));
        // Checking the directory, not just the file, shows that the emptied gone folder is removed
        // too.
        Assert.False(Directory.Exists(Path.Combine(folder, "gone")));
    }

    /// <summary>
    /// Each row gives the source size and how many hours its time is ahead of a target of size 1.
    /// By these rows, Primary reacts to size only and Secondary only to a newer source, while Both
    /// and Fourth react to either. For example, Both with size 1 and one hour newer differs, but
    /// size 1 and one hour older does not.
    /// </summary>
    [Theory]
    [InlineData(CopyMode.Primary, 2, 0, true)]
    [InlineData(CopyMode.Primary, 1, 1, false)]
    [InlineData(CopyMode.Secondary, 1, 1, true)]
    [InlineData(CopyMode.Secondary, 2, -1, false)]
    [InlineData(CopyMode.Both, 2, -1, true)]
    [InlineData(CopyMode.Both, 1, 1, true)]
    [InlineData(CopyMode.Both, 1, -1, false)]
    [InlineData(CopyMode.Fourth, 2, 0, true)]
    [InlineData(CopyMode.Fourth, 1, 1, true)]
    [InlineData(CopyMode.Fourth, 1, -1, false)]
    public void DiffersBySizeOrNewerSourceAsTheModeSays(CopyMode mode, long sourceSize, int sourceHoursNewer, bool differs)
    {
        DateTime time = new DateTime(2020, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        var source = new FileNode("s/f", "/") { Size = sourceSize, Modified = time.AddHours(sourceHoursNewer) };
        var target = new FileNode("t/f", "/") { Size = 1, Modified = time };

        Assert.Equal(differs, new Config { Mode = mode }.Differs(source, target));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void CompareMarksNewChangedSkippedAndObsoleteItems(bool overwrite)
    {
        var source = new ScopedNotification("/src");
        var target = new DirectoryNode("bucket/dst");
        foreach (FileNode tree in new FileNode[] { source, target })
        {
            tree.Child("same.txt", false).Size = 1;
            // Both trees get same.txt of size 1 and changed.txt, whose size is 2 on the source and
            // 1 on the target. So under Mode Both only changed.txt compares as different.
            tree.Child("changed.txt", false).Size = tree == source ? 2 : 1;
        }
        // n.txt exists only in the source and o.txt only in the target, which gives the new and
        // obsolete cases.
        FileNode added = source.Child("new", true).Child("n.txt", false);
        FileNode obsolete = target.Child("old", true).Child("o.txt", false);

        new CopyEvent(source, target, new Config { Mode = CopyMode.Both, Overwrite = overwrite }).Do();

        FileNode same = source.Child("same.txt", false), changed = source.Child("changed.txt", false);
        Assert.True(same.IsSkipped && !same.IsChecked && !same.IsChanged);
        Assert.True(changed.IsChanged);
        // Overwrite decides what happens to the changed item: it is checked when set and skipped
        // otherwise. The unchanged item is skipped and unchecked in both runs.
        Assert.Equal(overwrite, changed.IsChecked);
        Assert.Equal(!overwrite, changed.IsSkipped);
        Assert.True(source.Child("new", true).IsNew && added.IsNew && added.IsChecked);
        // The obsolete mark holds for o.txt and for its parent old, and an item present on both
        // sides is not marked obsolete.
        Assert.True(target.Child("old", true).IsObsolete && obsolete.IsObsolete);
        Assert.False(target.Child("same.txt", false).IsObsolete);
    }

    [Theory]
    [InlineData(27288, true, false)]
    [InlineData(27290, false, true)]
    [InlineData(-1, true, true)]
    public void TheModeFlagsChooseWhatCountsAsChanged(int modeFlag, bool sizeCounts, bool newerCounts)
    {
        // A negative modeFlag is the row that appends both mode flags together.
        string flags = modeFlag < 0 ? StringTable.Get(27288) + StringTable.Get(27290) : StringTable.Get(modeFlag);
        PutRemote("size.txt", "old");
        PutRemote("time.txt", "old");
        WriteLocal("size.txt", "new text");
        WriteLocal("time.txt", "new");
        // size.txt differs in length but is dated a day back, while time.txt has the same length
        // ("old" and "new" are both three bytes) and is dated a day ahead. So each file tests only
        // one criterion.
        File.SetLastWriteTimeUtc(Path.Combine(folder, "size.txt"), DateTime.UtcNow.AddDays(-1));
        File.SetLastWriteTimeUtc(Path.Combine(folder, "time.txt"), DateTime.UtcNow.AddDays(1));

        Assert.Equal(0, Sync(folder, Remote, Force + Overwrite + flags));

        Assert.Equal(sizeCounts ? "new text" : "old", ReadRemote("size.txt"));
        Assert.Equal(newerCounts ? "new" : "old", ReadRemote("time.txt"));
    }

    [Fact]
    public void APreviewTransfersNothing()
    {
        WriteLocal("a.txt", "alpha");

        Assert.Equal(0, Sync(folder, Remote, Force + Preview));

        Assert.Null(ReadRemote("a.txt"));
    }

    [Fact]
    public void UnusableArgumentsEndWith31()
    {
        Assert.Equal(31, Program.Run(new[] { "sync", Moto.Account, folder }));
        Assert.Equal(31, Program.Run(new[] { "sync", "no-such-account", folder, Remote, Force }));
        // Each of these gives 31: too few arguments, an unknown account, a target without the S3
        // prefix, and the same remote prefix on both sides.
        Assert.Equal(31, Sync(folder, bucket + "/s", Force));
        Assert.Equal(31, Sync(Remote, Remote, Force));
    }

    [Fact]
    public void AMissingSideOrAFailedTransferEndsWith31()
    {
        // A bucket that does not exist and a local folder that does not exist both fail.
        Assert.Equal(31, Sync(folder, S3 + "no-such-bucket-" + bucket + "/s", Force));
        Assert.Equal(31, Sync(Path.Combine(folder, "missing"), Remote, Force));
        // The object x and the folder x cannot both be made in the local folder.
        PutRemote("x", "file");
        PutRemote("x/y.txt", "in folder");
        Assert.Equal(31, Sync(Remote, folder, Force));
    }

    [Fact]
    public void WithoutTheNoConfirmationFlagAnyKeyButYEndsWith0AndTransfersNothing()
    {
        WriteLocal("a.txt", "alpha");
        // The assembly is run under mono without Force, so it reads a reply from standard input;
        // writing n and closing the stream answers it.
        var start = new ProcessStartInfo("mono", "\"" + typeof(Program).Assembly.Location + "\" sync " + Moto.Account + " \"" + folder + "\" " + Remote)
        {
            UseShellExecute = false,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        using (Process child = Process.Start(start))
        {
            child.StandardInput.Write("n");
            child.StandardInput.Close();
            // Reading all output before WaitForExit keeps the child from blocking on a full output
            // pipe, and the 60000 ms limit fails the test instead of hanging.
            child.StandardOutput.ReadToEnd();
            Assert.True(child.WaitForExit(60000));
            Assert.Equal(0, child.ExitCode);
        }

        Assert.Null(ReadRemote("a.txt"));
    }
}
