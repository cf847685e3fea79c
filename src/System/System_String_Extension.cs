/*
 * String helpers that trim one character from either end or drop a file extension; null or empty
 * input is returned unchanged.
 */
using UnityEngine;
using System.Collections.Generic;

namespace System
{
    public static class System_String_Extension
    {
        public static string RemoveFirstChar(this string str)
        {
            if (string.IsNullOrEmpty(str)) { return str; }
            return str.Substring(1);
        }
        public static string RemoveLastChar(this string str)
        {
            if (string.IsNullOrEmpty(str)) { return str; }
            return str.Substring(0, str.Length - 1);
        }
        public static string RemoveExtension(this string str)
        {
            if (string.IsNullOrEmpty(str)) { return str; }
            // The search covers the whole string, so a dot in a folder name counts: "a/b.c/file"
            // becomes "a/b", while "x.tar.gz" becomes "x.tar".
            var idx = str.LastIndexOf(".");
            if (idx == -1) { return str; }
            return str.Remove(idx);
        }
    }
}
