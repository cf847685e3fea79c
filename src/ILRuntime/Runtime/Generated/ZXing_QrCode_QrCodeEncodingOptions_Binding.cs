/*
 * Registers the parameterless QrCodeEncodingOptions constructor, so ILRuntime scripts create the
 * CLR options object directly. The handler pushes the new instance onto the interpreter stack, and
 * scripts can then size it through the EncodingOptions setter bindings.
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
    unsafe class ZXing_QrCode_QrCodeEncodingOptions_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;
            MethodBase method;
            Type[] args;
            Type type = typeof(global::ZXing.QrCode.QrCodeEncodingOptions);
            args = new Type[]{};
            // GetConstructor with an empty type list picks the no-argument constructor, and
            // DeclaredOnly keeps the search to this type.
            method = type.GetConstructor(flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Ctor_0);

        }


        static StackObject* Ctor_0(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // A constructor with no parameters consumes nothing, so the result lands at the
            // current top.
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);

            var result_of_this_method = new global::ZXing.QrCode.QrCodeEncodingOptions();

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }


    }
}
