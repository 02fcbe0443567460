/// <summary>
/// Handler signature for events whose data carries a Job.
/// </summary>
public delegate void JobEventHandler(object sender, JobEventArgs e);
