public class
DeleteObjectJob : CancelHandle {
    protected
     override
      string InitStatus
       ()
        {
            // The status text is built from the key, bucket and path fields set in the
            // constructor.
            return StringTable.Get
            (10695)
                + ae_    +
                StringTable.Get(
                10660) +
                 af_     +
                 StringTable.Get
                 (10662)
                  + ed.dbc +
                  StringTable.Get
                  (10659);
       }

    public DeleteObjectJob (string key, string bucket, string path
        )
        {
        ae_
        =
           key;
        af_
        =
           bucket    ; ed.dbc
          = path;
    }
    public override
      void
       Do
        ()
    {
        if
            ( w_
            )
        {
            return;
        }
        ax ( 
            )     ;
        i( StringTable.Get( 10641
        )
            ,ed.dbc, SignatureVersion.b
                == dfa.
                Signature
                );
        // The completion message is written only after aj returns, so it never comes before the
        // delete call has finished.
        aj();
        ay(StringTable.
             Get(10685) + ae_ +
                 StringTable.Get(
                10647)+af_);
    }
}
