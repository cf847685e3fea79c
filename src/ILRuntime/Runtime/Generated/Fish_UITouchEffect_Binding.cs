/*
 * Gives interpreted ILRuntime scripts read and write access to the static field
 * Fish.UITouchEffect.inst. Register attaches two pairs of accessors to the field. The get/set pair
 * works with plain objects, while CopyToStack/AssignFromStack move the value straight between the
 * field and an interpreter stack slot. None of the four uses its ref object o parameter, because
 * the field is static.
 */
using System;
using System.Reflection;
using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using ILRuntime.Other;
using ILRuntime.CLR.Utils;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Fish_UITouchEffect_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            FieldInfo field;
            Type type = typeof(Fish.UITouchEffect);
            field = type.GetField("inst", flag);
            app.RegisterCLRFieldGetter(field, get_inst_0);
            app.RegisterCLRFieldSetter(field, set_inst_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_inst_0, AssignFromStack_inst_0);


        }



        static object get_inst_0(ref object o)
        {
            return Fish.UITouchEffect.inst;
        }

        static StackObject* CopyToStack_inst_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = Fish.UITouchEffect.inst;
            // PushObject places the reference in the slot at __ret through the shared object list
            // and returns the next free slot.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_inst_0(ref object o, object v)
        {
            // A plain cast: null is accepted, and any object that is not a UITouchEffect throws
            // InvalidCastException.
            Fish.UITouchEffect.inst = (Fish.UITouchEffect)v;
        }

        static StackObject* AssignFromStack_inst_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            Fish.UITouchEffect.inst = (Fish.UITouchEffect)typeof(Fish.UITouchEffect).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            // The slot pointer is returned unchanged, since the value was only read from it.
            return ptr_of_this_method;
        }
    }
}
