/*
 * Lets interpreted code read Key and Value of a KeyValuePair<string, Vector3> through static
 * handlers instead of the CLR getters. Register maps both getters to these handlers. Each handler
 * takes the pair from the interpreter's evaluation stack and reads one property from a copy. It
 * then passes the copy to WriteBackInstance, which stores it back where it came from, frees the
 * argument slot and pushes the property value into that same slot. Register has to run on the
 * AppDomain before interpreted code calls these getters, or the calls are not routed here.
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
    /// <summary>
    /// Marked unsafe because every handler works on raw StackObject pointers into the interpreter's
    /// stack.
    /// </summary>
    unsafe class System_Collections_Generic_KeyValuePair_2_String_Vector3_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly restricts the search to members KeyValuePair itself declares; the empty
            // argument array makes GetMethod pick the parameterless property getters.
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            Type[] args;
            Type type = typeof(System.Collections.Generic.KeyValuePair<System.String, UnityEngine.Vector3>);
            
            args = new Type[]{};
            method = type.GetMethod("get_Key", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_Key_0);

            args = new Type[]{};
            method = type.GetMethod("get_Value", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_Value_1);


            // The factory yields default(KeyValuePair<string, Vector3>), so a new instance has a
            // null Key and a Value of (0, 0, 0).
            app.RegisterCLRCreateDefaultInstance(type, () => new System.Collections.Generic.KeyValuePair<System.String, UnityEngine.Vector3>());
        }


        /// <summary>
        /// Handlers work on an unboxed copy of the struct, so this stores the copy back at the
        /// location the stack slot describes. Slot types other than the four cases below get no
        /// write.
        /// </summary>
        static void WriteBackInstance(ILRuntime.Runtime.Enviorment.AppDomain __domain, ILRuntime.Runtime.Stack.StackObject* ptr_of_this_method, UncheckedList<object> __mStack, ref System.Collections.Generic.KeyValuePair<System.String, UnityEngine.Vector3> instance_of_this_method)
        {
            ptr_of_this_method = ILRuntime.Runtime.Intepreter.ILIntepreter.GetObjectAndResolveReference(ptr_of_this_method);
            switch(ptr_of_this_method->ObjectType)
            {
                case ILRuntime.Runtime.Stack.ObjectTypes.Object:
                    {
                        __mStack[ptr_of_this_method->Value] = instance_of_this_method;
                    }
                    break;
                // Value identifies the declaring type and ValueLow the field index; interpreted
                // types keep statics in StaticInstance, CLR types set them through
                // SetStaticFieldValue.
                case ILRuntime.Runtime.Stack.ObjectTypes.StaticFieldReference:
                    {
                        var t = __domain.GetType(ptr_of_this_method->Value);
                        if(t is ILRuntime.CLR.TypeSystem.ILType)
                        {
                            ((ILRuntime.CLR.TypeSystem.ILType)t).StaticInstance[ptr_of_this_method->ValueLow] = instance_of_this_method;
                        }
                        else
                            ((ILRuntime.CLR.TypeSystem.CLRType)t).SetStaticFieldValue(ptr_of_this_method->ValueLow, instance_of_this_method);
                    }
                    break;
                // __mStack[Value] holds the object that owns the field and ValueLow is the field's
                // index; a CLR owner goes through its CLRType's SetFieldValue, which takes the
                // owner by ref.
                case ILRuntime.Runtime.Stack.ObjectTypes.FieldReference:
                    {
                        var instance_of_arrayReference = __mStack[ptr_of_this_method->Value];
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
                // __mStack[Value] is the array of pairs and ValueLow the element index.
                case ILRuntime.Runtime.Stack.ObjectTypes.ArrayReference:
                    {
                        var instance_of_arrayReference = __mStack[ptr_of_this_method->Value] as System.Collections.Generic.KeyValuePair<System.String, UnityEngine.Vector3>[];
                        instance_of_arrayReference[ptr_of_this_method->ValueLow] = instance_of_this_method;
                    }
                    break;
            }
        }

        static StackObject* get_Key_0(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // The result reuses the instance argument's slot, so the call pops one entry and
            // pushes one: with __esp at slot n, the pair sits in n-1 and the Key ends up there.
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            
            
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // Follows a by-reference argument to the slot that actually holds the pair.
            ptr_of_this_method = ILIntepreter.GetObjectAndResolveReference(ptr_of_this_method);
            // CheckCLRTypes with IsValueType converts the stored object to the pair type, and the
            // cast unboxes a local copy.
            System.Collections.Generic.KeyValuePair<System.String, UnityEngine.Vector3> instance_of_this_method = (System.Collections.Generic.KeyValuePair<System.String, UnityEngine.Vector3>)typeof(System.Collections.Generic.KeyValuePair<System.String, UnityEngine.Vector3>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), ILRuntime.CLR.Utils.Extensions.TypeFlags.IsValueType);

            var result_of_this_method = instance_of_this_method.Key;

            // Points back at the unresolved argument slot, since the resolve step above replaced
            // the pointer; WriteBackInstance resolves it again and Free must release the argument
            // slot itself.
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            WriteBackInstance(__domain, ptr_of_this_method, __mStack, ref instance_of_this_method);
            // Runs after the write-back, which still reads this slot.
            __intp.Free(ptr_of_this_method);

            // PushObject stores the string in the result slot and returns the new stack top, one
            // past __ret.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static StackObject* get_Value_1(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            
            
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILIntepreter.GetObjectAndResolveReference(ptr_of_this_method);
            System.Collections.Generic.KeyValuePair<System.String, UnityEngine.Vector3> instance_of_this_method = (System.Collections.Generic.KeyValuePair<System.String, UnityEngine.Vector3>)typeof(System.Collections.Generic.KeyValuePair<System.String, UnityEngine.Vector3>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), ILRuntime.CLR.Utils.Extensions.TypeFlags.IsValueType);

            var result_of_this_method = instance_of_this_method.Value;

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            WriteBackInstance(__domain, ptr_of_this_method, __mStack, ref instance_of_this_method);
            __intp.Free(ptr_of_this_method);

            // When a Vector3 value binder is registered, the Vector3 is written into __ret as an
            // unboxed value instead of being boxed into __mStack.
            if(CLRBindings.s_UnityEngine_Vector3_Binding_Binder != null)
            {
                CLRBindings.s_UnityEngine_Vector3_Binding_Binder.PushValue(ref result_of_this_method, __intp, __ret, __mStack);
                // The Vector3 occupies __ret, so the new stack top is the slot after it.
                return __ret + 1;
            }
            // Without a binder the Vector3 is boxed and stored through PushObject.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

    }
}
