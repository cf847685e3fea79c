/*
 * Redirects interpreted calls to the static methods Fish.GActionManager.Run(GameObject, GAction)
 * and StopAll(GameObject) to stubs. Each stub pops its arguments off the interpreter stack and
 * calls the real method. Both methods return nothing, so each stub returns the stack pointer
 * lowered by its argument count without pushing a result.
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
    unsafe class Fish_GActionManager_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            System.Type[] args;
            System.Type __type = typeof(global::Fish.GActionManager);
            args = new Type[]{typeof(UnityEngine.GameObject), typeof(Fish.GAction)};
            method = __type.GetMethod("Run", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Run_0);
            args = new Type[]{typeof(UnityEngine.GameObject)};
            method = __type.GetMethod("StopAll", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, StopAll_1);
        }

        static StackObject* Run_0(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // Arguments are pushed in call order, so the last one, action, is at __esp - 1 and go
            // is at __esp - 2. Returning __esp - 2 removes both.
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            global::Fish.GAction @action = (global::Fish.GAction)typeof(global::Fish.GAction).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            // Each slot is freed right after its value is read, so the interpreter stack no longer
            // holds the argument when Run executes.
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            UnityEngine.GameObject go = (UnityEngine.GameObject)typeof(UnityEngine.GameObject).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            global::Fish.GActionManager.Run(go, @action);

            return __ret;
        }

        static StackObject* StopAll_1(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // StopAll takes one argument, at __esp - 1. Returning that slot pops the argument with
            // nothing pushed in its place.
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            UnityEngine.GameObject go = (UnityEngine.GameObject)typeof(UnityEngine.GameObject).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            global::Fish.GActionManager.StopAll(go);

            return __ret;
        }
    }
}
