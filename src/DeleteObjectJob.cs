public class
DeleteObjectJob : CancelHandle {
    protected
     override
      string InitStatus
       ()
        {
            // The status text is built from the key, bucket and path fields set in the
            // constructor.
            return StringTable.a
            (10695)
                + ae_    +
                StringTable.a(
                10660) +
                 af_     +
                 StringTable.a
                 (10662)
                  + ed.dbc +
                  StringTable.a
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
        i( StringTable.a( 10641
        )
            ,ed.dbc, SignatureVersion.b
                == dfa.
                Signature
                );
        // The completion message is written only after aj returns, so it never comes before the
        // delete call has finished.
        aj();
        ay(StringTable.
             a(10685) + ae_ +
                 StringTable.a(
                10647)+af_);
    }
}
