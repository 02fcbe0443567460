/// <summary>
/// Error categories; Default is 0, the value of an unset field.
/// </summary>
public enum ErrorCode
{
    Default = 0,
    CDN = 1,
    FileManagement = 2,
    MultipartUpload = 3,
    S3Management = 4
}
