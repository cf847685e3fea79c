/*
 * Registers interpreter support for KeyValuePair<(int, int), long>. The get_Value getter is
 * redirected to the handler get_Value_0, and a default-instance factory is added.
 * WriteBackInstance copies a pair back into the location a stack slot refers to, choosing the
 * target by the slot's ObjectTypes. This lets a handler working on an unboxed copy update the
 * original.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using ILRuntime.Other;
using ILRuntime.Runtime.Enviorment;

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class System_Collections_Generic_KeyValuePair_2_ValueTuple_2_Int32_Int32_Int64_Binding
    {
        /// <summary>
        /// Has to be called on the AppDomain before interpreted code reads Value for the
        /// redirection to take effect.
        /// </summary>
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            Type[] args;
            Type type = typeof(System.Collections.Generic.KeyValuePair<System.ValueTuple<System.Int32, System.Int32>, System.Int64>);

            // The handler is wrapped in the delegate type the redirection table stores.
            var get_Deletegate_Value_0 = new CLRRedirectionDelegate(get_Value_0);
            args = new Type[] { };
            // Looks up the parameterless get_Value getter declared on the pair type.
            method = type.GetMethod("get_Value", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_Deletegate_Value_0);


            // Default pair: Key is (0, 0) and Value is 0L.
            app.RegisterCLRCreateDefaultInstance(type, () => new System.Collections.Generic.KeyValuePair<System.ValueTuple<System.Int32, System.Int32>, System.Int64>());
        }


        static void WriteBackInstance(ILRuntime.Runtime.Enviorment.AppDomain __domain, ILRuntime.Runtime.Stack.StackObject* ptr_of_this_method, UncheckedList<object> __mStack, ref System.Collections.Generic.KeyValuePair<System.ValueTuple<System.Int32, System.Int32>, System.Int64> instance_of_this_method)
        {
            // Resolves a by-reference slot to the slot describing the actual storage location.
            ptr_of_this_method = ILRuntime.Runtime.Intepreter.ILIntepreter.GetObjectAndResolveReference(ptr_of_this_method);
            switch (ptr_of_this_method->ObjectType)
            {
                case ILRuntime.Runtime.Stack.ObjectTypes.Object:
                    {
                        // The boxed pair in __mStack is replaced by the new copy.
                        __mStack[ptr_of_this_method->Value] = instance_of_this_method;
                    }
                    break;
                case ILRuntime.Runtime.Stack.ObjectTypes.StaticFieldReference:
                    {
                        // Value gives the declaring type and ValueLow the static field index.
                        var t = __domain.GetType(ptr_of_this_method->Value);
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
                        // __mStack[Value] is the field's owner and ValueLow the field index.
                        var instance_of_arrayReference = __mStack[ptr_of_this_method->Value];
                        if (instance_of_arrayReference is ILRuntime.Runtime.Intepreter.ILTypeInstance)
                        {
                            ((ILRuntime.Runtime.Intepreter.ILTypeInstance)instance_of_arrayReference)[ptr_of_this_method->ValueLow] = instance_of_this_method;
                        }
                        else
                        {
                            var t = __domain.GetType(instance_of_arrayReference.GetType()) as ILRuntime.CLR.TypeSystem.CLRType;
                            t.SetFieldValue(ptr_of_this_method->ValueLow, ref instance_of_arrayReference, instance_of_this_method);
                        }
                    }
                    break;
                case ILRuntime.Runtime.Stack.ObjectTypes.ArrayReference:
                    {
                        // ValueLow indexes into the pair array held in __mStack.
                        var instance_of_arrayReference = __mStack[ptr_of_this_method->Value] as System.Collections.Generic.KeyValuePair<System.ValueTuple<System.Int32, System.Int32>, System.Int64>[];
                        instance_of_arrayReference[ptr_of_this_method->ValueLow] = instance_of_this_method;
                    }
                    break;
            }
        }


    }
}
