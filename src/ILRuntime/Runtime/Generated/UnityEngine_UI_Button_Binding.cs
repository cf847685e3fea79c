/*
 * Redirects calls from interpreted script code to Button's onClick getter to a stub, and gives the
 * domain a way to create Button arrays. The stub takes the Button from the top stack slot, frees
 * that slot, reads onClick, and pushes the result back into the same slot.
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
    unsafe class UnityEngine_UI_Button_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public;
            MethodBase method;
            Type[] args;
            Type type = typeof(global::UnityEngine.UI.Button);
            args = new Type[]{};
            method = type.GetMethod("get_onClick", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_onClick_0);
            // Registers a delegate that builds a Button[] of length s, so the interpreter can
            // create arrays of this CLR type when script code asks for them.
            app.RegisterCLRCreateArrayInstance(type, s => new global::UnityEngine.UI.Button[s]);
        }

        static StackObject* get_onClick_0(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // ret is the instance's own slot, so the call leaves the stack height unchanged.
            StackObject* ret = __esp - 1;
            StackObject* ptr_of_this_method;
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            global::UnityEngine.UI.Button instance_of_this_method = (global::UnityEngine.UI.Button)typeof(global::UnityEngine.UI.Button).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.onClick;

            object obj_result_of_this_method = result_of_this_method;
            return ILIntepreter.PushObject(ret, __mStack, obj_result_of_this_method);
        }
    }
}
