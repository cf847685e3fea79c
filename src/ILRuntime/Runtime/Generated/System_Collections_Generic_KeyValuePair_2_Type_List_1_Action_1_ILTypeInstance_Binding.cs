/*
 * Redirects the Key and Value getters of KeyValuePair<Type, List<Action<ILTypeInstance>>> for
 * interpreted code. Register looks up each parameterless getter and binds it to a handler wrapped
 * in a CLRRedirectionDelegate. It also registers a default-instance factory. A handler unboxes a
 * copy of the pair from the evaluation stack and reads the property. It then writes the pair back
 * through WriteBackInstance, releases the argument slot and pushes the result where the pair was.
 * Key and Value are both reference types here, so results are stored as object references in
 * __mStack through PushObject.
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
    unsafe class System_Collections_Generic_KeyValuePair_2_Type_List_1_Action_1_ILTypeInstance_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // Public instance and static members declared on the pair type itself are searched, so
            // an inherited member cannot match.
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            Type[] args;
            Type type = typeof(System.Collections.Generic.KeyValuePair<System.Type, System.Collections.Generic.List<System.Action<ILRuntime.Runtime.Intepreter.ILTypeInstance>>>);

            // Wrapping the method group in CLRRedirectionDelegate gives the delegate type
            // RegisterCLRMethodRedirection stores for the getter.
            var get_Deletegate_Key_0 = new CLRRedirectionDelegate(get_Key_0);
            args = new Type[] { };
            // An empty args array selects the getter overload with no parameters.
            method = type.GetMethod("get_Key", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_Deletegate_Key_0);

            var get_Deletegate_Value_1 = new CLRRedirectionDelegate(get_Value_1);
            args = new Type[] { };
            method = type.GetMethod("get_Value", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_Deletegate_Value_1);


            // A default pair has both Key and Value null; the interpreter can build instances from
            // this factory without reflection.
            app.RegisterCLRCreateDefaultInstance(type, () => new System.Collections.Generic.KeyValuePair<System.Type, System.Collections.Generic.List<System.Action<ILRuntime.Runtime.Intepreter.ILTypeInstance>>>());
        }


        /// <summary>
        /// Stores the handler's copy of the pair back at the location its stack slot describes, so
        /// that location holds the pair after the call. The switch covers boxed objects, static
        /// fields, instance fields and array elements; any other ObjectTypes value leaves storage
        /// unchanged.
        /// </summary>
        static void WriteBackInstance(ILRuntime.Runtime.Enviorment.AppDomain __domain, ILRuntime.Runtime.Stack.StackObject* ptr_of_this_method, UncheckedList<object> __mStack, ref System.Collections.Generic.KeyValuePair<System.Type, System.Collections.Generic.List<System.Action<ILRuntime.Runtime.Intepreter.ILTypeInstance>>> instance_of_this_method)
        {
            ptr_of_this_method = ILRuntime.Runtime.Intepreter.ILIntepreter.GetObjectAndResolveReference(ptr_of_this_method);
            switch(ptr_of_this_method->ObjectType)
            {
                case ILRuntime.Runtime.Stack.ObjectTypes.Object:
                    {
                        // Value indexes __mStack, where the boxed pair is replaced by the copy.
                        __mStack[ptr_of_this_method->Value] = instance_of_this_method;
                    }
                    break;
                case ILRuntime.Runtime.Stack.ObjectTypes.StaticFieldReference:
                    {
                        // For a static field, Value resolves to the declaring type and ValueLow is
                        // the field's index within it.
                        var t = __domain.GetType(ptr_of_this_method->Value);
                        if(t is ILRuntime.CLR.TypeSystem.ILType)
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
                        // The owning object comes from __mStack; interpreted instances are indexed
                        // by field number, while CLR objects go through the CLRType found for
                        // their runtime type.
                        if(instance_of_arrayReference is ILRuntime.Runtime.Intepreter.ILTypeInstance)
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
                        // The array is taken from __mStack and ValueLow gives the element index.
                        var instance_of_arrayReference = __mStack[ptr_of_this_method->Value] as System.Collections.Generic.KeyValuePair<System.Type, System.Collections.Generic.List<System.Action<ILRuntime.Runtime.Intepreter.ILTypeInstance>>>[];
                        instance_of_arrayReference[ptr_of_this_method->ValueLow] = instance_of_this_method;
                    }
                    break;
            }
        }


        static StackObject* get_Key_0(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // The getter has no parameters, so the pair is the only argument and its slot is
            // reused for the return value.
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);


            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // Resolves a by-reference argument to the slot that holds the pair itself.
            ptr_of_this_method = ILIntepreter.GetObjectAndResolveReference(ptr_of_this_method);
            // The stored object is converted by CheckCLRTypes and unboxed into a local copy.
            System.Collections.Generic.KeyValuePair<System.Type, System.Collections.Generic.List<System.Action<ILRuntime.Runtime.Intepreter.ILTypeInstance>>> instance_of_this_method = (System.Collections.Generic.KeyValuePair<System.Type, System.Collections.Generic.List<System.Action<ILRuntime.Runtime.Intepreter.ILTypeInstance>>>)typeof(System.Collections.Generic.KeyValuePair<System.Type, System.Collections.Generic.List<System.Action<ILRuntime.Runtime.Intepreter.ILTypeInstance>>>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), ILRuntime.CLR.Utils.Extensions.TypeFlags.IsValueType);

            var result_of_this_method = instance_of_this_method.Key;

            // Pointer goes back to the unresolved argument slot, which is what WriteBackInstance
            // and Free expect.
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            WriteBackInstance(__domain, ptr_of_this_method, __mStack, ref instance_of_this_method);
            // Freeing comes after the write-back so the slot is still intact when it is read.
            __intp.Free(ptr_of_this_method);

            // PushObject places the Type reference at __ret and returns the stack top one slot
            // above it.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static StackObject* get_Value_1(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);


            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILIntepreter.GetObjectAndResolveReference(ptr_of_this_method);
            System.Collections.Generic.KeyValuePair<System.Type, System.Collections.Generic.List<System.Action<ILRuntime.Runtime.Intepreter.ILTypeInstance>>> instance_of_this_method = (System.Collections.Generic.KeyValuePair<System.Type, System.Collections.Generic.List<System.Action<ILRuntime.Runtime.Intepreter.ILTypeInstance>>>)typeof(System.Collections.Generic.KeyValuePair<System.Type, System.Collections.Generic.List<System.Action<ILRuntime.Runtime.Intepreter.ILTypeInstance>>>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), ILRuntime.CLR.Utils.Extensions.TypeFlags.IsValueType);

            var result_of_this_method = instance_of_this_method.Value;

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            WriteBackInstance(__domain, ptr_of_this_method, __mStack, ref instance_of_this_method);
            __intp.Free(ptr_of_this_method);

            // The List reference itself is pushed, so interpreted code receives the same list
            // instance the pair holds, not a copy.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }



    }
}
