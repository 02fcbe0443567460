public class IntSetting
{
    public int i;

    public IntSetting(int value)
    {
        i = value;
    }
}
