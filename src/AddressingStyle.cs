public enum AddressingStyle
{
    VirtualHosted = 0,
    b = VirtualHosted,
    Path = 1,
    Unknown = -1
}
