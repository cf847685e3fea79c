/*
 * Redirects interpreted calls to the Fish.Framework4Unity Instance and sdkInterface property
 * getters to static stubs. Each stub calls the real getter and pushes the result onto the
 * interpreter stack. Register must run before interpreted code uses these properties.
 */
using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Other;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Fish;
namespace ILRuntime.Runtime.Generated
{
    unsafe class Fish_Framework4Unity_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            System.Type[] args;
            System.Type __type = typeof(global::Fish.Framework4Unity);
            args = new Type[]{};
            method = __type.GetMethod("get_Instance", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_Instance_0);
            args = new Type[]{};
            method = __type.GetMethod("get_sdkInterface", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_sdkInterface_1);
        }

        /// <summary>
        /// This getter is static and takes no arguments, so __ret equals __esp and the result is
        /// pushed on top of the current stack.
        /// </summary>
        static StackObject* get_Instance_0(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);

            var result_of_this_method = global::Fish.Framework4Unity.Instance;

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static StackObject* get_sdkInterface_1(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // The only stack entry is the instance (this) at __esp - 1. __ret points at that same
            // slot, so the returned value replaces it and the stack ends one entry high, as a
            // getter call should.
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            global::Fish.Framework4Unity instance_of_this_method = (global::Fish.Framework4Unity)typeof(global::Fish.Framework4Unity).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            // The slot is freed after the instance is taken out of it, so PushObject can reuse it
            // for the result.
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.sdkInterface;

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
    }
}
