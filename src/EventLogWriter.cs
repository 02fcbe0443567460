/*
 * Writes messages or exception text to the Windows event log as Error entries under one source,
 * registering that source on first use. Any failure, such as lacking the rights to create the
 * source, is swallowed, so logging never throws to the caller.
 */
using System;
using System.Diagnostics;

public static class EventLogWriter
{
    public static readonly string EventSourceName = StringTable.Get(43689);

    public static void LogException(Exception exception)
    {
        WriteLog(exception.ToString());
    }

    public static void WriteLog(string message)
    {
        try
        {
            if (!EventLog.SourceExists(EventSourceName))
            {
                EventLog.CreateEventSource(EventSourceName, EventSourceName);
            }

            if (EventLog.SourceExists(EventSourceName))
            {
                EventLog.WriteEntry(EventSourceName, message, EventLogEntryType.Error, 0, 0);
            }
        }
        catch
        {

        }
    }
}
