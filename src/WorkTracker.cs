/*
 * Records which ranges of a job have been added as pages, each with a start and a length, and
 * reports completion once their lengths sum to the size given at construction. The page list is
 * shared across threads and every access to it locks on the list. A separate array of cancel
 * handles can be configured together or cancelled at once; cancelling drops the array, so later
 * setters and cancels do nothing.
 */
using System.Collections.Generic;
using System.Text;
public class WorkTracker
{
    public string Name;
    public bool IsActive;
    public bool IsPaused;
    public bool IsClosed;
    public JobState State = JobState.h;
    /// <summary>
    /// IsComplete compares the summed page lengths against this value exactly.
    /// </summary>
    private readonly long totalSize;
    private readonly List<Page> pages = new List<Page>();
    public int Index = -1;
    private CancelHandle[] handles;
    public WorkTracker(CancelHandle[] handleList, long size)
    {
        handles = handleList;
        totalSize = size;
    }
    public void Add(Page page)
    {
        lock (pages)
        {
            // Skipping an exact duplicate keeps it from being counted twice in IsComplete; Monitor
            // locks are reentrant, so Contains taking the pages lock again here does not block.
            if (!Contains(page.dbt, page.d))
            {
                pages.Add(page);
            }
        }
    }
    /// <summary>
    /// Returns true only when a single page matches both start and length; a page with the same
    /// start but a different length does not count.
    /// </summary>
    public bool Contains(long start, long length)
    {
        bool result = false;
        lock (pages)
        {
            foreach (Page page in pages)
            {
                if (start == page.dbt)
                {
                    result = true;
                    if (length == page.d)
                    {
                        return result;
                    }
                }
            }
        }
        return false;
    }
    public bool IsComplete
    {
        get
        {
            lock (pages)
            {
                long sum = 0;
                foreach (Page page in pages)
                {
                    sum += page.d;
                }
                // For example, a size of 300 with pages of lengths 100 and 200 gives true.
                return sum == totalSize;
            }
        }
    }
    public bool HasName
    {
        get { return !string.IsNullOrEmpty(Name); }
    }
    public void CancelAll()
    {
        // The array is read once, since another thread may clear the field meanwhile.
        CancelHandle[] list = handles;
        if (list == null) return;
        lock (list)
        {
            foreach (CancelHandle handle in list)
            {
                handle.Cancel();
            }
            // Clearing the field makes SetCallback, SetAutoStart and any further CancelAll return
            // early.
            handles = null;
        }
    }
    public string Describe()
    {
        StringBuilder builder = new StringBuilder();
        builder.Append(StringTable.Get(57159));
        // Sorting by start offset lists parts in file order; of two parts with the same start,
        // the one added last is listed.
        SortedDictionary<long, string> entries = new SortedDictionary<long, string>();
        lock (pages)
        {
            foreach (Page page in pages)
            {
                entries[page.dbt] = page.c;
            }
        }
        foreach (long key in entries.Keys)
        {
            builder.AppendFormat(StringTable.Get(57129), key, entries[key]);
        }
        builder.Append(StringTable.Get(57107));
        return builder.ToString();
    }
    public void SetCallback(Callback callback)
    {
        CancelHandle[] list = handles;
        if (list == null) return;
        // Locks the same array as CancelAll, so these assignments do not interleave with the
        // cancel loop.
        lock (list)
            foreach (CancelHandle handle in list)
            {
                handle.dek = callback;
            }
    }
    public void SetAutoStart(bool value)
    {
        CancelHandle[] list = handles;
        if (list == null) return;
        lock (list)
            foreach (CancelHandle handle in list)
            {
                handle.dej = value;
            }
    }
    public static string ReadXmlText(string xml)
    {
        // The root element must have a child with the looked-up name; that child's text is
        // returned.
        return XmlDocuments.LoadXmlDocument(xml).DocumentElement[StringTable.Get(57332)].InnerText;
    }
}
