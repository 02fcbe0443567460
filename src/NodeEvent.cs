/*
 * Job that mirrors a local directory into a FileNode tree. Do walks the folder recursively, adds a
 * child node for each subdirectory and file, and copies each file's size and UTC write time onto
 * its node.
 */
using System.IO;

/// <summary>
/// Fills a local folder's tree from the disk.
/// </summary>
public class NodeEvent : Job
{
    private readonly FileNode node;

    public NodeEvent(FileNode node)
    {
        this.node = node;
    }

    protected override string InitStatus()
    {
        return "Read " + node.Name;
    }

    public override void Do()
    {
        BeginWork();
        Load(node);
        SetStatus("Read " + node.Name);
    }

    private static void Load(FileNode folder)
    {
        // Subfolders are loaded before the files of the same folder, depth first; a missing or
        // unreadable folder throws out of Do.
        foreach (string directory in Directory.GetDirectories(folder.Name))
        {
            Load(folder.Child(Path.GetFileName(directory), true));
        }
        foreach (string path in Directory.GetFiles(folder.Name))
        {
            FileNode file = folder.Child(Path.GetFileName(path), false);
            var info = new FileInfo(path);
            file.Size = info.Length;
            file.Modified = info.LastWriteTimeUtc;
        }
    }
}
