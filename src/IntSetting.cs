/// <summary>
/// Mutable integer setting box; callers read and write Value directly.
/// </summary>
public class IntSetting
{
    public int Value;

    public IntSetting(int value)
    {
        Value = value;
    }
}
