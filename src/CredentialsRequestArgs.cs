using System;

/// <summary>
/// Answer to a request for the master password: Password is the password to try, Cancel set means give up.
/// </summary>
public class CredentialsRequestArgs : EventArgs
{
    public bool Cancel;
    public string Password;
}
