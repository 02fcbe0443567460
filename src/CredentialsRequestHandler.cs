/// <summary>
/// Handler signature for events that carry CredentialsRequestArgs to the subscriber.
/// </summary>
public delegate void CredentialsRequestHandler(object sender, CredentialsRequestArgs e);
