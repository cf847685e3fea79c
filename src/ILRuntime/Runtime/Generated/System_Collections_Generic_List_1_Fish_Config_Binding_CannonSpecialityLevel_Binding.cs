/*
 * Lets interpreted script code read a List<CannonSpecialityLevel> through the real CLR indexer and
 * Count. Register looks up each getter by name and exact parameter types and maps it to a static
 * handler. Each handler reads its arguments below __esp, resolves and frees the list slot, makes
 * the call, and leaves the result where the list reference was.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Other;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe class System_Collections_Generic_List_1_Fish_Config_Binding_CannonSpecialityLevel_Binding
    {
        public static unsafe void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly limits the lookup to members declared on List<T> itself, where both
            // getters are defined.
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            Type[] args;
            Type type = typeof(global::System.Collections.Generic.List<global::Fish.Config.CannonSpecialityLevel>);
            args = new Type[]{typeof(System.Int32)};
            method = type.GetMethod("get_Item", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_Item_0);
            args = new Type[]{};
            method = type.GetMethod("get_Count", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_Count_1);
        }


        static unsafe StackObject* get_Item_0(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // On entry the list sits at __esp-2 and the index at __esp-1; e.g. with __esp at slot
            // 10 the list is in 8 and the index in 9, and the element ends up in 8 with 9 as the
            // new top.
            var ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            var ptr_of_this_method_1 = ILIntepreter.Minus(__esp, 1);
            // The index is a primitive held in the slot's Value field, so it is read directly with
            // no object lookup.
            System.Int32 index = ptr_of_this_method_1->Value;
            var ptr_of_this_method_2 = ILIntepreter.Minus(__esp, 2);
            System.Collections.Generic.List<Fish.Config.CannonSpecialityLevel> instance_of_this_method = (System.Collections.Generic.List<Fish.Config.CannonSpecialityLevel>)typeof(System.Collections.Generic.List<Fish.Config.CannonSpecialityLevel>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_2, __domain, __mStack));
            __intp.Free(ptr_of_this_method_2);

            // An index outside 0..Count-1 makes List<T> throw ArgumentOutOfRangeException here,
            // after the list slot has already been freed.
            var result_of_this_method = instance_of_this_method[index];

            return ILIntepreter.PushObject(ptr_of_this_method, __mStack, result_of_this_method);
        }

        static unsafe StackObject* get_Count_1(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            var ptr_of_this_method_1 = ILIntepreter.Minus(__esp, 1);
            System.Collections.Generic.List<Fish.Config.CannonSpecialityLevel> instance_of_this_method = (System.Collections.Generic.List<Fish.Config.CannonSpecialityLevel>)typeof(System.Collections.Generic.List<Fish.Config.CannonSpecialityLevel>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_1, __domain, __mStack));
            __intp.Free(ptr_of_this_method_1);

            var result_of_this_method = instance_of_this_method.Count;

            // Count is stored as an Integer in the slot that held the list, and returning one past
            // it leaves exactly that value on the stack.
            ptr_of_this_method->ObjectType = ObjectTypes.Integer;
            ptr_of_this_method->Value = result_of_this_method;
            return ptr_of_this_method + 1;
        }
    }
}
