/*
 * Connects the static members of Fish.View to the ILRuntime interpreter, so that script code
 * calling them runs the handlers below instead of a reflective call. Register looks up the
 * property getters and SetOrientation by exact signature and binds each one to a handler. Each
 * handler reads its arguments from the interpreter's evaluation stack, calls the real member, and
 * writes any result back at the slot where the arguments began.
 */
using System;
using System.Reflection;


using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Fish_View_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly limits lookup to members declared on Fish.View itself, not inherited
            // ones. Static and Instance together let one set of flags serve both kinds of member.
            BindingFlags flag = BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance;
            MethodBase method;
            Type[] args;
            Type type = typeof(Fish.View);

            args = new Type[]{};
            // A property is found through its accessor name, get_IsPortrait, with an empty
            // argument list, so the parameterless getter is chosen.
            method = type.GetMethod("get_IsPortrait", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_IsPortrait_0);

            args = new Type[]{};
            method = type.GetMethod("get_UIWidth", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_UIWidth_1);

            args = new Type[]{};
            method = type.GetMethod("get_UIHeight", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_UIHeight_2);

            args = new Type[]{};
            method = type.GetMethod("get_UIWidthHD", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_UIWidthHD_3);

            args = new Type[]{};
            method = type.GetMethod("get_UIHeightHD", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_UIHeightHD_4);

            // The parameter types must match SetOrientation's declaration exactly; GetMethod
            // returns null when no overload takes two Boolean parameters.
            args = new Type[]{typeof(System.Boolean), typeof(System.Boolean)};
            method = type.GetMethod("SetOrientation", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, SetOrientation_5);


        }


        /// <summary>
        /// With no arguments, subtracting zero from __esp leaves __ret at the first free slot, and
        /// the result is written there.
        /// </summary>
        static StackObject* get_IsPortrait_0(ILIntepreter __intp, StackObject* __esp, ILRuntime.Other.UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);

            var result_of_this_method = Fish.View.IsPortrait;

            // The interpreter stack has no separate Boolean slot type, so the flag is stored as an
            // Integer: 1 for true, 0 for false.
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method ? 1 : 0;
            // Returning the slot after the result tells the interpreter that the stack grew by one
            // value.
            return __ret + 1;
        }

        /// <summary>
        /// This follows the same pattern as get_IsPortrait, except that the returned value is
        /// stored in the Integer slot directly, with no conversion.
        /// </summary>
        static StackObject* get_UIWidth_1(ILIntepreter __intp, StackObject* __esp, ILRuntime.Other.UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);

            var result_of_this_method = Fish.View.UIWidth;

            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        static StackObject* get_UIHeight_2(ILIntepreter __intp, StackObject* __esp, ILRuntime.Other.UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);

            var result_of_this_method = Fish.View.UIHeight;

            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        /// <summary>
        /// The HD dimensions are returned in the same way as UIWidth and UIHeight.
        /// </summary>
        static StackObject* get_UIWidthHD_3(ILIntepreter __intp, StackObject* __esp, ILRuntime.Other.UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);

            var result_of_this_method = Fish.View.UIWidthHD;

            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        static StackObject* get_UIHeightHD_4(ILIntepreter __intp, StackObject* __esp, ILRuntime.Other.UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);

            var result_of_this_method = Fish.View.UIHeightHD;

            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        static StackObject* SetOrientation_5(ILIntepreter __intp, StackObject* __esp, ILRuntime.Other.UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // Both arguments are consumed. __ret points at the first argument's slot, and
            // returning it unchanged shrinks the stack by two with nothing pushed, because
            // SetOrientation returns void.
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            // Arguments sit in declaration order, so arg1 is one slot below __esp and arg0 is two
            // below. For SetOrientation(true, false), the slot at __esp-2 holds 1 and the one at
            // __esp-1 holds 0.
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // Only a stored value of exactly 1 reads as true; 0 or any other integer reads as
            // false.
            System.Boolean @arg1 = ptr_of_this_method->Value == 1;
            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            System.Boolean @arg0 = ptr_of_this_method->Value == 1;

            Fish.View.SetOrientation(@arg0, @arg1);

            return __ret;
        }



    }
}
