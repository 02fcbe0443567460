using System;

public class JobEventArgs : EventArgs
{
    public Job Job;

    public Job a
    {
        get { return Job; }
        set { Job = value; }
    }
}
