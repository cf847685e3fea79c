/*
 * Exposes the static bool field ILRManager.IsValid to interpreted scripts. Register installs boxed
 * get/set handlers and stack handlers that store the bool as an Integer 1 or 0.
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
namespace ILRuntime.Runtime.Generated
{
    unsafe class ILRManager_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            FieldInfo field;
            Type type = typeof(global::ILRManager);

            field = type.GetField("IsValid", flag);
            app.RegisterCLRFieldGetter(field, get_IsValid_0);
            app.RegisterCLRFieldSetter(field, set_IsValid_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_IsValid_0, AssignFromStack_IsValid_0);


        }


        /// <summary>
        /// o is ignored because IsValid is static.
        /// </summary>
        static object get_IsValid_0(ref object o)
        {
            return global::ILRManager.IsValid;
        }
        static StackObject* CopyToStack_IsValid_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = global::ILRManager.IsValid;
            // The bool is pushed as an Integer slot, true as 1 and false as 0.
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method ? 1 : 0;
            return __ret + 1;
        }
        static void set_IsValid_0(ref object o, object v)
        {
            // Unboxing throws InvalidCastException for a non-bool and NullReferenceException for
            // null.
            global::ILRManager.IsValid = (System.Boolean)v;
        }
        static StackObject* AssignFromStack_IsValid_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Only a slot holding exactly 1 reads as true, so 0 or 2 both store false.
            global::ILRManager.IsValid = ptr_of_this_method->Value == 1;
            return ptr_of_this_method;
        }


    }
}
