using System;
using System.Collections.Generic;

public class StatusLabels : CatalogBase<Outcome>
{
    public static StatusLabels Instance
    {
        get
        {
            return instance.Value;
        }
    }

    /// <summary>
    /// Outcome.Success maps to "AWS" and Outcome.Partial to "Azure"; any other value falls back to
    /// the Outcome.Unknown entry.
    /// </summary>
    StatusLabels() : base(new Dictionary<Outcome, string>() { { Outcome.Success, "AWS" }, { Outcome.Partial, "Azure" } }, Outcome.Unknown) { }

    /// <summary>
    /// Lazy builds the single instance on first access, thread-safely by default.
    /// </summary>
    static readonly Lazy<StatusLabels> instance = new Lazy<StatusLabels>(() => new StatusLabels());
}
