using System.Collections.Generic;

public static class ProfileFormatter
{
    public static readonly CatalogBase<ActionKind> Instance = new CatalogBase<ActionKind>(new Dictionary<ActionKind, string>
    {
        { ActionKind.Standard1, "Upload" },
        { ActionKind.Standard2, "Download" },
        { ActionKind.Custom, "Custom" }
    }, ActionKind.Custom);
}
