/*
 * Exposes the value field of Serialize.GameObjects, a UnityEngine.GameObject array, to
 * ILRuntime-interpreted code. Register resolves the field by name and gives the AppDomain a boxed
 * getter and setter, along with CopyToStack and AssignFromStack, which move the array between the
 * field and an interpreter stack slot.
 */
using System;
using System.Reflection;

using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Serialize_GameObjects_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static| BindingFlags.DeclaredOnly;
            FieldInfo field;
            Type type = typeof(global::Serialize.GameObjects);

            // GetField is case-sensitive and, with DeclaredOnly, skips inherited fields. If
            // nothing matches, field is null.
            field = type.GetField("value", flag);
            app.RegisterCLRFieldGetter(field, get_value_0);
            app.RegisterCLRFieldSetter(field, set_value_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_value_0, AssignFromStack_value_0);


        }



        static object get_value_0(ref object o)
        {
            return ((global::Serialize.GameObjects)o).value;
        }

        static StackObject* CopyToStack_value_0(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Serialize.GameObjects)o).value;
            // The array is pushed as a reference with PushObject and __mStack, and the resulting
            // pointer is returned as is.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method, false);
        }

        /// <summary>
        /// The cast accepts null or a GameObject[]; any other object throws InvalidCastException.
        /// </summary>
        static void set_value_0(ref object o, object v)
        {
            ((global::Serialize.GameObjects)o).value = (UnityEngine.GameObject[])v;
        }

        static StackObject* AssignFromStack_value_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // ToObject reads the slot using the domain and __mStack, and CheckCLRTypes then adapts
            // the result to GameObject[].
            UnityEngine.GameObject[] @value = (UnityEngine.GameObject[])typeof(UnityEngine.GameObject[]).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Serialize.GameObjects)o).value = value;
            // The slot pointer is returned without being advanced.
            return ptr_of_this_method;
        }


    }
}
