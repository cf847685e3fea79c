/*
 * Binds four Fish.Timers members for ILRuntime: the inst getter, the instance Remove, and two
 * static Add overloads. Register finds each member by name and exact argument types, which is what
 * keeps the two Add overloads apart, and maps each to a redirection. Every redirection takes its
 * arguments from the interpreter stack, where the deepest slot holds the first parameter. It then
 * calls the CLR member and returns the new stack top.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using UnityEngine;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Other;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using Spine;
using Animation= Spine.Animation;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Fish_Timers_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance | BindingFlags.DeclaredOnly;
            MethodBase method;
            Type[] args;
            Type type = typeof(global::Fish.Timers);
            // Property getters are looked up by their accessor name, get_inst; the empty array
            // selects the overload with no parameters.
            args = new Type[]{};
            method = type.GetMethod("get_inst", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_inst_0);

            args = new Type[]{typeof(global::Fish.TimerCallback)};
            method = type.GetMethod("Remove", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Remove_1);
            args = new Type[]{typeof(System.Single), typeof(System.Int32), typeof(global::Fish.TimerCallback), typeof(System.Object)};
            method = type.GetMethod("Add", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Add_2);
            // The name is the same as in the previous lookup. Only this three-element signature,
            // without the trailing object, makes it resolve to the other Add.
            args = new Type[]{typeof(System.Single), typeof(System.Int32), typeof(global::Fish.TimerCallback)};
            method = type.GetMethod("Add", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Add_3);

        }


        /// <summary>
        /// This takes no arguments, so __ret equals __esp and the instance is pushed into the first
        /// free slot.
        /// </summary>
        static StackObject* get_inst_0(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);


            var result_of_this_method = global::Fish.Timers.inst;

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static StackObject* Remove_1(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // Two slots are consumed: the Timers instance at __esp - 2 and the callback at __esp -
            // 1. Remove returns nothing, so __ret points at the instance slot and the stack
            // shrinks by two.
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            global::Fish.TimerCallback @callback = (global::Fish.TimerCallback)typeof(global::Fish.TimerCallback).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), ILRuntime.CLR.Utils.Extensions.TypeFlags.IsDelegate);
            __intp.Free(ptr_of_this_method);

            // The instance is read after the argument because it was pushed first and lies
            // deepest.
            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            global::Fish.Timers instance_of_this_method = (global::Fish.Timers)typeof(global::Fish.Timers).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);


            instance_of_this_method.Remove(@callback);

            return __ret;
        }


        static StackObject* Add_2(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // The four arguments lie in push order: seconds at __esp - 4, count at __esp - 3,
            // callback at __esp - 2 and userdata at __esp - 1. __ret rewinds past all of them
            // because Add returns nothing.
            StackObject* __ret = ILIntepreter.Minus(__esp, 4);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            System.Object @userdata = (System.Object)typeof(System.Object).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            // This conversion passes the IsDelegate flag, like the one in Remove_1.
            global::Fish.TimerCallback @callback = (global::Fish.TimerCallback)typeof(global::Fish.TimerCallback).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), ILRuntime.CLR.Utils.Extensions.TypeFlags.IsDelegate);
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 3);
            // An int is held directly in the slot's Value field, so it is read without going
            // through the object list.
            System.Int32 @count = ptr_of_this_method->Value;

            ptr_of_this_method = ILIntepreter.Minus(__esp, 4);
            // The float is stored as its raw bits in the integer Value field. Taking the field's
            // address and reading it through float* reinterprets those bits, so 1.5f comes back as
            // 1.5 and not as the integer 1069547520.
            System.Single @seconds = *(float*)&ptr_of_this_method->Value;


            global::Fish.Timers.Add(@seconds, @count, @callback, @userdata);

            return __ret;
        }

        static StackObject* Add_3(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // Same layout as Add_2 without userdata: seconds at __esp - 3, count at __esp - 2,
            // callback at __esp - 1.
            StackObject* __ret = ILIntepreter.Minus(__esp, 3);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            global::Fish.TimerCallback @callback = (global::Fish.TimerCallback)typeof(global::Fish.TimerCallback).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), ILRuntime.CLR.Utils.Extensions.TypeFlags.IsDelegate);
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            System.Int32 @count = ptr_of_this_method->Value;

            ptr_of_this_method = ILIntepreter.Minus(__esp, 3);
            System.Single @seconds = *(float*)&ptr_of_this_method->Value;


            global::Fish.Timers.Add(@seconds, @count, @callback);

            return __ret;
        }



    }
}
