/*
 * Lets interpreted code construct Fish.GActionCallFunc from a Fish.GAction.CallBack delegate by
 * redirecting that one-argument constructor to Ctor_0. Ctor_0 builds the object natively and
 * pushes it back onto the interpreter stack.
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
    unsafe class Fish_GActionCallFunc_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            System.Type[] args;
            System.Type __type = typeof(global::Fish.GActionCallFunc);
            args = new Type[]{typeof(Fish.GAction.CallBack)};
            method = __type.GetConstructor(flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Ctor_0);
        }

        static StackObject* Ctor_0(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // The single argument sits at __esp - 1, and the new object is written over it, so the
            // call consumes one slot and produces one.
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // The IsDelegate flag tells CheckCLRTypes to treat the value as a delegate, so that a
            // delegate created by interpreted code can be converted to the CLR CallBack type.
            global::Fish.GAction.CallBack action = (global::Fish.GAction.CallBack)typeof(global::Fish.GAction.CallBack).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), ILRuntime.CLR.Utils.Extensions.TypeFlags.IsDelegate);
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = new global::Fish.GActionCallFunc(action);

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
    }
}
