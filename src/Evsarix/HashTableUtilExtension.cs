/*
 * Extension methods that read one key of a Hashtable as a given type, catching any exception and
 * returning the caller's fallback instead.
 */
using System.Collections;
namespace Evsarix {
    public static class HashTableUtilExtension {
        public static string OptString(this Hashtable table, string key, string fallback = null) {
            string ret;
            try {
                // A missing key reads as null and the cast passes it through, so the result is
                // null, not the fallback; a non-string value throws and gives the fallback.
                ret = (string)table[key];
            } catch {
                ret = fallback;
            }
            return ret;
        }

        public static int? OptInt(this Hashtable table, string key, int? fallback = null) {
            int? ret;
            try {
                // Numbers must be stored as boxed doubles: a boxed int fails to unbox and returns
                // the fallback, and 3.9 truncates to 3.
                ret = (int)(double)table[key];
            } catch {
                ret = fallback;
            }
            return ret;
        }

        public static long? OptLong( this Hashtable table, string key, long? fallback = null ) {
            try{
                return (long)(double) table[key];
            }catch{
                return fallback;
            }
        }
        public static bool? OptBool( this Hashtable table, string key, bool? fallback = null ) {
            try{
                return (bool) table[key];
            }catch{
                return fallback;
            }
        }
        public static double? OptDouble( this Hashtable table, string key, double? fallback = null ) {
            try{
                return (double) table[key];
            }catch{
                return fallback;
            }
        }
        public static Hashtable OptTable( this Hashtable table, string key, Hashtable fallback = null ) {
            try{
                // The as cast turns a value of another type into null, so the fallback is used
                // only when the lookup itself throws, as on a null table.
                return table[key] as Hashtable;
            }catch{
                return fallback;
            }
        }
        public static ArrayList OptArray( this Hashtable table, string key, ArrayList fallback = null ) {
            try{
                return table[key] as ArrayList;
            }catch{
                return fallback;
            }
        }
    }
}
