/// <summary>
/// Life cycle of a job as WorkerPool sets it.
/// </summary>
public enum JobState
{
    New = 0,
    Queued = 1,
    Running = 2,
    Held = 3,
    Removed = 4,
    Failed = 5,
    Finished = 6
}
