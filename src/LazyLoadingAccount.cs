public abstract class LazyLoadingAccount : AccountBase
{
    public string ProfileName;
    private StorageAccount m_Account;
    private readonly object m_lock = new object();

    /// <summary>
    /// The lock makes concurrent callers share one resolved account. A null result is not cached,
    /// so resolution is retried on the next access.
    /// </summary>
    protected StorageAccount Account
    {
        get
        {
            lock (this.m_lock)
            {
                if (this.m_Account == null)
                {
                    this.m_Account = Signar.MakeAccount(this.ProfileName);
                    // Region is copied only at creation. Later changes to Region are not passed
                    // on.
                    if (this.m_Account != null)
                        this.m_Account.MasterPassword = this.MasterPassword;
                }

                return m_Account;
            }
        }
    }

    /// <summary>
    /// Falls back to the base endpoint when the profile cannot be resolved.
    /// </summary>
    public override string GetApiEndpoint(string _region_code)
    {
        if (Account != null)
            return Account.GetApiEndpoint(_region_code);
        else
            return base.GetApiEndpoint(_region_code);
    }

    /// <summary>
    /// Calls STS with the keys of the account that ProfileName names and keeps the temporary keys
    /// it returns; a missing source account or a failed call is logged and leaves the keys as
    /// they are.
    /// </summary>
    protected void RequestKeys(System.Collections.Generic.Dictionary<string, string> parameters)
    {
        if (Account == null)
        {
            Log.NonInteractiveError("The source account " + ProfileName + " is not found or its keys cannot be decrypted.");
            return;
        }
        var request = new StsRequest(Account, parameters);
        if (!WorkerPool.ProcessJob(request))
        {
            Log.NonInteractiveError("STS " + parameters["Action"] + " failed: " + request.ErrorMessage);
            return;
        }
        m_AccessId = request.Result.AccessKeyId;
        m_SecretKey = request.Result.SecretAccessKey;
        m_SessionToken = request.Result.Token;
        m_Expires = request.Result.Expires;
    }
}
