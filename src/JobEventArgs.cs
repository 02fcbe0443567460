/*
 * Event data that carries the Job an event is about; the field starts null.
 */
using System;

public class JobEventArgs : EventArgs
{
    public Job Job;
}
