/*
 * Shared display labels for the three ActionKind values, with Custom as the fallback for any value
 * not listed.
 */
using System.Collections.Generic;

public static class ProfileFormatter
{
    public static readonly CatalogBase<ActionKind> Instance = new CatalogBase<ActionKind>(new Dictionary<ActionKind, string>
    {
        { ActionKind.Upload, "Upload" },
        { ActionKind.Download, "Download" },
        { ActionKind.Custom, "Custom" }
    }, ActionKind.Custom);
}
