using System;
using System.Collections.Generic;

/// <summary>
/// This compares ordinal character codes, not a true natural-number order; for example, "10" sorts
/// before "9".
/// </summary>
public class NaturalOrderComparer : IComparer<String> {

    public int Compare(string x, string y) {
        //To start, we only care about lengths if all
        //characters match up to the length of the shorter string.
        int xcount,plength;

        //Let's start by checking if the lengths are 0.
        if (String.IsNullOrEmpty(x)) {
            // Null and empty count as equal and sort before any non-empty string.
            if (String.IsNullOrEmpty(y))
                return 0;
            else
                return -1;
        }

        if ((!String.IsNullOrEmpty(x) && String.IsNullOrEmpty(y)))
            return 1;

        //Just a bit of optimization if the two strings are
        //identical.
        if (x == y) return 0;

        plength = Math.Max(x.Length,y.Length);

        for (xcount=0;xcount < plength;xcount++)
        {
            // Both strings are non-empty at this point, so when one runs out while the characters
            // so far match, the shorter one sorts first. For example, "ab" comes before "abc".
            if ( ( x.Length!=0) &&
                (xcount>=x.Length))
                return -1;
            else if (( y.Length!=0) &&    
                (xcount>=y.Length))
                return 1;
            else if (x[xcount]>y[xcount])
                return 1;
            else if (y[xcount]>x[xcount])
                return -1;
            //when the letters are the same
            else
                continue;
        }
            

        return 0;
    }
}
