/*
 * Tests the upload command, called in the same process through FileTransfer.RunTransfer with a
 * local path holding a file mask and a bucket/prefix target. Each test writes files into its own
 * folder and checks the resulting objects with Moto.GetObject, where null means no object.
 */
using System;
using System.IO;
using System.Text;
using Xunit;

[Collection(Moto.Serial)]
public class UploadTests : IDisposable
{
    private readonly string bucket = "upload-" + Guid.NewGuid().ToString("N").Substring(0, 12);
    private readonly string folder = Moto.NewFolder();

    public UploadTests()
    {
        Moto.UseMotoAccount();
        Moto.MakeBucket(bucket);
    }

    public void Dispose()
    {
        Directory.Delete(folder, true);
    }

    private static int Upload(string from, string to)
    {
        return FileTransfer.RunTransfer(new[] { "upload", Moto.Account, from, to });
    }

    private string Write(string name, string text)
    {
        string path = Path.Combine(folder, name);
        File.WriteAllText(path, text);
        return path;
    }

    [Fact]
    public void UploadsTheFilesTheMaskSelectsUnderTheKeyPrefix()
    {
        Write("a.txt", "alpha");
        Write("empty.txt", "");
        Write("c.log", "log");

        // The mask *.txt selects a.txt and the zero-length empty.txt but not c.log. Each file name
        // is appended to the in/ prefix.
        Assert.Equal(0, Upload(Path.Combine(folder, "*.txt"), bucket + "/in/"));

        Assert.Equal(Encoding.UTF8.GetBytes("alpha"), Moto.GetObject(bucket, "in/a.txt"));
        Assert.Equal(new byte[0], Moto.GetObject(bucket, "in/empty.txt"));
        Assert.Null(Moto.GetObject(bucket, "in/c.log"));
    }

    [Fact]
    public void TooFewArgumentsOrAnUnknownAccountEndWith31()
    {
        Assert.Equal(31, FileTransfer.RunTransfer(new[] { "upload", Moto.Account, folder }));
        Assert.Equal(31, FileTransfer.RunTransfer(new[] { "upload", "no-such-account", folder + "/*", bucket + "/" }));
    }

    [Fact]
    public void AMaskThatMatchesNothingEndsWith0()
    {
        Write("a.txt", "alpha");

        // A mask that matches nothing is not an error: the exit code is 0 and nothing is uploaded.
        Assert.Equal(0, Upload(Path.Combine(folder, "*.none"), bucket + "/"));

        Assert.Null(Moto.GetObject(bucket, "a.txt"));
    }

    [Fact]
    public void AMissingBucketEndsWith31AndListsTheFailures()
    {
        Write("a.txt", "alpha");
        var output = new StringWriter();
        TextWriter console = Console.Out;
        // Console output goes into a StringWriter so the printed failures can be searched. The
        // finally block puts the previous writer back even if Upload throws.
        Console.SetOut(output);
        int code;
        try
        {
            code = Upload(Path.Combine(folder, "*"), "no-such-bucket-" + bucket + "/");
        }
        finally
        {
            Console.SetOut(console);
        }

        Assert.Equal(31, code);
        Assert.Contains(StringTable.Get(0x5177), output.ToString());
    }
}
