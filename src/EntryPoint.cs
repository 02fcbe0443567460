using System;

/// <summary>
/// Starts the command named by the first argument: upload, download or sync.
/// </summary>
internal static class EntryPoint
{
    private static int Main(string[] args)
    {
        switch (args.Length > 0 ? args[0] : null)
        {
            case "upload":
                return FileTransfer.RunTransfer(args);
            case "download":
                return FileTool.Run(args);
            case "sync":
                return Program.Run(args);
        }
        Console.WriteLine("upload");
        Console.WriteLine("download");
        Console.WriteLine("sync");
        return 31;
    }
}
