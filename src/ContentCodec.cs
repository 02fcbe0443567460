/// <summary>
/// Exposes one shared PlatformName instance, created when the class is first used.
/// </summary>
public static class ContentCodec
{
    public static readonly PlatformName Platform = new PlatformName();
}
