/*
 * Finds the game-data assembly, either already loaded in the app domain or loaded by name, and
 * calls public static methods on its DDZ.DDZStaticClass type by name through reflection.
 * LoadMainDDZAS must run before DDZStaticClassCal, because the call reads the type that
 * LoadMainDDZAS stores. Each resolved method is cached by name, including names that matched
 * nothing.
 */
using DDZ.AssetBundles;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace DDZ.IN
{
    public static class InAsHelper
    {
        /// <summary>
        /// Maps names to MethodInfo with ordinal comparison. A name that found no method is stored
        /// as null, so later calls return null without a new lookup.
        /// </summary>
        static Dictionary<string, MethodInfo> DDZASMIDict = new Dictionary<string, MethodInfo>(StringComparer.Ordinal);

        static Assembly DDZAS { get; set; }
        static Type DDZASTYPE { get; set; }

        public static void LoadCollector(string colNmae, byte[] bytes)
        {
        }

        public static void LoadMainDDZAS(byte[] bytes = null)
        {
            // Only the first call that sets the assembly does any work; later calls return at
            // once.
            if (DDZAS != null)
            {
                return;
            }

            // Strips the extension, which gives the assembly name "DDZGameData".
            var ddzGameDataName = "DDZGameData.bytes".Replace(".bytes", "");
            QDebug.LogError($"LoadMainDDZAs :" + ddzGameDataName );

            // Uses an assembly of that name that is already in the domain, so it is not loaded a
            // second time.
            DDZAS = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == ddzGameDataName);

            if (DDZAS == null)
            {
                try
                {
                    DDZAS = System.Reflection.Assembly.Load(ddzGameDataName);
                }
                catch (Exception)
                {

                    // If loading by name throws, it falls back to Unity's default script assembly,
                    // and DDZ.DDZStaticClass is then looked up there.
                    DDZAS = System.Reflection.Assembly.Load("Assembly-CSharp");
                }

            }

            // GetType returns null when the type is not in the chosen assembly, and the first
            // uncached call in DDZStaticClassCal would then throw.
            DDZASTYPE = DDZAS.GetType("DDZ.DDZStaticClass");
        }


        public static void LoadOtherDDZAS(string otherName,byte[] bytes)
        {
            QDebug.LogError($"LoadOtherDDZAs :" + otherName);
          
            otherName = otherName.Replace(".bytes", "");
            
            // Loads by name only when no assembly of that name is in the domain; the loaded
            // assembly is not kept.
            var otherBanle  = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == otherName);
            if (otherBanle == null)
            {
                Assembly.Load(otherName);
            }

        }

        public static object DDZStaticClassCal(string funName, params object[] paramArr)
        {
            QDebug.LogError($"InAsHelper 调用  DDZGameData - DDZStaticClassCal " + funName);
            MethodInfo method = null;
            if (DDZASMIDict.TryGetValue(funName, out method) == false)
            {
                // Only public static methods match. GetMethod throws AmbiguousMatchException if
                // overloads share the name.
                method = DDZASTYPE.GetMethod(funName, BindingFlags.Static | BindingFlags.Public);
                DDZASMIDict[funName] = method;
            }

            if (method != null)
            {
                // A null or empty argument list invokes with null, which suits parameterless
                // methods.
                if (paramArr == null || paramArr.Length <= 0)
                {
                    return method.Invoke(null, null);
                }
                else
                {
                    return method.Invoke(null, paramArr);
                }
            }
            return null;
        }
    }
}
