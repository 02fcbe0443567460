using System;

/// <summary>
/// Console log: information on standard output, warnings and errors on standard error.
/// </summary>
public static class Log
{
    public static void Info(string message)
    {
        Console.WriteLine(message);
    }

    public static void Warning(string message)
    {
        Console.Error.WriteLine(message);
    }

    public static void Error(string message)
    {
        Console.Error.WriteLine(message);
    }

    public static void NonInteractiveError(string message)
    {
        Error(message);
    }

    public static void j(string message)
    {
        Info(message);
    }

    public static void k(string message)
    {
        Warning(message);
    }

    public static void n(string message)
    {
        Info(message);
    }
}
