/*
 * Holds a named parameter set, made of a signature version plus float factors grouped by limit
 * kind, and compares instances by value across all four fields. Equals(object),
 * Equals(Coefficients) and == all end in FieldsEqual, and GetHashCode mixes the same fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class Coefficients
{
    public SignatureVersion Signature = SignatureVersion.V2;
    /// <summary>
    /// The outer key is the limit kind, and the inner map gives a float per factor.
    /// </summary>
    public Dictionary<LimitKind, Dictionary<Factor, float>> Factors = new Dictionary<LimitKind, Dictionary<Factor, float>>();

    public string Name;

    public string Code;

    public override bool Equals(object obj)
    {
        if (obj != null)
        {
            if (!ReferenceEquals(this, obj))
            {
                // Requires the exact runtime type, so a DefaultCoefficients never equals a plain
                // Coefficients here, even with identical fields.
                if (obj.GetType() == GetType())
                {
                    return FieldsEqual(obj as Coefficients);
                }

                return false;
            }

            return true;
        }

        return false;
    }

    public bool Equals(Coefficients other)
    {
        if ((object)other != null)
        {
            if (!ReferenceEquals(this, other))
            {
                return FieldsEqual(other);
            }

            return true;
        }

        return false;
    }

    private bool FieldsEqual(Coefficients other)
    {
        if (Signature == other.Signature && string.Equals(Code, other.Code) && string.Equals(Name, other.Name))
        {
            // Compares key/value pairs in enumeration order. A null Factors on either side makes
            // SequenceEqual throw ArgumentNullException.
            return Enumerable.SequenceEqual(Factors, other.Factors);
        }

        return false;
    }

    public override int GetHashCode()
    {
        unchecked
        {
            // FNV-1 style mixing starts from the offset basis and multiplies by the prime after
            // each XOR. Unchecked lets the products wrap, and a null Code or Name adds 0.
            int hash = ((-2128831035 * 16777619) ^ Signature.GetHashCode()) * 16777619;
            hash = (hash ^ (Code == null ? 0 : Code.GetHashCode())) * 16777619;
            hash = (hash ^ (Name == null ? 0 : Name.GetHashCode())) * 16777619;
            return hash ^ (Factors == null ? 0 : Factors.GetHashCode());
        }
    }

    public static bool operator ==(Coefficients _set1, Coefficients _set2)
    {
        if ((object)_set1 != null)
        {
            return _set1.Equals(_set2);
        }

        return (object)_set2 == null;
    }

    public static bool operator !=(Coefficients _set1, Coefficients _set2)
    {
        return !(_set1 == _set2);
    }
}
