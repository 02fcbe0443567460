/// <summary>
/// Kinds of per-region factor that GetLimit looks up, with Base first.
/// </summary>
public enum Factor
{
    Base = 0,
    Request = 1,
    Retrieval = 2
}
