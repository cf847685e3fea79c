/*
 * Redirects calls from interpreted script code to ContentSizeFitter's verticalFit setter onto a
 * stub. The stub reads the FitMode from the top stack slot, then the ContentSizeFitter beneath it,
 * and frees both slots. It then sets the property and returns __esp - 2, because the setter yields
 * no value.
 */
using System;
using System.Reflection;

using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Other;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe class UnityEngine_UI_ContentSizeFitter_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public;
            MethodBase method;
            Type[] args;
            Type type = typeof(global::UnityEngine.UI.ContentSizeFitter);
            // The setter is found by its one FitMode parameter.
            args = new Type[]{typeof(UnityEngine.UI.ContentSizeFitter.FitMode)};
            method = type.GetMethod("set_verticalFit", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, set_verticalFit_0);
        }


        static StackObject* set_verticalFit_0(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ret = __esp - 2;
            StackObject* ptr_of_this_method;
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // The IsEnum and IsValueType flags tell CheckCLRTypes that the target is the FitMode
            // enum, so the object read from the stack is converted to that enum type before the
            // cast.
            global::UnityEngine.UI.ContentSizeFitter.FitMode @value = (global::UnityEngine.UI.ContentSizeFitter.FitMode)typeof(global::UnityEngine.UI.ContentSizeFitter.FitMode).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), Extensions.TypeFlags.IsEnum | Extensions.TypeFlags.IsValueType);
            __intp.Free(ptr_of_this_method);

            // The instance sits one slot below the value because it was pushed first.
            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            global::UnityEngine.UI.ContentSizeFitter instance_of_this_method = (global::UnityEngine.UI.ContentSizeFitter)typeof(global::UnityEngine.UI.ContentSizeFitter).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            instance_of_this_method.verticalFit = value;

            return ret;
        }
    }
}
