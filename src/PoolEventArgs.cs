/*
 * Event arguments that carry a WorkerPool reference in a public field.
 */
using System;

public class PoolEventArgs : EventArgs
{
    public WorkerPool Pool;
}
