/*
 * Redirects three members of the Color32[] form of BarcodeWriterGeneric for ILRuntime scripts: the
 * Format and Options setters and Write. Scripts set a barcode format and encoding options on a
 * writer instance, then call Write with the text and receive the pixel array. Each handler takes
 * its argument from the top of the interpreter stack and the writer instance from just below it,
 * and calls the CLR member. It then writes either nothing or the result into the instance slot.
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
    unsafe class ZXing_BarcodeWriterGeneric_1_Color32_Array_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;
            MethodBase method;
            Type[] args;
            Type type = typeof(global::ZXing.BarcodeWriterGeneric<global::UnityEngine.Color32[]>);
            args = new Type[]{typeof(global::ZXing.BarcodeFormat)};
            // Property setters are looked up by their compiled accessor names, set_Format and
            // set_Options, each taking the property's type as its one argument.
            method = type.GetMethod("set_Format", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, set_Format_0);
            args = new Type[]{typeof(global::ZXing.Common.EncodingOptions)};
            method = type.GetMethod("set_Options", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, set_Options_1);
            args = new Type[]{typeof(System.String)};
            method = type.GetMethod("Write", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Write_2);

        }

        static StackObject* set_Format_0(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // Two slots are consumed, the instance and the value; the setter returns nothing, so
            // after the call the top is where the instance was.
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // The flags mark BarcodeFormat as an enum value type, so CheckCLRTypes converts the
            // stored value into that enum.
            global::ZXing.BarcodeFormat @value = (global::ZXing.BarcodeFormat)typeof(global::ZXing.BarcodeFormat).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), ILRuntime.CLR.Utils.Extensions.TypeFlags.IsEnum | ILRuntime.CLR.Utils.Extensions.TypeFlags.IsValueType);
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            global::ZXing.BarcodeWriterGeneric<global::UnityEngine.Color32[]> instance_of_this_method = (global::ZXing.BarcodeWriterGeneric<global::UnityEngine.Color32[]>)typeof(global::ZXing.BarcodeWriterGeneric<global::UnityEngine.Color32[]>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            instance_of_this_method.Format = value;

            return __ret;
        }

        static StackObject* set_Options_1(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // EncodingOptions is a reference type, so it is converted without extra flags and its
            // slot is freed in the same way as the instance's.
            global::ZXing.Common.EncodingOptions @value = (global::ZXing.Common.EncodingOptions)typeof(global::ZXing.Common.EncodingOptions).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            global::ZXing.BarcodeWriterGeneric<global::UnityEngine.Color32[]> instance_of_this_method = (global::ZXing.BarcodeWriterGeneric<global::UnityEngine.Color32[]>)typeof(global::ZXing.BarcodeWriterGeneric<global::UnityEngine.Color32[]>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            instance_of_this_method.Options = value;

            return __ret;
        }

        static StackObject* Write_2(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // The Color32 array that Write returns replaces both the text argument and the
            // instance, two slots below the top.
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            System.String contents = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            global::ZXing.BarcodeWriterGeneric<global::UnityEngine.Color32[]> instance_of_this_method = (global::ZXing.BarcodeWriterGeneric<global::UnityEngine.Color32[]>)typeof(global::ZXing.BarcodeWriterGeneric<global::UnityEngine.Color32[]>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            // Encoding uses whatever Format and Options were set earlier on this same instance;
            // the handler passes only the text.
            var result_of_this_method = instance_of_this_method.Write(contents);

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }



    }
}
