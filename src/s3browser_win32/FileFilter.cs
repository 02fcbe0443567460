/*
 * Lists the file properties a filter can test and the comparisons it can apply, each pinned to a
 * fixed numeric value.
 */
using System.Xml.Serialization;

namespace s3browser_win32
{
    #region Enums
    public enum FileFilterComparisonType
    {
        GreaterThan = 0,
        LessThan = 1,
        Equals = 2,
        NotEquals = 3
    }

    public enum FileFilterType
    {
        Name = 0,
        Size = 1,
        Attributes = 2,
        CreationTime = 3,
        ModificationTime = 4
    }
    #endregion Enums
}
