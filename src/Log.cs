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
}
