/*
 * Maps CanvasScaler's referenceResolution getter and setter, as called from interpreted script
 * code, onto stubs that work on the interpreter's stack. Because the property is a Vector2 struct,
 * both stubs first check for a registered Vector2 binder. With a binder, the value is written to
 * or read from the stack slot directly; without one, it goes through a boxed object and
 * CheckCLRTypes. The getter replaces the instance slot with the result, while the setter consumes
 * the value and instance slots and returns nothing.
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
    unsafe class UnityEngine_UI_CanvasScaler_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public;
            MethodBase method;
            Type[] args;
            Type type = typeof(global::UnityEngine.UI.CanvasScaler);
            args = new Type[]{};
            method = type.GetMethod("get_referenceResolution", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_referenceResolution_0);
            args = new Type[]{typeof(UnityEngine.Vector2)};
            method = type.GetMethod("set_referenceResolution", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, set_referenceResolution_1);
        }

        static StackObject* get_referenceResolution_0(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // __ret and ptr_of_this_method point at the same slot, the instance's, which the
            // result then overwrites.
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            global::UnityEngine.UI.CanvasScaler instance_of_this_method = (global::UnityEngine.UI.CanvasScaler)typeof(global::UnityEngine.UI.CanvasScaler).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.referenceResolution;

            if (CLRBindings.s_UnityEngine_Vector2_Binding_Binder != null)
            {
                // The binder writes the Vector2 into the __ret slot without boxing. The new top is
                // not taken from this call, so the code adds the one slot itself and returns __ret
                // + 1.
                CLRBindings.s_UnityEngine_Vector2_Binding_Binder.PushValue(ref result_of_this_method, __intp, __ret, __mStack);
                return __ret + 1;
            }
            // Fallback when no binder is registered: the struct is boxed and pushed as an object.
            object obj_result_of_this_method = result_of_this_method;
            return ILIntepreter.PushObject(__ret, __mStack, obj_result_of_this_method);
        }

        static StackObject* set_referenceResolution_1(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ret = __esp - 2;
            StackObject* ptr_of_this_method;
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // The value starts default-initialised so that ParseValue can fill it through ref.
            UnityEngine.Vector2 value = new UnityEngine.Vector2();
            if (CLRBindings.s_UnityEngine_Vector2_Binding_Binder != null)
            {
                CLRBindings.s_UnityEngine_Vector2_Binding_Binder.ParseValue(ref value, __intp, ptr_of_this_method, __mStack, true);
            }
            else
            {
                value =(UnityEngine.Vector2)typeof(UnityEngine.Vector2).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
                // Only this branch frees the value slot explicitly; the binder branch passes true
                // as its last argument instead.
                __intp.Free(ptr_of_this_method);
            }

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            global::UnityEngine.UI.CanvasScaler instance_of_this_method = (global::UnityEngine.UI.CanvasScaler)typeof(global::UnityEngine.UI.CanvasScaler).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            instance_of_this_method.referenceResolution = value;

            return ret;
        }
    }
}
