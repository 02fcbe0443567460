public enum LimitKind
{
    Standard = 0,
    e = Standard,
    Archive = 1,
    f = Archive
}
