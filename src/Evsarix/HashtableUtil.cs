/*
 * Reads a key from a Hashtable that may be null, returning the fallback when the table is null or
 * lacks the key; a present key holding null returns null.
 */
using System.Collections;

namespace  Evsarix
{
    public class HashtableUtil
    {
        public static object OptValue(Hashtable hash, string key, object fallback) {
            if (hash == null) {
                return fallback;
            }
            if (hash.ContainsKey(key)) {
                return hash[key];
            } else {
                return fallback;
            }
        }

        public static object OptValue(Hashtable hash, string key) {
            return OptValue(hash, key, null);
        }
    }
}
