public static class ContentCodec
{
    public static readonly PlatformName b = new PlatformName();
}
