public abstract class ReporterBase : ComponentBase {
    public CompletionHandler Notifier;
    public System.EventHandler Changed;
    protected string Scope;
    public void SetScope(string scope) {
        Scope = scope;
    }
    protected void ReportException(System.Exception exception, string name) {
        ErrorType = exception.GetType().ToString();
        ErrorMessage = exception.Message;
        this.RaiseNotification(Status, name);
    }
    /// <summary>
    /// A name containing Encoder.LocalSeparator becomes a ScopedNotification; any other name becomes a
    /// DirectoryNode.
    /// </summary>
    protected void RaiseNotification(string text, string name) {
        FileNode node;
        if (name.Contains(Encoder.LocalSeparator)) {
            node = new ScopedNotification(name);
        } else {
            node = new DirectoryNode(name);
        }
        node.IsFailed = true;
        node.Message = text;
        // The handler is copied to a local first, so a concurrent unsubscribe cannot null it
        // between the check and the call.
        CompletionHandler handler = Notifier;
        if (handler == null) {
            return;
        }
        handler.Invoke(this, new MessageEvent(node));
    }
    protected System.DateTime CreatedAt = System.DateTime.Now;
    protected ReporterBase() {
    }
}
