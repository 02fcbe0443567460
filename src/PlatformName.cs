using System;

/// <summary>
/// The name of the platform the program runs on, as a sync profile records it.
/// </summary>
public class PlatformName
{
    public string GetName()
    {
        return Environment.OSVersion.Platform.ToString();
    }
}
