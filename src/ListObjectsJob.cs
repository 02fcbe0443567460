/*
 * Gathers the pages of a listing into one list. Do begins work, then loops. Each round calls h
 * with the previous response's j when that is non-empty, or calls j otherwise. It then parses ai()
 * through PageResponse.a and appends that response's n entries. The loop stops when l is false or
 * the job is aborted, and the status reports the page count and ed.dbc.
 */
using System;
using System.Collections.Generic;

public class
ListObjectsJob : CancelHandle {
    private List<Page>
     pages =
      new List<Page>();

    public Page[]
     Pages
    {
        get
        {
            // ToArray returns a new array, so callers cannot change the job's list.
            return pages.ToArray();
        }
    }
    protected
     override
      string InitStatus
       ()
        {
            return
            StringTable.Get(10579)
            + ed.dbc;
        }

    public ListObjectsJob (string key, string bucket, string path
      )
        {
        Bucket
            =
               key;
        Key = bucket;
        ed.dbc =
           path;
    }
    public override
      void
       Do
        ()
    {
        if (w_)
        {
            return;
        }
        BeginWork();
        i(StringTable.Get(10545), ed.dbc, SignatureVersion.b == dfa.Signature);
        // A fresh list means a second call to Do does not keep pages from an earlier run.
        pages = new List<Page>();
        var response = new PageResponse();
        do
        {
            // The first round tests the freshly constructed response, and each later round tests
            // the one parsed just before it.
            if (!string.IsNullOrEmpty(response
                .j
                ))
            {
                h(
                    StringTable.Get(10504)
                    ,
                     response.j
                     );
            }
            else
            {
                j(
                    StringTable.Get(10504)
                    );
            }
            response = PageResponse.a
                    (ai
                    ());
            pages.AddRange
                (response.n
                );
        } while (response.l && !IsAborted);
        SetStatus
                ( string.Format
                    (StringTable
                    .Get
                    ( 10517
                    )
                    ,
                    pages.Count,
                    ed.dbc)
                    );
    }
}
