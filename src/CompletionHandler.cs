/// <summary>
/// Handler signature whose event data carries the FileNode concerned.
/// </summary>
public delegate void CompletionHandler(object sender, MessageEvent e);
