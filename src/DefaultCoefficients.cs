/*
 * Supplies a preset coefficient set that uses signature V4 and fills Factors with fixed values for
 * two limit kinds.
 */
using System.Collections.Generic;

public class DefaultCoefficients : Coefficients
{
    public DefaultCoefficients()
    {
        // Signature overrides the base default of V2. Code and Name stay null.
        Signature = SignatureVersion.V4;
        // Replaces the empty map set by the base field initializer. Archive has no Factor.Base
        // entry, so reading that entry with the indexer throws KeyNotFoundException, while
        // TryGetValue returns false.
        this.Factors = new Dictionary<LimitKind, Dictionary<Factor, float>>
        {
            {
                LimitKind.Standard,
                new Dictionary<Factor, float>
                {
                    {
                        Factor.Base,
                        0.039f
                    },
                    {
                        Factor.Request,
                        0.013f
                    },
                    {
                        Factor.Retrieval,
                        0.00325f
                    }
                }
            },
            {
                LimitKind.Archive,
                new Dictionary<Factor, float>
                {
                    {
                        Factor.Request,
                        0.012f
                    },
                    {
                        Factor.Retrieval,
                        0.00031f
                    }
                }
            }
        };
    }
}
