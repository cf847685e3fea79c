/*
 * Lets interpreted code iterate a Dictionary that maps (int, int) pairs to float values by sending
 * its struct Enumerator's get_Current and MoveNext to the handlers here. Each handler unboxes a
 * copy of the enumerator from the this slot and makes the real call on that copy. It then hands
 * the copy to WriteBackInstance, which stores it back at the stack object, field, static field or
 * array element the slot refers to. This copy-and-store cycle is what lets successive MoveNext
 * calls move forward instead of starting again from the same stored state.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

using ILRuntime.CLR.TypeSystem;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Other;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe internal class System_Collections_Generic_Dictionary_2_ValueTuple_2_Int32_Int32_Single_Binding_Enumerator_Binding
    {
        public static unsafe void Register(global::ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public;
            MethodBase method;
            Type[] args;
            Type type = typeof(global::System.Collections.Generic.Dictionary<global::System.ValueTuple<System.Int32, System.Int32>, Single>.Enumerator);
            args = new Type[]{};
            method = type.GetMethod("get_Current", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_Current_0);
            args = new Type[]{};
            method = type.GetMethod("MoveNext", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, MoveNext_1);

            // Registers a factory for a default Enumerator of this type; an enumerator made this
            // way belongs to no dictionary.
            app.RegisterCLRCreateDefaultInstance(type, () => new global::System.Collections.Generic.Dictionary<global::System.ValueTuple<System.Int32, System.Int32>, Single>.Enumerator());
        }

        /// <summary>
        /// Writes the changed enumerator back to the location the caller's this slot names; it has
        /// to run after each call on the copy.
        /// </summary>
        static void WriteBackInstance(global::ILRuntime.Runtime.Enviorment.AppDomain __domain, global::ILRuntime.Runtime.Stack.StackObject* ptr_of_this_method, global::ILRuntime.Other.UncheckedList<object> __mStack, ref global::System.Collections.Generic.Dictionary<global::System.ValueTuple<System.Int32, System.Int32>, Single>.Enumerator instance_of_this_method)
        {
            // Follows any chain of references to reach the slot the struct was actually loaded
            // from.
            ptr_of_this_method = ILIntepreter.GetObjectAndResolveReference(ptr_of_this_method);
            switch(ptr_of_this_method->ObjectType)
            {
                case ILRuntime.Runtime.Stack.ObjectTypes.Object:
                    {
                        // The boxed enumerator lives in __mStack at index Value, and the
                        // assignment replaces it with a fresh box of the updated copy.
                        __mStack[ptr_of_this_method->Value] = instance_of_this_method;
                    }
                    break;
                case ILRuntime.Runtime.Stack.ObjectTypes.FieldReference:
                    {
                        // Value picks the owner object and ValueLow the field. Interpreted owners
                        // take the value through their indexer, and CLR owners through their
                        // CLRType's field setter.
                        var ___obj = __mStack[ptr_of_this_method->Value];
                        if(___obj is ILTypeInstance)
                        {
                            ((ILTypeInstance)___obj)[ptr_of_this_method->ValueLow] = instance_of_this_method;
                        }
                        else
                        {
                            var t = __domain.GetType(___obj.GetType()) as CLRType;
                            t.SetFieldValue(ptr_of_this_method->ValueLow, ref ___obj, instance_of_this_method);
                        }
                    }
                    break;
                case ILRuntime.Runtime.Stack.ObjectTypes.StaticFieldReference:
                    {
                        // For a static field, Value is a type id and ValueLow is the field index.
                        var t = __domain.GetType(ptr_of_this_method->Value);
                        if(t is ILType)
                        {
                            ((ILType)t).StaticInstance[ptr_of_this_method->ValueLow] = instance_of_this_method;
                        }
                        else
                        {
                            ((CLRType)t).SetStaticFieldValue(ptr_of_this_method->ValueLow, instance_of_this_method);
                        }
                    }
                    break;
                 case ILRuntime.Runtime.Stack.ObjectTypes.ArrayReference:
                    {
                        // The array is found in __mStack at index Value and the element at
                        // ValueLow. Any slot kind not listed gets no write-back.
                        var instance_of_arrayReference = __mStack[ptr_of_this_method->Value] as global::System.Collections.Generic.Dictionary<global::System.ValueTuple<System.Int32, System.Int32>, Single>.Enumerator[];
                        instance_of_arrayReference[ptr_of_this_method->ValueLow] = instance_of_this_method;
                    }
                    break;
            }
        }

        /// <summary>
        /// Uses the single this slot at esp-1. The KeyValuePair&lt;(int, int), float&gt; taken from
        /// Current is pushed into that slot after the enumerator has been written back.
        /// </summary>
        static StackObject* get_Current_0(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            StackObject* ptr_of_this_method;
            global::System.Collections.Generic.Dictionary<global::System.ValueTuple<System.Int32, System.Int32>, Single>.Enumerator instance_of_this_method;

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILIntepreter.GetObjectAndResolveReference(ptr_of_this_method);
            // The cast unboxes a copy, so the call changes only this local until WriteBackInstance
            // runs.
            instance_of_this_method = (global::System.Collections.Generic.Dictionary<global::System.ValueTuple<System.Int32, System.Int32>, Single>.Enumerator)typeof(global::System.Collections.Generic.Dictionary<global::System.ValueTuple<System.Int32, System.Int32>, Single>.Enumerator).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack), ILRuntime.CLR.Utils.Extensions.TypeFlags.IsValueType);

            var result_of_this_method = instance_of_this_method.Current;

            // The unresolved slot is passed on because WriteBackInstance does its own resolving,
            // and this slot is the one that gets freed.
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            WriteBackInstance(__domain, ptr_of_this_method, __mStack, ref instance_of_this_method);
            __intp.Free(ptr_of_this_method);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Reads the enumerator, advances it, and writes it back before freeing the this slot. The
        /// bool is stored as Integer 1 or 0 in that slot, and the handler returns one past it.
        /// </summary>
        static StackObject* MoveNext_1(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            StackObject* ptr_of_this_method;
            global::System.Collections.Generic.Dictionary<global::System.ValueTuple<System.Int32, System.Int32>, Single>.Enumerator instance_of_this_method;

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILIntepreter.GetObjectAndResolveReference(ptr_of_this_method);
            instance_of_this_method = (global::System.Collections.Generic.Dictionary<global::System.ValueTuple<System.Int32, System.Int32>, Single>.Enumerator)typeof(global::System.Collections.Generic.Dictionary<global::System.ValueTuple<System.Int32, System.Int32>, Single>.Enumerator).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack), ILRuntime.CLR.Utils.Extensions.TypeFlags.IsValueType);

            // Returns false after the last entry. It throws InvalidOperationException if the
            // dictionary has been changed since the enumerator was created.
            var result_of_this_method = instance_of_this_method.MoveNext();

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            WriteBackInstance(__domain, ptr_of_this_method, __mStack, ref instance_of_this_method);
            __intp.Free(ptr_of_this_method);

            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method ? 1 : 0;
            return __ret + 1;
        }
    }
}
