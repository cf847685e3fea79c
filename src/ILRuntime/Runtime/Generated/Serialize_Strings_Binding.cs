/*
 * Lets interpreted script code read and write the string array field value of Serialize.Strings.
 * Register finds the field once and registers a boxed getter/setter pair along with a stack pair.
 * The stack pair moves the array reference between the field and an interpreter stack slot through
 * the managed list __mStack. The array is shared by reference, not copied, on both paths.
 */
using System;
using System.Reflection;
using ILRuntime.Runtime;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Other;
using ILRuntime.Runtime.Generated;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Serialize_Strings_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            FieldInfo field;
            Type type = typeof(global::Serialize.Strings);

            field = type.GetField("value", flag);
            app.RegisterCLRFieldGetter(field, get_value_0);
            app.RegisterCLRFieldSetter(field, set_value_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_value_0, AssignFromStack_value_0);


        }

        static object get_value_0(ref object o)
        {
            return ((global::Serialize.Strings)o).value;
        }

        /// <summary>
        /// The array reference goes into __mStack through PushObject, and the pointer to the next
        /// free slot is returned.
        /// </summary>
        static StackObject* CopyToStack_value_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Serialize.Strings)o).value;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// A cast to string[] accepts null; any other object type throws InvalidCastException.
        /// </summary>
        static void set_value_0(ref object o, object v)
        {
            ((global::Serialize.Strings)o).value = (System.String[])v;
        }

        /// <summary>
        /// CheckCLRTypes for string[] runs on the slot's object before the cast. The pointer is
        /// returned unchanged since no slot is used.
        /// </summary>
        static StackObject* AssignFromStack_value_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String[] @value = (System.String[])typeof(System.String[]).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Serialize.Strings)o).value = value;
            return ptr_of_this_method;
        }


    }
}
