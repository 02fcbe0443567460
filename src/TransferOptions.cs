/// <summary>
/// Transfer flags; None is 0 and the default, and Overwrite is 1.
/// </summary>
public enum TransferOptions
{
    None = 0,
    Overwrite = 1
}
