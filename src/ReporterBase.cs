public abstract class ReporterBase : ComponentBase {
    public CompletionHandler Notifier;
    public System.EventHandler Changed;
    protected string Scope;
    public void SetScope(string scope) {
        Scope = scope;
    }
    protected void ReportException(System.Exception exception, string name) {
        dfb = exception.GetType().ToString();
        dfc = exception.Message;
        this.RaiseNotification(ak_, name);
    }
    /// <summary>
    /// A name containing Encoder.cyt becomes a ScopedNotification; any other name becomes a
    /// DirectoryNode.
    /// </summary>
    protected void RaiseNotification(string text, string name) {
        FileNode node;
        if (name.Contains(Encoder.cyt)) {
            node = new ScopedNotification(name);
        } else {
            node = new DirectoryNode(name);
        }
        node.i = true;
        node.cvz = text;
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
