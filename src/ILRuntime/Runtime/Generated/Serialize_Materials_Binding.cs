/*
 * Lets interpreted script code read and write the Material array field value of
 * Serialize.Materials. Register looks the field up once and registers two pairs of delegates. The
 * getter/setter pair works on boxed objects. The stack pair moves the array reference between the
 * field and an interpreter stack slot through the managed list __mStack. Because only the
 * reference moves, script code and native code share one array.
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
    unsafe class Serialize_Materials_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            FieldInfo field;
            Type type = typeof(global::Serialize.Materials);

            field = type.GetField("value", flag);
            app.RegisterCLRFieldGetter(field, get_value_0);
            app.RegisterCLRFieldSetter(field, set_value_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_value_0, AssignFromStack_value_0);


        }

        static object get_value_0(ref object o)
        {
            return ((global::Serialize.Materials)o).value;
        }

        /// <summary>
        /// PushObject stores the array reference in __mStack and returns the next free slot
        /// pointer, which this method passes back.
        /// </summary>
        static StackObject* CopyToStack_value_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Serialize.Materials)o).value;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// A cast to Material[] accepts null; any other object type throws InvalidCastException.
        /// </summary>
        static void set_value_0(ref object o, object v)
        {
            ((global::Serialize.Materials)o).value = (UnityEngine.Material[])v;
        }

        /// <summary>
        /// The slot's object passes through CheckCLRTypes for Material[] before the cast. The
        /// pointer returns unchanged because assigning takes up no slot.
        /// </summary>
        static StackObject* AssignFromStack_value_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            UnityEngine.Material[] @value = (UnityEngine.Material[])typeof(UnityEngine.Material[]).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Serialize.Materials)o).value = value;
            return ptr_of_this_method;
        }


    }
}
