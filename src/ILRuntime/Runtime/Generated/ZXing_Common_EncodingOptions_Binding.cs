/*
 * Redirects the Width and Height setters of EncodingOptions for ILRuntime scripts, so scripted
 * code that sizes a barcode writes straight to the CLR options object. Both handlers take an Int32
 * from the top of the stack and the options instance from below it, assign the property and return
 * nothing.
 */
using System;
using System.Reflection;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using ILRuntime.CLR.Utils;
using ILRuntime.Other;

namespace ILRuntime.Runtime.Generated
{
    unsafe class ZXing_Common_EncodingOptions_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;
            MethodBase method;
            Type[] args;
            Type type = typeof(global::ZXing.Common.EncodingOptions);
            args = new Type[]{typeof(System.Int32)};
            // Setters are found by their accessor names, set_Width and set_Height, each with a
            // single Int32 parameter.
            method = type.GetMethod("set_Width", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, set_Width_0);
            args = new Type[]{typeof(System.Int32)};
            method = type.GetMethod("set_Height", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, set_Height_1);

        }

        static StackObject* set_Width_0(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // The instance and the value take two slots; after the void setter the top is the
            // instance slot.
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // An Int32 is held inline in the slot's Value field, so it is read directly, with no
            // conversion and no Free.
            System.Int32 @value = ptr_of_this_method->Value;

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            global::ZXing.Common.EncodingOptions instance_of_this_method = (global::ZXing.Common.EncodingOptions)typeof(global::ZXing.Common.EncodingOptions).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            // There is no range check here; any int, zero or negative included, is passed to the
            // property unchanged.
            instance_of_this_method.Width = value;

            return __ret;
        }

        static StackObject* set_Height_1(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            System.Int32 @value = ptr_of_this_method->Value;

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            global::ZXing.Common.EncodingOptions instance_of_this_method = (global::ZXing.Common.EncodingOptions)typeof(global::ZXing.Common.EncodingOptions).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            // Same stack layout and steps as set_Width, writing Height instead.
            instance_of_this_method.Height = value;

            return __ret;
        }



    }
}
