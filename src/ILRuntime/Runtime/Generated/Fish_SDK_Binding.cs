/*
 * Lets interpreted ILRuntime code call the static Fish.SDK.GetConn directly. Register looks the
 * method up by its exact parameter list and installs GetConn_0 as its redirection. GetConn_0 then
 * takes the callback off the interpreter stack and calls the real method with it.
 */
using System;
using System.Reflection;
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
    unsafe class Fish_SDK_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance | BindingFlags.DeclaredOnly;
            MethodBase method;
            Type[] args;
            Type type = typeof(global::Fish.SDK);
            args = new Type[]{typeof(global::System.Action<System.Int32, System.String>)};
            method = type.GetMethod("GetConn", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetConn_0);


        }


        /// <summary>
        /// The one argument sits at __esp - 1. GetConn returns nothing, so __ret is that same slot:
        /// the stack top drops back by one and no value is pushed.
        /// </summary>
        static StackObject* GetConn_0(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // The IsDelegate flag tells CheckCLRTypes to treat this as a delegate conversion into
            // Action<int, string>, not a plain object cast.
            global::System.Action<System.Int32, System.String> @callback = (System.Action<System.Int32, System.String>)typeof(global::System.Action<System.Int32, System.String>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), ILRuntime.CLR.Utils.Extensions.TypeFlags.IsDelegate);
            __intp.Free(ptr_of_this_method);


            global::Fish.SDK.GetConn(@callback);

            return __ret;
        }



    }
}
