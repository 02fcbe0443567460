using System;

/// <summary>
/// Temporary keys of an EC2 instance role, as the instance metadata service returns them.
/// </summary>
public class SessionCredentials
{
    public string AccessKeyId;
    public string SecretAccessKey;
    public string Token;
    public DateTime Expires;
}
