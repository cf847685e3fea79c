/*
 * Calls public static methods of the type DDZ.IN.InStaticClass, inside the already loaded
 * Assembly-CSharp assembly, by name through reflection. InitMain must run first: it searches the
 * assemblies loaded in the current AppDomain and resolves the type once. InStaticClassCal then
 * looks up each method name, caches the MethodInfo and invokes it with the given arguments.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
namespace DDZ
{
    public static class DDZGameAsHelper
    {
        private static Assembly AssemblyCs { get; set; }
        private static Type AssemblyCsHelper { get; set; }
        /// <summary>
        /// Keyed by the exact method name. Null lookups are cached too, so a name that is not found
        /// is searched once and then always returns null.
        /// </summary>
        private static Dictionary<string, MethodInfo> MethodInfos = new Dictionary<string, MethodInfo>(StringComparer.Ordinal);
        public static void InitMain()
        {
            // Later calls stop here, so the assembly and the type are resolved only once.
            if (AssemblyCs != null)
            {
                return;
            }
            // If no loaded assembly has this simple name, null comes back and the GetType call
            // below throws a NullReferenceException.
            AssemblyCs = GetAssemblyByName("Assembly-CSharp");
            AssemblyCsHelper = AssemblyCs.GetType("DDZ.IN.InStaticClass");
            QDebug.LogError("DDZGameAsHelper InitMain ");
        }
        public static object InStaticClassCal(string funName, params object[] paramArr)
        {
            QDebug.LogError("DDZGameAsHelper Cal Aot - InStaticClassCal "+funName);
            MethodInfo methodInfo = null;
            if (!MethodInfos.TryGetValue(funName, out methodInfo))
            {
                // If InitMain has not run, AssemblyCsHelper is null and this line throws. Only
                // public static methods match, and a name with several overloads makes GetMethod
                // throw.
                methodInfo = AssemblyCsHelper.GetMethod(funName, BindingFlags.Static | BindingFlags.Public);
                MethodInfos[funName] = methodInfo;
            }
            if (methodInfo != null)
            {
                // A missing or empty argument array is passed as null, which suits a method with
                // no parameters.
                if (paramArr == null || paramArr.Length == 0)
                {
                    return methodInfo.Invoke(null,null);
                }
                else
                {
                    return methodInfo.Invoke(null,paramArr);
                }
            }
            return null;
        }

        private static Assembly GetAssemblyByName(string assemblyName)
        {
            Assembly assembly = null;
            var assemblies = AppDomain.CurrentDomain.GetAssemblies();
            for (int i = 0; i < assemblies.Length; i++)
            {
                // Compares the simple assembly name ordinally, so the case must match exactly; the
                // first match wins.
                if (assemblies[i].GetName().Name.Equals(assemblyName, StringComparison.Ordinal))
                {
                    assembly = assemblies[i];
                    break;
                }
            }
            return assembly;
        }
    }
}
