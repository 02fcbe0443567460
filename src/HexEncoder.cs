/*
 * Formats bytes with BitConverter.ToString, removes every occurrence of one table entry, and
 * lowercases the result.
 */
using System;

public static class HexEncoder {
    public static string ToHexString(byte[] bytes) {
        return BitConverter.ToString(bytes).Replace(StringTable.Get(43373), String.Empty).ToLower();
    }
}
