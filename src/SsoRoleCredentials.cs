using System;

/// <summary>
/// Temporary keys of an account role, returned by the SSO portal's GetRoleCredentials.
/// </summary>
public class SsoRoleCredentials
{
    public string AccessKeyId;
    public string SecretAccessKey;
    public string SessionToken;
    public DateTime Expiration;
}
