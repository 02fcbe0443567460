/// <summary>
/// Lists the S3 addressing styles, with -1 marking an unknown style.
/// </summary>
public enum AddressingStyle
{
    VirtualHosted = 0,
    Path = 1,
    Unknown = -1
}
