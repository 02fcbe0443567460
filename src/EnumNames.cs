/*
 * Shared display labels for each Factor value, with Base as the catalog's fallback key for
 * unlisted values.
 */
using System.Collections.Generic;

public static class EnumNames
{
    public static readonly CatalogBase<Factor> Instance = new CatalogBase<Factor>(new Dictionary<Factor, string>
    {
        { Factor.Base, "Base" },
        { Factor.Request, "Request" },
        { Factor.Retrieval, "Retrieval" }
    }, Factor.Base);
}
