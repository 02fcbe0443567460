/// <summary>
/// Direction of a sync: Upload (the default) uploads local files to S3, Download downloads S3
/// objects to the local folder, Custom is neither.
/// </summary>
public enum ActionKind
{
    Upload = 0,
    Download = 1,
    Custom = 2
}
