using s3browser_win32;

/// <summary>
/// Pricing factors are grouped by limit kind, then by factor. A factor left out of a group, such as
/// Factor.a under LimitKind.f, has no entry and must be checked for before lookup.
/// </summary>
public class Region : Coefficients
{
    public Region()
    {
        this.Category = SignatureVersion.b;
        this.Factors = new System.Collections.Generic.Dictionary<LimitKind, System.Collections.Generic.Dictionary<Factor, float>>
        {
            {
                LimitKind.e,
                new System.Collections.Generic.Dictionary<Factor, float>
                {
                    { Factor.a, 0.039f },
                    { Factor.b, 0.013f },
                    { Factor.c, 0.00325f }
                }
            },
            {
                LimitKind.f,
                new System.Collections.Generic.Dictionary<Factor, float>
                {
                    { Factor.b, 0.026f },
                    { Factor.c, 0.00034f }
                }
            }
        };
    }
}
