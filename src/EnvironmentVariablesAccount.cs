using System;
using System.Security.Cryptography;

using s3browser_win32;

public class EnvironmentVariablesAccount : AccountBase
{
    public override AccountType AccountType
    {
        get
        {
            return AccountType.EnvironmentVariables;
        }
    }

    /// <summary>
    /// True once the 3-second window set by UpdateAccessKeys has passed, so after that the keys are
    /// read from the environment again.
    /// </summary>
    protected override bool KeysAboutToExpire
    {
        get
        {
            return DateTime.Now > this.m_Expires;
        }
    }

    protected override void UpdateAccessKeys()
    {
        this.m_AccessId = Environment.GetEnvironmentVariable("AWS_ACCESS_KEY_ID");
        this.m_SecretKey = Environment.GetEnvironmentVariable("AWS_SECRET_ACCESS_KEY");
        this.m_SessionToken = Environment.GetEnvironmentVariable("AWS_SESSION_TOKEN");
        // Missing variables are only logged. The values are stored as read, even when they are
        // null or empty.
        if (string.IsNullOrEmpty(this.m_AccessId))
        {
            Log.NonInteractiveError("Environment variable AWS_ACCESS_KEY_ID is not correctly set.");
        }
        if (string.IsNullOrEmpty(this.m_SecretKey))
        {
            Log.NonInteractiveError("Environment variable AWS_SECRET_ACCESS_KEY is not correctly set.");
        }

        // Note, we don't take expiration keys from environment variables very seriously
        // because there is literally no way to learn about it's expiration time.
        // For now, consider that we acquire new access keys every time when current are about to expire.
        this.m_Expires = DateTime.Now.AddSeconds(3);
    }

#region not applicable

    protected override string SerializeAccountData()
    {
        return string.Empty;
    }

    protected override void DeserializeAccountData(string _raw_data)
    {
    }

    public EnvironmentVariablesAccount()
    {
    }

#endregion
}
