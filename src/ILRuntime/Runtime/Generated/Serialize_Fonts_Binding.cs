/*
 * Exposes the value field of Serialize.Fonts, a UnityEngine.Font array, to ILRuntime-interpreted
 * code. Register looks the field up once and hands the AppDomain four delegates: a boxed getter
 * and setter, plus a pair that copies the field onto an interpreter stack slot and assigns it back
 * from one.
 */
using System;
using System.Reflection;

using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Serialize_Fonts_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly limits the lookup to fields declared on Fonts itself, so an inherited
            // field named value is not found.
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static| BindingFlags.DeclaredOnly;
            FieldInfo field;
            Type type = typeof(global::Serialize.Fonts);

            field = type.GetField("value", flag);
            app.RegisterCLRFieldGetter(field, get_value_0);
            app.RegisterCLRFieldSetter(field, set_value_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_value_0, AssignFromStack_value_0);


        }



        static object get_value_0(ref object o)
        {
            return ((global::Serialize.Fonts)o).value;
        }

        static StackObject* CopyToStack_value_0(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Serialize.Fonts)o).value;
            // An array is a reference, so it is pushed with PushObject and __mStack rather than
            // written into the slot's Value. The pointer PushObject returns is passed straight
            // back.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method, false);
        }

        static void set_value_0(ref object o, object v)
        {
            ((global::Serialize.Fonts)o).value = (UnityEngine.Font[])v;
        }

        static StackObject* AssignFromStack_value_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // CheckCLRTypes adapts the object read from the slot to Font[] before the cast.
            UnityEngine.Font[] @value = (UnityEngine.Font[])typeof(UnityEngine.Font[]).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Serialize.Fonts)o).value = value;
            // The slot pointer comes back unchanged.
            return ptr_of_this_method;
        }


    }
}
