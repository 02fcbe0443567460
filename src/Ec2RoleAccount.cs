/*
 * Supplies credentials taken from the machine's EC2 IAM role. UpdateAccessKeys calls GetECRole,
 * which first resolves the role name through GetEC2Role and then fetches that role's temporary
 * keys, with each step run as a WorkerPool job. If either job fails, an Exception carrying the
 * job's ErrorMessage is thrown, so the caller sees the failure and the stored keys stay unchanged.
 */
using System;
using System.Security.Cryptography;

using s3browser_win32;

public class Ec2RoleAccount : AccountBase
{
    public override AccountType AccountType
    {
        get
        {
            return AccountType.Ec2Role;
        }
    }

    protected override void UpdateAccessKeys()
    {
        SessionCredentials eCRole = this.GetECRole();
        this.m_AccessId = eCRole.AccessKeyId;
        this.m_SecretKey = eCRole.SecretAccessKey;
        this.m_SessionToken = eCRole.Token;
        this.m_Expires = eCRole.Expires;
    }

    private SessionCredentials GetECRole()
    {
        CredentialsResponse eC2MetaResponse = new CredentialsResponse(this.GetEC2Role());
        if (!WorkerPool.ProcessJob(eC2MetaResponse))
        {
            throw new Exception("Cannot get information about EC2 role " + eC2MetaResponse.ErrorMessage + ". Make sure that this machine has IAM Role and it's implies permissions to the resource you are trying to access.");
        }

        return eC2MetaResponse.ECRole;
    }

    private string GetEC2Role()
    {
        RoleNameResponse eC2UserDataResponse = new RoleNameResponse();
        if (!WorkerPool.ProcessJob(eC2UserDataResponse))
        {
            throw new Exception("Cannot get EC2 role " + eC2UserDataResponse.ErrorMessage + ".");
        }

        return eC2UserDataResponse.Role;
    }

#region not applicable

    /// <summary>
    /// This account type stores no data because its keys come from the instance each time, so
    /// serialization yields an empty string and deserialization ignores its input.
    /// </summary>
    protected override string SerializeAccountData()
    {
        return string.Empty;
    }

    protected override void DeserializeAccountData(string _raw_data)
    {
    }

    public Ec2RoleAccount()
    {
    }

#endregion
}
