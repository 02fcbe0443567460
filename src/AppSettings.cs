/// <summary>
/// Holds the mutable retry delay setting, whose Value starts at 1.
/// </summary>
public class AppSettings
{
    public IntSetting RetryDelay = new IntSetting(1);
}
