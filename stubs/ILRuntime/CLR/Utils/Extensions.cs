// Stand-in for ILRuntime.CLR.Utils.Extensions: converts a value taken from the stack to the parameter's CLR type.
using System;

namespace ILRuntime.CLR.Utils
{
    public static class Extensions
    {
        [Flags]
        public enum TypeFlags { Default = 0, IsPrimitive = 1, IsByRef = 2, IsEnum = 4, IsDelegate = 8, IsValueType = 16, IsWrapper = 32, Null = 64 }

        /// <summary>Whether the generic method, closed over genericArguments, returns returnType and takes parameterTypes.</summary>
        public static bool MatchGenericParameters(this System.Reflection.MethodInfo m, Type[] genericArguments, Type returnType, params Type[] parameterTypes)
        {
            if (!m.IsGenericMethodDefinition || m.GetGenericArguments().Length != genericArguments.Length) return false;
            System.Reflection.MethodInfo closed = m.MakeGenericMethod(genericArguments);
            System.Reflection.ParameterInfo[] ps = closed.GetParameters();
            if (closed.ReturnType != returnType || ps.Length != parameterTypes.Length) return false;
            for (int i = 0; i < ps.Length; i++) if (ps[i].ParameterType != parameterTypes[i]) return false;
            return true;
        }

        /// <summary>
        /// typeFlags is ignored in this stub; ILRuntime's CheckCLRTypes also turns interpreted
        /// script instances into their CLR counterparts.
        /// </summary>
        public static object CheckCLRTypes(this Type pt, object obj, TypeFlags typeFlags = TypeFlags.Default)
        {
            if (obj == null || pt.IsInstanceOfType(obj)) return obj;
            if (pt.IsByRef) pt = pt.GetElementType();
            if (obj is Runtime.Enviorment.CrossBindingAdaptorType adaptor && pt.IsInstanceOfType(adaptor)) return adaptor;
            if (pt.IsEnum) return Enum.ToObject(pt, obj);
            if (pt == typeof(bool) && obj is int i) return i != 0;
            if (pt.IsPrimitive) return Convert.ChangeType(obj, pt);
            return obj;
        }
    }
}
