/*
 * Sends interpreted calls to the static CfgGameMusic methods LoadData() and GetMusicCfg(string)
 * straight to the CLR methods, and exposes the static _bossMusicTables dictionary to script code.
 * Register must run first. After that, each redirected call reads its arguments from the
 * interpreter stack, calls the real method, and writes any result back to the stack. The field
 * handlers read or replace the one shared static dictionary that the config class holds, so a
 * write from script code is seen by every caller.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Fish_Config_Binding_CfgGameMusic_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
            MethodBase method;
            FieldInfo field;
            Type[] args;
            Type type = typeof(global::Fish.Config.CfgGameMusic);
            // The empty argument array selects the parameterless LoadData overload; GetMethod
            // returns null if no such overload exists.
            args = new Type[] { };
            method = type.GetMethod("LoadData", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, LoadData_0);
            args = new Type[] { typeof(System.String) };
            method = type.GetMethod("GetMusicCfg", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetMusicCfg_1);

            // A static field is registered through the same calls as an instance field; its
            // handlers simply ignore `o`.
            field = type.GetField("_bossMusicTables", flag);
            app.RegisterCLRFieldGetter(field, get__bossMusicTables_0);
            app.RegisterCLRFieldSetter(field, set__bossMusicTables_0);
            app.RegisterCLRFieldBinding(field, CopyToStack__bossMusicTables_0, AssignFromStack__bossMusicTables_0);


        }


        /// <summary>
        /// LoadData takes no arguments and returns nothing, so the stack pointer is handed back
        /// unchanged.
        /// </summary>
        static StackObject* LoadData_0(ILIntepreter __intp, StackObject* __esp, ILRuntime.Other.UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;


            global::Fish.Config.CfgGameMusic.LoadData();

            return __esp;
        }

        /// <summary>
        /// The single string argument sits at `__esp - 1`, and the result is written back into that
        /// same slot. For example, with the stack top at slot 10, the argument is read from slot 9
        /// and the result is pushed into slot 9, so the height ends where it was before the
        /// argument was pushed.
        /// </summary>
        static StackObject* GetMusicCfg_1(ILIntepreter __intp, StackObject* __esp, ILRuntime.Other.UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            System.String flag = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            // Frees the argument slot, so the string's entry in the managed stack is released
            // before the result reuses that position.
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = global::Fish.Config.CfgGameMusic.GetMusicCfg(flag);

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }


        /// <summary>
        /// `o` is ignored because _bossMusicTables is static; every caller gets the same dictionary
        /// reference.
        /// </summary>
        static object get__bossMusicTables_0(ref object o)
        {
            return global::Fish.Config.CfgGameMusic._bossMusicTables;
        }

        static StackObject* CopyToStack__bossMusicTables_0(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = global::Fish.Config.CfgGameMusic._bossMusicTables;
            __ret = ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
            return __ret;
        }

        /// <summary>
        /// Replaces the whole shared dictionary rather than changing entries in it, so anyone
        /// holding the old reference keeps the old table.
        /// </summary>
        static void set__bossMusicTables_0(ref object o, object v)
        {
            global::Fish.Config.CfgGameMusic._bossMusicTables = (System.Collections.Generic.Dictionary<System.String, Fish.Config.CfgGameMusic.MusicData>)v;
        }

        static StackObject* AssignFromStack__bossMusicTables_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The stack value is converted with CheckCLRTypes and cast to the exact
            // Dictionary<string, MusicData> type; any other object throws InvalidCastException.
            System.Collections.Generic.Dictionary<System.String, Fish.Config.CfgGameMusic.MusicData> @_bossMusicTables = (System.Collections.Generic.Dictionary<System.String, Fish.Config.CfgGameMusic.MusicData>)typeof(System.Collections.Generic.Dictionary<System.String, Fish.Config.CfgGameMusic.MusicData>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            global::Fish.Config.CfgGameMusic._bossMusicTables = _bossMusicTables;
            return ptr_of_this_method;
        }



    }
}
