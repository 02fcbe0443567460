public class AppSettings
{
    public IntSetting ag = new IntSetting(1);
}
