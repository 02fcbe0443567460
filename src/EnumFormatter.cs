/*
 * Shared display labels for the two LimitKind values, with Standard as the catalog's fallback key.
 */
using System.Collections.Generic;

public static class EnumFormatter
{
    public static readonly CatalogBase<LimitKind> Instance = new CatalogBase<LimitKind>(new Dictionary<LimitKind, string>
    {
        { LimitKind.Standard, "Standard" },
        { LimitKind.Archive, "Archive" }
    }, LimitKind.Standard);
}
