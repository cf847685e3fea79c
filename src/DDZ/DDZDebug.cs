/*
 * Wraps the engine's Debug logging so that every Log and LogError call is compiled out unless
 * UNITY_EDITOR or LOG_OPEN is defined. All overloads funnel into Log(CATEGORY, string), which
 * chooses info or error output and splits text longer than 2048 characters into numbered pieces.
 * Two extra helpers, which have no Conditional attributes, print an object's current address and
 * the current call stack.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Reflection;
using UnityEngine;
using Debug = UnityEngine.Debug;
using Object = System.Object;

namespace DDZ
{
    public static class QDebug
    {



        /// <summary>
        /// Pieces are cut at this many characters; a message of exactly this length is still
        /// printed whole.
        /// </summary>
        private const int MAX_LOG_LENGTH = 2048;

        /// <summary>
        /// With two Conditional attributes the call is kept when either symbol is defined; when
        /// neither is, the call and the evaluation of its arguments are removed from the calling
        /// code.
        /// </summary>
        [Conditional("UNITY_EDITOR"), Conditional("LOG_OPEN")]
        public static void Log(string msg)
        {
            Log(CATEGORY.INFO, msg);
        }

        [Conditional("LOG_OPEN"), Conditional("UNITY_EDITOR")]
        public static void LogError(string msg)
        {
            Log(CATEGORY.ERROR, msg);
        }

        [Conditional("UNITY_EDITOR"), Conditional("LOG_OPEN")]
        public static void Log(object msg)
        {
            Log(CATEGORY.INFO, msg?.ToString() ?? "Null");
        }

        /// <summary>The context object, as the engine's Debug.Log takes one, is not printed.</summary>
        [Conditional("UNITY_EDITOR"), Conditional("LOG_OPEN")]
        public static void Log(object msg, object context)
        {
            Log(msg);
        }

        [Conditional("LOG_OPEN"), Conditional("UNITY_EDITOR")]
        public static void LogError(object msg)
        {
            Log(CATEGORY.ERROR, msg?.ToString() ?? "Null");
        }

        [Conditional("LOG_OPEN"), Conditional("UNITY_EDITOR")]
        public static void Log(CATEGORY CATEGORY, string msg)
        {
            // msg must not be null, because its Length is read first. Example of the split: 2049
            // characters print "[1]" with 2048 characters, then "[2]" with the last one; 4096
            // characters print two full pieces, "[1]" and "[2]".
            if (msg.Length > MAX_LOG_LENGTH)
            {
                int length = msg.Length + 1;
                string tmp = msg;
                int num = 0;
                while (length > MAX_LOG_LENGTH)
                {
                    num++;
                    if (CATEGORY == CATEGORY.ERROR)
                    {
                        Debug.LogError("[" + num + "] \n" + tmp.Substring(0, MAX_LOG_LENGTH));
                    }
                    else
                    {
                        Debug.Log("[" + num + "] \n" + tmp.Substring(0, MAX_LOG_LENGTH));
                    }
                    tmp = tmp.Substring(MAX_LOG_LENGTH);
                    length = tmp.Length;
                }
                num++;
                if (CATEGORY == CATEGORY.ERROR)
                {
                    Debug.LogError("[" + num + "] \n" + tmp);
                }
                else
                {
                    Debug.Log("[" + num + "] \n" + tmp);
                }
            }
            else
            {
                if (CATEGORY == CATEGORY.ERROR)
                {
                    Debug.LogError(msg);
                }
                else
                {
                    Debug.Log(msg);
                }
            }
        }

        public static string getMemory(Object obj)
        {
            // The reference's value is the object's address at the time of the call; the
            // collector may move the object afterwards.
            System.IntPtr IntPtr = System.Runtime.CompilerServices.Unsafe.As<Object, System.IntPtr>(ref obj);
            string memory = "0x" + IntPtr.ToString("X");
            return memory;
        }

        public static void getStackTrace()
        {
            // Built without file information, so frames here report no file name and zero line and
            // column numbers; frame 0 is this method itself.
            var stackTrace = new StackTrace();
            for (int i = 0; i < stackTrace.FrameCount; ++i)
            {
                StackFrame sf = stackTrace.GetFrame(i);
                MethodBase mb = sf.GetMethod();
                Debug.LogError($"    ==> {sf.GetFileName()}:{sf.GetFileLineNumber()}-{sf.GetFileColumnNumber()} => {mb.Name}({mb.GetParameters()})");
            }
        }


    }
}
