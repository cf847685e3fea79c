/*
 * Exposes Fish.UIToggleGroup.Refresh() to interpreted ILRuntime scripts. Register binds the
 * parameterless declared method to Refresh_0, which reads the instance from its single stack slot,
 * frees that slot, calls Refresh and returns __ret, leaving nothing on the stack.
 */
using System;
using System.Reflection;
using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using ILRuntime.Other;
using ILRuntime.CLR.Utils;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Fish_UIToggleGroup_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            MethodBase method;
            Type[] args;
            Type type = typeof(Fish.UIToggleGroup);
            args = new Type[]{};
            method = type.GetMethod("Refresh", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Refresh_0);


        }


        static StackObject* Refresh_0(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // With no arguments, the instance is the only slot consumed, so __ret and the instance
            // share __esp - 1.
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);


            StackObject* ptr_of_this_method;
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            Fish.UIToggleGroup instance_of_this_method = (Fish.UIToggleGroup)typeof(Fish.UIToggleGroup).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            instance_of_this_method.Refresh();

            return __ret;
        }
    }
}
