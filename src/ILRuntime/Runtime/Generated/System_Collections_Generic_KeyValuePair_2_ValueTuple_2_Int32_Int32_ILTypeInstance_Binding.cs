/*
 * Lets interpreted code read Key and Value on KeyValuePair<(int, int), ILTypeInstance>, a pair
 * whose value is an instance of an interpreted class. Register binds the two getters to handlers
 * and registers a default-instance factory. Each handler reads the pair from the top argument slot
 * and calls the getter on an unboxed copy. It hands the copy to WriteBackInstance to reassign its
 * source location, frees the slot and pushes the property result into it, so the stack height
 * matches what it was with the argument. The tuple key is boxed on the way out, while the
 * ILTypeInstance value is pushed as a reference.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Other;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe class System_Collections_Generic_KeyValuePair_2_ValueTuple_2_Int32_Int32_ILTypeInstance_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            Type[] args;
            Type type = typeof(System.Collections.Generic.KeyValuePair<System.ValueTuple<System.Int32, System.Int32>, ILRuntime.Runtime.Intepreter.ILTypeInstance>);

            // Once bound to the getter's MethodBase, calls from interpreted code reach this
            // handler instead of invoking the CLR getter.
            var get_Deletegate_Key_0 = new CLRRedirectionDelegate(get_Key_0);
            args = new Type[] { };
            // The property getter is found by its compiled name get_Key with no parameters.
            method = type.GetMethod("get_Key", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_Deletegate_Key_0);

            var get_Deletegate_Value_1 = new CLRRedirectionDelegate(get_Value_1);
            args = new Type[] { };
            method = type.GetMethod("get_Value", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_Deletegate_Value_1);


            // Default pair: Key is the tuple (0, 0) and Value is null.
            app.RegisterCLRCreateDefaultInstance(type, () => new System.Collections.Generic.KeyValuePair<System.ValueTuple<System.Int32, System.Int32>, ILRuntime.Runtime.Intepreter.ILTypeInstance>());
        }


        /// <summary>
        /// Write-back for the pair after a getter call. The slot is resolved first, then its
        /// ObjectTypes picks the target. Object replaces the boxed copy in __mStack.
        /// StaticFieldReference and FieldReference assign field ValueLow, and ArrayReference sets
        /// element ValueLow of the array in __mStack.
        /// </summary>
        static void WriteBackInstance(ILRuntime.Runtime.Enviorment.AppDomain __domain, ILRuntime.Runtime.Stack.StackObject* ptr_of_this_method, UncheckedList<object> __mStack, ref System.Collections.Generic.KeyValuePair<System.ValueTuple<System.Int32, System.Int32>, ILRuntime.Runtime.Intepreter.ILTypeInstance> instance_of_this_method)
        {
            ptr_of_this_method = ILRuntime.Runtime.Intepreter.ILIntepreter.GetObjectAndResolveReference(ptr_of_this_method);
            switch (ptr_of_this_method->ObjectType)
            {
                case ILRuntime.Runtime.Stack.ObjectTypes.Object:
                    {
                        __mStack[ptr_of_this_method->Value] = instance_of_this_method;
                    }
                    break;
                case ILRuntime.Runtime.Stack.ObjectTypes.StaticFieldReference:
                    {
                        var t = __domain.GetType(ptr_of_this_method->Value);
                        // Static fields of interpreted types live in the StaticInstance array; any
                        // other type is cast to CLRType and set through SetStaticFieldValue.
                        if (t is ILRuntime.CLR.TypeSystem.ILType)
                        {
                            ((ILRuntime.CLR.TypeSystem.ILType)t).StaticInstance[ptr_of_this_method->ValueLow] = instance_of_this_method;
                        }
                        else
                            ((ILRuntime.CLR.TypeSystem.CLRType)t).SetStaticFieldValue(ptr_of_this_method->ValueLow, instance_of_this_method);
                    }
                    break;
                case ILRuntime.Runtime.Stack.ObjectTypes.FieldReference:
                    {
                        var instance_of_arrayReference = __mStack[ptr_of_this_method->Value];
                        // An interpreted owner stores the pair directly in its field slot
                        // ValueLow.
                        if (instance_of_arrayReference is ILRuntime.Runtime.Intepreter.ILTypeInstance)
                        {
                            ((ILRuntime.Runtime.Intepreter.ILTypeInstance)instance_of_arrayReference)[ptr_of_this_method->ValueLow] = instance_of_this_method;
                        }
                        else
                        {
                            // A CLR owner is resolved to its CLRType by runtime type, and
                            // SetFieldValue receives the owner by ref.
                            var t = __domain.GetType(instance_of_arrayReference.GetType()) as ILRuntime.CLR.TypeSystem.CLRType;
                            t.SetFieldValue(ptr_of_this_method->ValueLow, ref instance_of_arrayReference, instance_of_this_method);
                        }
                    }
                    break;
                case ILRuntime.Runtime.Stack.ObjectTypes.ArrayReference:
                    {
                        // The as-cast yields the array of pairs; ValueLow is the index written.
                        var instance_of_arrayReference = __mStack[ptr_of_this_method->Value] as System.Collections.Generic.KeyValuePair<System.ValueTuple<System.Int32, System.Int32>, ILRuntime.Runtime.Intepreter.ILTypeInstance>[];
                        instance_of_arrayReference[ptr_of_this_method->ValueLow] = instance_of_this_method;
                    }
                    break;
            }
        }


        static StackObject* get_Key_0(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // __ret is the instance's slot: with __esp at slot 10, the pair sits in slot 9, the
            // result is pushed there and slot 10 is returned as the new top.
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);


            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILIntepreter.GetObjectAndResolveReference(ptr_of_this_method);
            // IsValueType tells CheckCLRTypes the target is a struct; the cast unboxes a local
            // copy of the pair.
            System.Collections.Generic.KeyValuePair<System.ValueTuple<System.Int32, System.Int32>, ILRuntime.Runtime.Intepreter.ILTypeInstance> instance_of_this_method = (System.Collections.Generic.KeyValuePair<System.ValueTuple<System.Int32, System.Int32>, ILRuntime.Runtime.Intepreter.ILTypeInstance>)typeof(System.Collections.Generic.KeyValuePair<System.ValueTuple<System.Int32, System.Int32>, ILRuntime.Runtime.Intepreter.ILTypeInstance>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), ILRuntime.CLR.Utils.Extensions.TypeFlags.IsValueType);

            var result_of_this_method = instance_of_this_method.Key;

            // Restores the argument slot pointer that the resolve step changed.
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            WriteBackInstance(__domain, ptr_of_this_method, __mStack, ref instance_of_this_method);
            // Releases the argument only after the write-back has read it.
            __intp.Free(ptr_of_this_method);

            // The (int, int) tuple is boxed to pass through PushObject.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static StackObject* get_Value_1(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);


            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILIntepreter.GetObjectAndResolveReference(ptr_of_this_method);
            System.Collections.Generic.KeyValuePair<System.ValueTuple<System.Int32, System.Int32>, ILRuntime.Runtime.Intepreter.ILTypeInstance> instance_of_this_method = (System.Collections.Generic.KeyValuePair<System.ValueTuple<System.Int32, System.Int32>, ILRuntime.Runtime.Intepreter.ILTypeInstance>)typeof(System.Collections.Generic.KeyValuePair<System.ValueTuple<System.Int32, System.Int32>, ILRuntime.Runtime.Intepreter.ILTypeInstance>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), ILRuntime.CLR.Utils.Extensions.TypeFlags.IsValueType);

            // Value is an ILTypeInstance, an interpreted object, and is pushed as a reference.
            var result_of_this_method = instance_of_this_method.Value;

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            WriteBackInstance(__domain, ptr_of_this_method, __mStack, ref instance_of_this_method);
            __intp.Free(ptr_of_this_method);

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }



    }
}
