/*
 * Hooks the static Fish.TouchEngine.Add and Remove, each taking one TouchListener, into ILRuntime
 * as redirections. Both redirections have the same shape. Each reads the listener from the top
 * slot, frees that slot and calls the CLR method. It then returns the slot the argument occupied,
 * since neither method returns a value.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using UnityEngine;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Other;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using Spine;
using Animation= Spine.Animation;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Fish_TouchEngine_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance | BindingFlags.DeclaredOnly;
            MethodBase method;
            Type[] args;
            Type type = typeof(global::Fish.TouchEngine);
            args = new Type[]{typeof(global::Fish.TouchListener)};
            method = type.GetMethod("Remove", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Remove_0);

            // Add is looked up with the same argument list as Remove, so the method name alone
            // decides which member is bound.
            args = new Type[]{typeof(global::Fish.TouchListener)};
            method = type.GetMethod("Add", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Add_1);



        }


        static StackObject* Remove_0(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // There is one argument and no return value, so __ret lands on the argument's own slot
            // at __esp - 1.
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // There is no IsDelegate flag here because the parameter is the TouchListener class,
            // which Fish_TouchListener_Binding constructs with new, not a delegate type.
            global::Fish.TouchListener @listener = (global::Fish.TouchListener)typeof(global::Fish.TouchListener).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);


            global::Fish.TouchEngine.Remove(@listener);

            return __ret;
        }

        static StackObject* Add_1(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // This mirrors Remove_0 exactly, except for the method called at the end.
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            global::Fish.TouchListener @listener = (global::Fish.TouchListener)typeof(global::Fish.TouchListener).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);


            global::Fish.TouchEngine.Add(@listener);

            return __ret;
        }



    }
}
