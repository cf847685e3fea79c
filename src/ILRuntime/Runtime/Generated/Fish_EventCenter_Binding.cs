/*
 * Redirects four static methods of Fish.EventCenter (Trigger, Listen, Ignore and Post) so that
 * calls from interpreted code run the CLR methods directly. Each redirection has the same shape.
 * It reads the two arguments off the interpreter stack, last one first, converts each to its CLR
 * type and frees its slot. It then calls the method and returns the stack pointer where the first
 * argument was. Trigger and Post take an event id and an object array, while Listen and Ignore
 * take an event id and an Action<object[]> handler.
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
    unsafe class Fish_EventCenter_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // Each lookup passes an exact parameter list, so GetMethod matches only the overload
            // that takes a string followed by that second type.
            BindingFlags flag = System.Reflection.BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            Type[] args;
            Type type = typeof(global::Fish.EventCenter);
            args = new Type[]{typeof(System.String), typeof(System.Object[])};
            method = type.GetMethod("Trigger", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Trigger_0);
            args = new Type[]{typeof(System.String), typeof(System.Action<System.Object[]>)};
            method = type.GetMethod("Listen", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Listen_1);
            args = new Type[]{typeof(System.String), typeof(System.Action<System.Object[]>)};
            method = type.GetMethod("Ignore", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Ignore_2);
            args = new Type[]{typeof(System.String), typeof(System.Object[])};
            method = type.GetMethod("Post", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Post_3);
        }


        static StackObject* Trigger_0(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // The two arguments sit in the slots at __esp - 2 and __esp - 1. Because Trigger
            // returns nothing, the result pointer is the first argument's slot, which pops both
            // arguments without pushing anything. For example, with __esp at slot 10, args is at
            // 9, eventId is at 8, and 8 is returned.
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            // Arguments are read in reverse because the last one pushed is nearest __esp. Each
            // slot is freed right after its value is taken, so the interpreter can release what
            // the slot held.
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            System.Object[] @args = (System.Object[])typeof(System.Object[]).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            System.String @eventId = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            global::Fish.EventCenter.Trigger(@eventId, @args);

            return __ret;
        }

        static StackObject* Listen_1(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // The IsDelegate flag tells CheckCLRTypes that the value is a delegate, so a delegate
            // made in interpreted code can be turned into a System.Action<object[]> before it
            // reaches Listen.
            System.Action<System.Object[]> @action = (System.Action<System.Object[]>)typeof(System.Action<System.Object[]>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), Extensions.TypeFlags.IsDelegate);
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            System.String @eventId = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            global::Fish.EventCenter.Listen(@eventId, @action);

            return __ret;
        }

        static StackObject* Ignore_2(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // The handler goes through the same delegate conversion as in Listen before Ignore is
            // called with it.
            System.Action<System.Object[]> @handler = (System.Action<System.Object[]>)typeof(System.Action<System.Object[]>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), Extensions.TypeFlags.IsDelegate);
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            System.String @eventId = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            global::Fish.EventCenter.Ignore(@eventId, @handler);

            return __ret;
        }

        static StackObject* Post_3(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // Same layout as Trigger: eventId is at __esp - 2 and args at __esp - 1, and nothing
            // is pushed for the void result.
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            System.Object[] @args = (System.Object[])typeof(System.Object[]).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            System.String @eventId = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            global::Fish.EventCenter.Post(@eventId, @args);

            return __ret;
        }


    }
}
