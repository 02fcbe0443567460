/// <summary>
/// Defines a delete job that builds its starting status from string-table pieces around Bucket, Key
/// and ed.dbc. When run, it begins work, calls i with a looked-up string, ed.dbc and a
/// signature-version test, calls aj, then sets a final status naming the bucket and key.
/// </summary>
public class
DeleteObjectJob : CancelHandle {
    protected
     override
      string InitStatus
       ()
        {
            return StringTable.Get
            (10695)
                + Bucket    +
                StringTable.Get(
                10660) +
                 Key     +
                 StringTable.Get
                 (10662)
                  + ed.dbc +
                  StringTable.Get
                  (10659);
       }

    public DeleteObjectJob (string key, string bucket, string path
        )
        {
        Bucket
        =
           key;
        Key
        =
           bucket    ; ed.dbc
          = path;
    }
    public override
      void
       Do
        ()
    {
        // Returning here skips BeginWork, both calls and the final status update.
        if
            ( w_
            )
        {
            return;
        }
        BeginWork ( 
            )     ;
        i( StringTable.Get( 10641
        )
            ,ed.dbc, SignatureVersion.b
                == dfa.
                Signature
                );
        aj();
        SetStatus(StringTable.
             Get(10685) + Bucket +
                 StringTable.Get(
                10647)+Key);
    }
}
