/// <summary>
/// Storage classes whose factors GetLimit reads; undefined values give float.MaxValue.
/// </summary>
public enum LimitKind
{
    Standard = 0,
    Archive = 1
}
