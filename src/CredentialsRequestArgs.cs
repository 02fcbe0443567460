using System;

/// <summary>
/// Answer to a request for the master password: b is the password to try, a set means give up.
/// </summary>
public class CredentialsRequestArgs : EventArgs
{
    public bool a;
    public string b;
}
