using System;
using System.Collections.Generic;
using System.Linq;

public class Coefficients
{
    public SignatureVersion Category = SignatureVersion.V2;
    public Dictionary<LimitKind, Dictionary<Factor, float>> Factors = new Dictionary<LimitKind, Dictionary<Factor, float>>();

    public string Region2;

    public string Code;

    public override bool Equals(object _obj2)
    {
        if (_obj2 != null)
        {
            if (!ReferenceEquals(this, _obj2))
            {
                if (!(_obj2.GetType() != GetType()))
                {
                    // The exact runtime type must match, so a DefaultCoefficients never equals a
                    // plain Coefficients.
                    return FieldsEqual(_obj2 as Coefficients);
                }

                return false;
            }

            return true;
        }

        return false;
    }

    public bool Equals2(Coefficients ac)
    {
        if ((object)ac != null)
        {
            if (!ReferenceEquals(this, ac))
            {
                return FieldsEqual(ac);
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// Entries are compared in enumeration order, and each inner dictionary by reference, so equal
    /// contents held in separate inner dictionaries do not match.
    /// </summary>
    private bool FieldsEqual(Coefficients ad)
    {
        if (Category == ad.Category && !(!string.Equals(Code, ad.Code) || !string.Equals(Region2, ad.Region2)))
        {
            return Enumerable.SequenceEqual(Factors, ad.Factors);
        }

        return false;
    }

    public override int GetHashCode()
    {
        unchecked
        {
            // This is FNV-1a style mixing: offset basis -2128831035, prime 16777619, with
            // wraparound allowed by unchecked.
            int num = ((-2128831035 * 16777619) ^ Category.GetHashCode()) * 16777619;
            num = (num ^ (Code == null ? 0 : Code.GetHashCode())) * 16777619;
            num = (num ^ (Region2 == null ? 0 : Region2.GetHashCode())) * 16777619;
            // Factors adds its reference hash, which matches the by-reference comparison of
            // entries in FieldsEqual.
            return num ^ (Factors == null ? 0 : Factors.GetHashCode());
        }
    }

    /// <summary>
    /// Two nulls compare equal, and null never equals an instance.
    /// </summary>
    public static bool operator ==(Coefficients _set1, Coefficients _set2)
    {
        if ((object)_set1 != null)
        {
            return _set1.Equals2(_set2);
        }

        return (object)_set2 == null;
    }

    public static bool operator !=(Coefficients _set1, Coefficients _set2)
    {
        return !(_set1 == _set2);
    }
}
