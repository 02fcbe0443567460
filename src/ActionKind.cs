/// <summary>
/// Direction of a sync: Standard1 (also Legacy, the default) uploads local files to S3, Standard2
/// downloads S3 objects to the local folder, Custom is neither.
/// </summary>
public enum ActionKind
{
    Standard1 = 0,
    Legacy = Standard1,
    Standard2 = 1,
    Custom = 2
}
