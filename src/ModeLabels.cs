/*
 * Maps the two addressing styles to StringTable labels and shares one lazily created instance, the
 * same way the account type labels do. Unknown has no label entry.
 */
using System;
using System.Collections.Generic;

public class ModeLabels : CatalogBase<AddressingStyle>
{
    private ModeLabels() : base(new Dictionary<AddressingStyle, string>
    {
        {AddressingStyle.VirtualHosted, StringTable.Get(36217)},
        {AddressingStyle.Path, StringTable.Get(36210)}
    }, AddressingStyle.Unknown)
    {
    }

    private static readonly Lazy<ModeLabels> instance = new Lazy<ModeLabels>(() => new ModeLabels());

    public static ModeLabels Instance => ModeLabels.instance.Value;
}
