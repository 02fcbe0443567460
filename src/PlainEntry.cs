/*
 * Job that creates the folder at its Name path along with any missing parent folders; an existing
 * folder is not an error.
 */
using System.IO;

/// <summary>
/// Creates a local folder.
/// </summary>
public class PlainEntry : Job
{
    public PlainEntry(string path)
    {
        Name = path;
    }

    protected override string InitStatus()
    {
        return "Create folder " + Name;
    }

    public override void Do()
    {
        BeginWork();
        Directory.CreateDirectory(Name);
        SetStatus("Created folder " + Name);
    }
}
