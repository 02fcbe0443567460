/// <summary>
/// The device login started by SSO OIDC StartDeviceAuthorization: the page where the user signs
/// in, the code to poll with, the poll interval and the code's lifetime, both in seconds.
/// </summary>
public class SsoDeviceAuthorization
{
    public string VerificationUri;
    public string DeviceCode;
    public int Interval;
    public int ExpiresIn;
}
