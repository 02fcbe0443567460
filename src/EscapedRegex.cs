/*
 * Builds a Regex from literal text: EscapePattern runs Regex.Escape, replaces two escaped
 * sequences with table entries, and wraps the result between a fixed prefix and suffix before the
 * base constructor compiles it.
 */
using System;
using System.Text.RegularExpressions;

public class EscapedRegex: Regex {
    public EscapedRegex(string pattern): base(EscapePattern(pattern)) {}

    public EscapedRegex(string pattern, RegexOptions options): base(EscapePattern(pattern), options) {}

    public static string EscapePattern(string pattern) {
        return StringTable.Get(43249) + Regex.Escape(pattern).Replace(StringTable.Get(43251), StringTable.Get(43212)).Replace(StringTable.Get(43209), StringTable.Get(43210)) + StringTable.Get(43204);
    }
}
