using s3browser_win32;

/// <summary>
/// Pricing factors are grouped by limit kind, then by factor. A factor left out of a group, such as
/// Factor.Base under LimitKind.Archive, has no entry and must be checked for before lookup.
/// </summary>
public class Region : Coefficients
{
    public Region()
    {
        this.Signature = SignatureVersion.V4;
        this.Factors = new System.Collections.Generic.Dictionary<LimitKind, System.Collections.Generic.Dictionary<Factor, float>>
        {
            {
                LimitKind.Standard,
                new System.Collections.Generic.Dictionary<Factor, float>
                {
                    { Factor.Base, 0.039f },
                    { Factor.Request, 0.013f },
                    { Factor.Retrieval, 0.00325f }
                }
            },
            {
                LimitKind.Archive,
                new System.Collections.Generic.Dictionary<Factor, float>
                {
                    { Factor.Request, 0.026f },
                    { Factor.Retrieval, 0.00034f }
                }
            }
        };
    }
}
