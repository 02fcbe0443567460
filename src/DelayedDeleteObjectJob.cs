public class
DelayedDeleteObjectJob : DeleteObjectJob {
    protected
     override
      string InitStatus
       ()
        {
            return  StringTable
            .a
            (  11899
            )
             + ae_
             + StringTable.a
             (
             11870) + af_ +
              StringTable.a
             (11864) + ed.dbc + StringTable
             .a
             (11861);
       }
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
    // The delay is in milliseconds, so 1500 means a wait of one and a half seconds.
    delay
    =   delayMilliseconds;
    }
    public override
     void
      Do
       ()
    {
    // The thread blocks for the whole delay, and a cancel flag is checked only after the wait,
    // inside the base Do.
    System.
     Threading
      .Thread
       .  Sleep
       (    delay);
     base .
                 Do();
    }
}
