using System.Collections.Generic;

/// <summary>
/// Labels of an enum's values; a value without a label gets the label of the fallback value, or
/// the fallback's name when that has none either.
/// </summary>
public class CatalogBase<T>
{
    private readonly Dictionary<T, string> labels;
    private readonly T fallback;

    public CatalogBase(Dictionary<T, string> labels, T fallback)
    {
        this.labels = labels;
        this.fallback = fallback;
    }

    public string GetLabel(T value)
    {
        string label;
        if (labels.TryGetValue(value, out label) || labels.TryGetValue(fallback, out label))
        {
            return label;
        }
        return fallback.ToString();
    }
}
