/// <summary>
/// Application settings; br.ag.i is the pause in seconds between two attempts of a failed job.
/// </summary>
public static class AppConfig
{
    public static readonly AppSettings br = new AppSettings();
}
