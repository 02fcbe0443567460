/// <summary>
/// Runs the ordinary delete job after blocking the calling thread for a given number of
/// milliseconds, and builds its own starting status from string-table pieces around Bucket, Key and
/// ed.dbc.
/// </summary>
public class
DelayedDeleteObjectJob : DeleteObjectJob {
    protected
     override
      string InitStatus
       ()
        {
            return  StringTable
            .Get
            (  11899
            )
             + Bucket
             + StringTable.Get
             (
             11870) + Key +
              StringTable.Get
             (11864) + ed.dbc + StringTable
             .Get
             (11861);
       }
    /// <summary>
    /// The value 1 applies only until the constructor replaces it.
    /// </summary>
    private readonly
     int
      delay = 1;

    public DelayedDeleteObjectJob
        (string key
        , string bucket, string path
             ,
              int       delayMilliseconds)
         :
         base (
             key
                 ,
              bucket,
             path)
    {
    delay
    =   delayMilliseconds;
    }
    public override
     void
      Do
       ()
    {
    // The pause runs before base.Do checks w_, so the thread still sleeps when the delete returns
    // early; a value of -1 blocks without end.
    System.
     Threading
      .Thread
       .  Sleep
       (    delay);
     base .
                 Do();
    }
}
