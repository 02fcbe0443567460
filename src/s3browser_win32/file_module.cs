/// <summary>
/// Defines string constants for S3 and related AWS error codes, along with enums and small structs
/// used elsewhere in the program. None of these types has any behaviour. Because C# `const` strings
/// are inlined at compile time, code that uses these constants carries their literal values. Only
/// AccountType is declared inside the s3browser_win32 namespace; the rest are global.
/// </summary>
public static class S3ErrorCodes
{
    public const string NotFound = "NotFound";
    public const string Forbidden = "Forbidden";
    public const string NoSuchKey = "NoSuchKey";
    public const string NotSignedUp = "NotSignedUp";
    public const string NoSuchBucket = "NoSuchBucket";
    public const string NoSuchEntity = "NoSuchEntity";
    public const string NoSuchUpload = "NoSuchUpload";
    public const string NoSuchTagSet = "NoSuchTagSet";
    public const string AccessDenied = "AccessDenied";
    public const string OptInRequired = "OptInRequired";
    public const string MethodNotAllowed = "MethodNotAllowed";
    public const string InvalidBucketName = "InvalidBucketName";
    public const string TemporaryRedirect = "TemporaryRedirect";
    public const string PermanentRedirect = "PermanentRedirect";
    public const string InvalidObjectState = "InvalidObjectState";
    public const string InvalidBucketState = "InvalidBucketState";
    public const string InvalidAccessKeyId = "InvalidAccessKeyId";
    public const string NoSuchBucketPolicy = "NoSuchBucketPolicy";
    public const string BucketAlreadyExists = "BucketAlreadyExists";
    public const string RequestTimeTooSkewed = "RequestTimeTooSkewed";
    public const string InvalidClientTokenId = "InvalidClientTokenId";
    public const string AccessDeniedException = "AccessDeniedException";
    public const string SignatureDoesNotMatch = "SignatureDoesNotMatch";
    public const string NoSuchCorsConfiguration = "NoSuchCORSConfiguration";
    public const string NoSuchWebsiteConfiguration = "NoSuchWebsiteConfiguration";
    public const string NoSuchLifecycleConfiguration = "NoSuchLifecycleConfiguration";
    public const string AuthorizationHeaderMalformed = "AuthorizationHeaderMalformed";
    public const string CrossLocationLoggingProhibited = "CrossLocationLoggingProhibitted";
    public const string IllegalLocationConstraintException = "IllegalLocationConstraintException";
    public const string ObjectLockConfigurationNotFoundError = "ObjectLockConfigurationNotFoundError";
    public const string ReplicationConfigurationNotFoundError = "ReplicationConfigurationNotFoundError";
    public const string ServerSideEncryptionConfigurationNotFoundError = "ServerSideEncryptionConfigurationNotFoundError";
}

/// <summary>
/// The default value of this enum is First (0), so an unassigned RequestMode field reads as First.
/// </summary>
public enum RequestMode
{
    First = 0,
    Second = 1,
    Third = 2,
    Fourth = 3,
    Fifth = 4,
}

public delegate void NotifyHandler(object sender, PoolEventArgs e);

/// <summary>
/// default(StatusCode) is Ok, because Ok is 0. Unspecified is set apart at 99, so the gap from 3 to
/// 98 holds no named member.
/// </summary>
public enum StatusCode
{
    Ok = 0,
    Warning = 1,
    Failure = 2,
    Unspecified = 99,
}

/// <summary>
/// A zero-initialised Outcome reads as Success. Unknown is -1, so it sorts below every other
/// member.
/// </summary>
public enum Outcome
{
    Success = 0,
    Partial = 1,
    Unknown = -1,
}

/// <summary>
/// The values run from 0 to 8 in declaration order, so numeric comparisons follow the listed order.
/// Idle is the default.
/// </summary>
public enum ProcessState
{
    Idle = 0,
    Queued = 1,
    Starting = 2,
    Running = 3,
    Paused = 4,
    Resuming = 5,
    Stopping = 6,
    Stopped = 7,
    Completed = 8,
}

/// <summary>
/// This is a mutable value type, so assigning it copies both coordinates. A default instance is (0,
/// 0).
/// </summary>
internal struct GridPoint
{
    public int X;
    public int Y;
}

internal struct GridSize
{
    public int Width;
    public int Height;
}

namespace s3browser_win32
{
    /// <summary>
    /// Values are explicit and do not follow declaration order. Casting any other integer gives an
    /// unnamed value without an error.
    /// </summary>
    public enum AccountType
    {
        Default = 0,
        Compatible = 1,
        China = 2,
        GovCloud = 3,
        GovCloudFips = 33,
        Ec2Role = 4,
        AssumeRole = 44,
        GetSessionToken = 45,
        SSO = 46,
        EnvironmentVariables = 5,
        ConfigFile = 6,
        Unknown = -1,
    }
}
