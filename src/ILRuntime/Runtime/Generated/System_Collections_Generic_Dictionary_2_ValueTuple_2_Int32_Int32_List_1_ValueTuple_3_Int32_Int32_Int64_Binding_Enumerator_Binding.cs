/*
 * Lets interpreted code walk a Dictionary that maps (int, int) pairs to List<(int, int, long)>
 * values through its struct Enumerator, by sending get_Current and MoveNext to the handlers here.
 * The enumerator is a value type, so each handler unboxes a copy of it, makes the real call on
 * that copy, and then passes the copy to WriteBackInstance. WriteBackInstance stores it back
 * wherever the caller's this slot points: a stack object, an instance field, a static field or an
 * array element. Without that write-back the stored enumerator would never advance between calls.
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
    unsafe internal class System_Collections_Generic_Dictionary_2_ValueTuple_2_Int32_Int32_List_1_ValueTuple_3_Int32_Int32_Int64_Binding_Enumerator_Binding
    {
        public static unsafe void Register(global::ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public;
            MethodBase method;
            Type[] args;
            Type type = typeof(global::System.Collections.Generic.Dictionary<global::System.ValueTuple<System.Int32, System.Int32>, global::System.Collections.Generic.List<global::System.ValueTuple<System.Int32, System.Int32, System.Int64>>>.Enumerator);
            args = new Type[]{};
            method = type.GetMethod("get_Current", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_Current_0);
            args = new Type[]{};
            method = type.GetMethod("MoveNext", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, MoveNext_1);

            // Registers a factory that returns a default Enumerator for this type; an enumerator
            // made this way is not tied to any dictionary.
            app.RegisterCLRCreateDefaultInstance(type, () => new global::System.Collections.Generic.Dictionary<global::System.ValueTuple<System.Int32, System.Int32>, global::System.Collections.Generic.List<global::System.ValueTuple<System.Int32, System.Int32, System.Int64>>>.Enumerator());
        }

        /// <summary>
        /// Stores the updated enumerator back through the this slot; it is called after each call
        /// that may change the struct.
        /// </summary>
        static void WriteBackInstance(global::ILRuntime.Runtime.Enviorment.AppDomain __domain, global::ILRuntime.Runtime.Stack.StackObject* ptr_of_this_method, global::ILRuntime.Other.UncheckedList<object> __mStack, ref global::System.Collections.Generic.Dictionary<global::System.ValueTuple<System.Int32, System.Int32>, global::System.Collections.Generic.List<global::System.ValueTuple<System.Int32, System.Int32, System.Int64>>>.Enumerator instance_of_this_method)
        {
            // The this slot may be a reference to another slot, and resolving it finds the
            // location the struct was read from.
            ptr_of_this_method = ILIntepreter.GetObjectAndResolveReference(ptr_of_this_method);
            switch(ptr_of_this_method->ObjectType)
            {
                case ILRuntime.Runtime.Stack.ObjectTypes.Object:
                    {
                        // An Object slot keeps its boxed struct in __mStack at index Value, so the
                        // updated copy is boxed again into that entry.
                        __mStack[ptr_of_this_method->Value] = instance_of_this_method;
                    }
                    break;
                case ILRuntime.Runtime.Stack.ObjectTypes.FieldReference:
                    {
                        // Value indexes the owner object and ValueLow the field. Interpreted
                        // owners are set through their indexer and CLR owners through their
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
                        // Here Value is a type id rather than an index into __mStack.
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
                        // Value is the index of the array in __mStack and ValueLow is the element
                        // index. Any slot kind not listed here is left unchanged.
                        var instance_of_arrayReference = __mStack[ptr_of_this_method->Value] as global::System.Collections.Generic.Dictionary<global::System.ValueTuple<System.Int32, System.Int32>, global::System.Collections.Generic.List<global::System.ValueTuple<System.Int32, System.Int32, System.Int64>>>.Enumerator[];
                        instance_of_arrayReference[ptr_of_this_method->ValueLow] = instance_of_this_method;
                    }
                    break;
            }
        }

        /// <summary>
        /// The this slot at esp-1 is the only slot this handler uses. Current is read, the
        /// enumerator is written back, and the KeyValuePair result takes the this slot's place.
        /// </summary>
        static StackObject* get_Current_0(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            StackObject* ptr_of_this_method;
            global::System.Collections.Generic.Dictionary<global::System.ValueTuple<System.Int32, System.Int32>, global::System.Collections.Generic.List<global::System.ValueTuple<System.Int32, System.Int32, System.Int64>>>.Enumerator instance_of_this_method;

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILIntepreter.GetObjectAndResolveReference(ptr_of_this_method);
            // The unboxing cast makes a copy, so the call below changes only this local until it
            // is written back.
            instance_of_this_method = (global::System.Collections.Generic.Dictionary<global::System.ValueTuple<System.Int32, System.Int32>, global::System.Collections.Generic.List<global::System.ValueTuple<System.Int32, System.Int32, System.Int64>>>.Enumerator)typeof(global::System.Collections.Generic.Dictionary<global::System.ValueTuple<System.Int32, System.Int32>, global::System.Collections.Generic.List<global::System.ValueTuple<System.Int32, System.Int32, System.Int64>>>.Enumerator).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack), ILRuntime.CLR.Utils.Extensions.TypeFlags.IsValueType);

            var result_of_this_method = instance_of_this_method.Current;

            // The unresolved slot is used again here: WriteBackInstance resolves it by itself, and
            // this unresolved slot is the one that gets freed.
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            WriteBackInstance(__domain, ptr_of_this_method, __mStack, ref instance_of_this_method);
            __intp.Free(ptr_of_this_method);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Follows the same steps as get_Current_0: read the copy, make the call, write it back,
        /// free the slot. The bool is stored as Integer 1 or 0 where this was, and the handler
        /// returns one past it. It is the write-back that lets the next MoveNext or Current call
        /// see the advanced position.
        /// </summary>
        static StackObject* MoveNext_1(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            StackObject* ptr_of_this_method;
            global::System.Collections.Generic.Dictionary<global::System.ValueTuple<System.Int32, System.Int32>, global::System.Collections.Generic.List<global::System.ValueTuple<System.Int32, System.Int32, System.Int64>>>.Enumerator instance_of_this_method;

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILIntepreter.GetObjectAndResolveReference(ptr_of_this_method);
            instance_of_this_method = (global::System.Collections.Generic.Dictionary<global::System.ValueTuple<System.Int32, System.Int32>, global::System.Collections.Generic.List<global::System.ValueTuple<System.Int32, System.Int32, System.Int64>>>.Enumerator)typeof(global::System.Collections.Generic.Dictionary<global::System.ValueTuple<System.Int32, System.Int32>, global::System.Collections.Generic.List<global::System.ValueTuple<System.Int32, System.Int32, System.Int64>>>.Enumerator).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack), ILRuntime.CLR.Utils.Extensions.TypeFlags.IsValueType);

            // MoveNext returns false once every entry has been visited. It throws
            // InvalidOperationException if the dictionary has changed since the enumerator was
            // made.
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
