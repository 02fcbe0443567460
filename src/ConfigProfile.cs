using System.Collections.Generic;
using System.IO;

/// <summary>
/// Reads an INI file in the form of the AWS config and credentials files: "[section]" lines
/// followed by "key = value" lines; lines starting with # or ; are comments. A missing file
/// gives no sections.
/// </summary>
public class ConfigProfile
{
    // Section names in file order, without brackets.
    public string[] SectionNames;

    private readonly Dictionary<string, Dictionary<string, string>> sections = new Dictionary<string, Dictionary<string, string>>();

    public ConfigProfile(string path)
    {
        List<string> names = new List<string>();
        if (File.Exists(path))
        {
            Dictionary<string, string> current = null;
            foreach (string rawLine in File.ReadAllLines(path))
            {
                string line = rawLine.Trim();
                if (line.Length == 0 || line.StartsWith("#") || line.StartsWith(";"))
                {
                    continue;
                }

                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    string name = line.Substring(1, line.Length - 2).Trim();
                    // A repeated section adds to the first one.
                    if (!this.sections.TryGetValue(name, out current))
                    {
                        current = new Dictionary<string, string>();
                        this.sections.Add(name, current);
                        names.Add(name);
                    }
                    continue;
                }

                // Lines before the first section, or without '=', are ignored.
                int equals = line.IndexOf('=');
                if (current != null && equals > 0)
                {
                    current[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
                }
            }
        }
        this.SectionNames = names.ToArray();
    }

    /// <summary>
    /// The value of key in section, or null when either is missing.
    /// </summary>
    public string GetValue(string section, string key)
    {
        Dictionary<string, string> values;
        string value;
        if (section != null && key != null && this.sections.TryGetValue(section, out values) && values.TryGetValue(key, out value))
        {
            return value;
        }
        return null;
    }
}
