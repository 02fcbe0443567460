using System.Linq;

/// <summary>
/// Compares the source tree with the target tree: items only in the source are new and checked,
/// files that differ by the options' mode are changed (checked with Overwrite, else skipped),
/// equal files are skipped, and items only in the target are obsolete.
/// </summary>
public class CopyEvent : Job
{
    private readonly FileNode source;
    private readonly FileNode target;
    private readonly Config options;

    public CopyEvent(FileNode source, FileNode target, Config options)
    {
        this.source = source;
        this.target = target;
        this.options = options;
    }

    protected override string InitStatus()
    {
        return "Compare " + source.Name + " with " + target.Name;
    }

    public override void Do()
    {
        BeginWork();
        Compare(source, target);
        SetStatus("Compared " + source.Name + " with " + target.Name);
    }

    private void Compare(FileNode from, FileNode to)
    {
        foreach (FileNode item in from.Objects)
        {
            FileNode match = to == null ? null : to.Objects.FirstOrDefault(other => other.RootName == item.RootName && other.IsDirectory == item.IsDirectory);
            if (match == null)
            {
                item.IsNew = true;
                item.IsChecked = true;
                Compare(item, null);
            }
            else if (item.IsDirectory)
            {
                Compare(item, match);
            }
            else if (options.Differs(item, match))
            {
                item.IsChanged = true;
                item.IsChecked = options.Overwrite;
                item.IsSkipped = !options.Overwrite;
            }
            else
            {
                item.IsSkipped = true;
            }
        }
        if (to != null)
        {
            foreach (FileNode item in to.Objects.Where(other => !from.Objects.Any(mine => mine.RootName == other.RootName && mine.IsDirectory == other.IsDirectory)))
            {
                MarkObsolete(item);
            }
        }
    }

    private static void MarkObsolete(FileNode item)
    {
        item.IsObsolete = true;
        foreach (FileNode child in item.Objects)
        {
            MarkObsolete(child);
        }
    }
}
