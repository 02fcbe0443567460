/// <summary>
/// What a sync compares: Primary the sizes, Secondary the modification times, Both either one.
/// </summary>
public enum CopyMode
{
    Fourth = 0,
    First = 1,
    Primary = First,
    Second = 2,
    Secondary = Second,
    Third = 3,
    Both = Third
}
