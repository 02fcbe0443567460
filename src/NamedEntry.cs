using System.IO;

/// <summary>
/// Deletes a local file, or a local folder with all it holds.
/// </summary>
public class NamedEntry : Job
{
    public NamedEntry(string path)
    {
        Name = path;
    }

    protected override string InitStatus()
    {
        return "Delete " + Name;
    }

    public override void Do()
    {
        BeginWork();
        if (Directory.Exists(Name))
        {
            Directory.Delete(Name, true);
        }
        else
        {
            File.Delete(Name);
        }
        SetStatus("Deleted " + Name);
    }
}
