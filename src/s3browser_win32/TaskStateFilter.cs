/*
 * Lists the task states a filter can select, numbered 0 to 4, plus Unknown at -1.
 */
namespace s3browser_win32
{
    #region Enums
    public enum TaskStateFilter
    {
        Running = 0,
        Queued = 1,
        Stopped = 2,
        Failed = 3,
        All = 4,
        Unknown = -1
    }
    #endregion Enums
}
