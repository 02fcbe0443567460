/// <summary>
/// The client registration returned by SSO OIDC RegisterClient.
/// </summary>
public class SsoLoginResult
{
    public string ClientId;
    public string ClientSecret;
}
