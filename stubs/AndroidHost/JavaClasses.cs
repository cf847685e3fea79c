// Plain stand-in for the Android host app that the game runs inside: the Java classes it offers, by name. A class
// or method it does not know answers nothing (null), as a call that has no effect.
using System;
using System.Collections.Generic;

namespace AndroidHost
{
    public static class JavaClasses
    {
        public static readonly Dictionary<string, Func<string, object[], object>> Classes = new Dictionary<string, Func<string, object[], object>>
        {
            ["com.talnotia.union.NativeInterface"] = UnionNativeInterface.Call,
        };

        public static object Call(string className, string method, object[] args)
            => Classes.TryGetValue(className, out var call) ? call(method, args) : null;
    }
}
