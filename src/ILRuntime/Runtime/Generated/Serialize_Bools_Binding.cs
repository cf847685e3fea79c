/*
 * Binds the public bool[] field value of Serialize.Bools for interpreted code. It registers a
 * getter and a setter that take plain objects, plus a pair that moves the array reference between
 * the field and the interpreter's stack.
 */
using System;
using System.Reflection;
using ILRuntime.CLR.Utils;
using ILRuntime.Other;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    /// <summary>
    /// Holds no state; each member is static and acts only on the object passed in as o.
    /// </summary>
    unsafe class Serialize_Bools_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // Only public fields declared on Serialize.Bools itself match these flags.
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            Type type = typeof(global::Serialize.Bools);
            FieldInfo field;
            app.RegisterCLRFieldGetter(field = type.GetField("value", flag), get_value_0);
            app.RegisterCLRFieldSetter(field, set_value_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_value_0, AssignFromStack_value_0);
        }
        /// <summary>
        /// Returns the stored array reference, or null when the field holds none.
        /// </summary>
        static object get_value_0(ref object o)
        {
            return ((global::Serialize.Bools)o).value;
        }

        /// <summary>
        /// Reads the field and hands the reference to PushObject at __ret, returning the pointer
        /// that call gives back.
        /// </summary>
        static StackObject* CopyToStack_value_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Serialize.Bools)o).value;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// Stores the array itself, not a copy, so later edits to that array are seen through the
        /// field; a null v leaves the field null.
        /// </summary>
        static void set_value_0(ref object o, object v)
        {
            ((global::Serialize.Bools)o).value = (System.Boolean[])v;
        }
        static StackObject* AssignFromStack_value_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The stack slot is turned into an object using the interpreter's AppDomain and passed
            // through CheckCLRTypes for bool[] before the cast.
            System.Boolean[] @value = (System.Boolean[])typeof(System.Boolean[]).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            ((global::Serialize.Bools)o).value = value;
            // Returns the slot pointer exactly as it was given.
            return ptr_of_this_method;
        }
    }
}
