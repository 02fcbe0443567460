using System;

/// <summary>
/// Sync options: Mode chooses what marks a file as changed (Primary its size, Secondary a newer
/// source, Both or none either one); Overwrite transfers changed files; Preview transfers nothing;
/// Force asks no question.
/// </summary>
public class Config
{
    public CopyMode Mode;
    public bool Overwrite;
    public bool Preview;
    public bool Force;

    public string ToConfigString()
    {
        return string.Join(",", new[] { Mode.ToString(), Overwrite.ToString(), Preview.ToString(), Force.ToString() });
    }

    public static Config Parse(string text)
    {
        string[] parts = text.Split(',');
        return new Config
        {
            Mode = (CopyMode)Enum.Parse(typeof(CopyMode), parts[0]),
            Overwrite = bool.Parse(parts[1]),
            Preview = bool.Parse(parts[2]),
            Force = bool.Parse(parts[3])
        };
    }

    public string Describe()
    {
        return "Mode: " + Mode + ", Overwrite: " + Overwrite + ", Preview: " + Preview + ", Force: " + Force;
    }

    /// <summary>
    /// True when the source file counts as changed against the target file.
    /// </summary>
    public bool Differs(FileNode source, FileNode target)
    {
        bool size = source.Size != target.Size;
        bool newer = source.Modified > target.Modified;
        return Mode == CopyMode.Primary ? size : Mode == CopyMode.Secondary ? newer : size || newer;
    }
}
