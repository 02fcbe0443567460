/// <summary>
/// The access token returned by SSO OIDC CreateToken once the device login is complete.
/// </summary>
public class SsoToken
{
    public string AccessToken;
}
