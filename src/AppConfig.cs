/// <summary>
/// Application settings; Settings.RetryDelay.Value is the pause in seconds between two attempts of a failed job.
/// </summary>
public static class AppConfig
{
    public static readonly AppSettings Settings = new AppSettings();
}
