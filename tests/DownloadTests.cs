/*
 * Runs the download command against a fresh bucket holding three objects: two under the d/ prefix,
 * one of them nested in sub/, and one at the top level. Each test checks the exit code and which
 * files land in its own local folder. A new bucket name and folder are made for every test
 * instance. The folder is deleted in Dispose.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

[Collection(Moto.Serial)]
public class DownloadTests : IDisposable
{
    private static readonly byte[] A = Encoding.UTF8.GetBytes("alpha");
    private static readonly byte[] B = { 0, 1, 2, 255 };
    /// <summary>
    /// Twelve hex characters of a new Guid give each test instance its own bucket, so objects from
    /// one test never appear in another's listing.
    /// </summary>
    private readonly string bucket = "download-" + Guid.NewGuid().ToString("N").Substring(0, 12);
    private readonly string folder = Moto.NewFolder();

    public DownloadTests()
    {
        Moto.UseMotoAccount();
        Moto.MakeBucket(bucket);
        Moto.PutObject(bucket, "d/a.txt", A);
        Moto.PutObject(bucket, "d/sub/b.bin", B);
        Moto.PutObject(bucket, "top.txt", A);
    }

    public void Dispose()
    {
        Directory.Delete(folder, true);
    }

    private int Download(string from)
    {
        return FileTool.Run(new[] { "download", Moto.Account, from, folder });
    }

    private string[] LocalFiles()
    {
        // Each path is made relative by dropping the folder and its separator, then sorted so the
        // comparison does not depend on enumeration order; for example, folder/sub/b.bin becomes
        // sub/b.bin.
        return Directory.GetFiles(folder, "*", SearchOption.AllDirectories).Select(f => f.Substring(folder.Length + 1)).OrderBy(f => f).ToArray();
    }

    [Fact]
    public void DownloadsOneObjectIntoTheFolder()
    {
        Assert.Equal(0, Download(bucket + "/d/a.txt"));

        Assert.Equal(new[] { "a.txt" }, LocalFiles());
        Assert.Equal(A, File.ReadAllBytes(Path.Combine(folder, "a.txt")));
    }

    [Fact]
    public void AFolderPathBringsItsSubfolders()
    {
        Assert.Equal(0, Download(bucket + "/d/"));

        // Only the part of the key after the requested prefix is kept locally, so d/sub/b.bin
        // arrives as sub/b.bin.
        Assert.Equal(new[] { "a.txt", Path.Combine("sub", "b.bin") }, LocalFiles());
        Assert.Equal(B, File.ReadAllBytes(Path.Combine(folder, "sub", "b.bin")));
    }

    [Fact]
    public void ABucketAloneBringsItsTopLevelObjectsOnly()
    {
        Assert.Equal(0, Download(bucket));

        Assert.Equal(new[] { "top.txt" }, LocalFiles());
    }

    [Fact]
    public void NothingToDownloadEndsWith31()
    {
        Assert.Equal(31, Download(bucket + "/d/missing.txt"));
        Assert.Equal(31, Download(bucket + "/none/"));
        Assert.Equal(31, Download("no-such-bucket-" + bucket + "/d/"));
        // None of the three failed calls above may leave a file behind.
        Assert.Empty(LocalFiles());
    }

    [Fact]
    public void TooFewArgumentsOrAnUnknownAccountEndWith31()
    {
        Assert.Equal(31, FileTool.Run(new[] { "download", Moto.Account, bucket + "/d/" }));
        Assert.Equal(31, FileTool.Run(new[] { "download", "no-such-account", bucket + "/d/", folder }));
        Assert.Empty(LocalFiles());
    }
}
