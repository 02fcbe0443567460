/*
 * Returns a per-key string for a name, memoising results in a static dictionary that is locked
 * around each access. The key comes from FileInfoReader.m, and misses are resolved by mj.c and
 * then stored. Exceptions are logged and yield DefaultName.
 */
using System;
using System.Collections.Generic;

public class LocalizedNameCache {
    public static string GetLocalizedName(string name) {
        string result = null;
        try {
            lock (Cache) {
                // The size check runs before the lookup. Once more than 256 entries exist, every
                // call, even one for a cached key, gets the fallback. Growth stops near 257
                // entries, a few more if concurrent misses pass this check together.
                if (Cache.Count > 256) {
                    return GetFallbackName(name);
                }
            }

            var key = FileInfoReader.m(name);

            lock (Cache) {
                if (Cache.ContainsKey(key)) {
                    result = Cache[key];
                    return result;
                }
            }

            // This lookup runs outside the lock, so two threads can both miss the cache; the
            // second then stores the same name again.
            var localized = mj.c(key);

            lock (Cache) {
                Cache[key] = localized;
            }

            result = localized;
        } catch (Exception e) {
            // Covers failures of the key step, the lookup and the store; nothing is cached for
            // that name.
            Log.l(StringTable.Get(43206) + e.ToString());
            result = DefaultName;
        }
        return result;
    }

    private static string GetFallbackName(string name) {
        try {
            // Fallback text is the key with leading and trailing dots trimmed, uppercased, plus a
            // table entry. If building it throws, DefaultName is returned.
            return FileInfoReader.m(name).Trim('.').ToUpper() + StringTable.Get(43197);
        } catch (Exception e) {
            Log.l(StringTable.Get(43195) + e.ToString());
            return DefaultName;
        }
    }

    private static readonly string DefaultName = StringTable.Get(43158);
    private static readonly Dictionary<string, string> Cache = new Dictionary<string, string>();
}
