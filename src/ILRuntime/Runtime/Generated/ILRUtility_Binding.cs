/*
 * Redirects interpreted calls to the static ILRUtility.SaveVideoToGallery(String, String, String,
 * Action<Boolean, String>) to a handler that reads its four arguments off the interpreter stack
 * and calls it directly. There is no instance slot, so the arguments are taken top-down from
 * callback back to filePath and then passed in their declared order. The method's result goes back
 * to the script as an Integer slot.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using ILRuntime.CLR.Method;
using ILRuntime.Runtime;
using ILRuntime.Other;
using UnityEngine;
using ILRuntime.CLR.Utils;
using TypeFlags = ILRuntime.CLR.Utils.Extensions.TypeFlags;
namespace ILRuntime.Runtime.Generated
{
    unsafe class ILRUtility_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            Type[] args;
            Type type = typeof(global::ILRUtility);
            args = new Type[]{typeof(System.String), typeof(System.String), typeof(System.String), typeof(System.Action<System.Boolean, System.String>)};
            method = type.GetMethod("SaveVideoToGallery", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, SaveVideoToGallery_3_00);
        }

        static StackObject* SaveVideoToGallery_3_00(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // For a static call with four arguments, esp-4 holds filePath, the first argument
            // pushed, and esp-1 holds the callback, so __ret at esp-4 puts the result where
            // filePath was.
            StackObject* __ret = ILIntepreter.Minus(__esp, 4);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // TypeFlags.IsDelegate marks the target as a delegate type for CheckCLRTypes, so the
            // slot's object can be turned into the CLR Action<Boolean, String>.
            System.Action<System.Boolean, System.String> @callback = (System.Action<System.Boolean, System.String>)typeof(System.Action<System.Boolean, System.String>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), TypeFlags.IsDelegate);
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            System.String @albumName = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), TypeFlags.Null);
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 3);
            System.String @fileName = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), TypeFlags.Null);
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 4);
            System.String @filePath = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), TypeFlags.Null);
            __intp.Free(ptr_of_this_method);


            // Every argument slot has been freed by this point, so the values live only in these
            // locals.
            var result_of_this_method = global::ILRUtility.SaveVideoToGallery(@filePath, @fileName, @albumName, @callback);

            __ret->ObjectType = ObjectTypes.Integer;
            // The result is written as the slot's Integer value, and returning __ret + 1 leaves
            // exactly one slot for it above the caller's stack.
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }


    }
}
