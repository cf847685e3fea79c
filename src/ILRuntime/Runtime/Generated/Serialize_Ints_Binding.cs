/*
 * Lets interpreted script code read and write the int array field value of Serialize.Ints without
 * looking it up through reflection on every access. Register finds the field once and gives the
 * AppDomain two pairs of delegates. The getter/setter pair works on boxed objects. The
 * CopyToStack/AssignFromStack pair moves the value straight between the field and an interpreter
 * stack slot. Because the field holds an array reference, both stack paths keep it in the managed
 * object list __mStack rather than in the slot's own Value.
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
    unsafe class Serialize_Ints_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            FieldInfo field;
            Type type = typeof(global::Serialize.Ints);

            field = type.GetField("value", flag);
            app.RegisterCLRFieldGetter(field, get_value_0);
            app.RegisterCLRFieldSetter(field, set_value_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_value_0, AssignFromStack_value_0);


        }

        static object get_value_0(ref object o)
        {
            return ((global::Serialize.Ints)o).value;
        }

        /// <summary>
        /// PushObject stores the array reference (null included) in __mStack and returns the
        /// pointer to the next free slot, which becomes this method's result.
        /// </summary>
        static StackObject* CopyToStack_value_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Serialize.Ints)o).value;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// A cast to int[] accepts null; any other non-array object throws InvalidCastException.
        /// </summary>
        static void set_value_0(ref object o, object v)
        {
            ((global::Serialize.Ints)o).value = (System.Int32[])v;
        }

        /// <summary>
        /// The slot's object is passed through CheckCLRTypes for int[] before the cast. The pointer
        /// goes back unchanged: assigning consumes no new slot, unlike CopyToStack.
        /// </summary>
        static StackObject* AssignFromStack_value_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32[] @value = (System.Int32[])typeof(System.Int32[]).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Serialize.Ints)o).value = value;
            return ptr_of_this_method;
        }


    }
}
