/// <summary>
/// Life cycle of a job as WorkerPool sets it: b queued, c running, d held, e removed, f failed,
/// g finished.
/// </summary>
public enum JobState
{
    a = 0,
    b = 1,
    c = 2,
    d = 3,
    e = 4,
    Failed = 5,
    g = 6
}
