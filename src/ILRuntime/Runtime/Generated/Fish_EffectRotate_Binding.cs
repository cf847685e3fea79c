/*
 * Binds the Vector3 field rotate of Fish.EffectRotate for interpreted code. Besides the boxed
 * getter and setter, the stack handlers move the value as an object reference. Reads push the
 * boxed Vector3 into the managed object list, and writes convert the slot back to a CLR Vector3
 * before storing it.
 */
using System;
using System.Reflection;
using ILRuntime.CLR.Utils;
using ILRuntime.Other;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Fish_EffectRotate_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = System.Reflection.BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            FieldInfo field = typeof(global::Fish.EffectRotate).GetField("rotate", flag);
            app.RegisterCLRFieldGetter(field, get_rotate_0);
            app.RegisterCLRFieldSetter(field, set_rotate_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_rotate_0, AssignFromStack_rotate_0);


        }



        static object get_rotate_0(ref object o)
        {
            return ((global::Fish.EffectRotate)o).rotate;
        }
        /// <summary>
        /// A Vector3 does not fit in the slot's Value, so PushObject stores it in __mStack and
        /// returns the next free slot. A value that is a cross-binding adaptor is replaced by its
        /// interpreted instance, so script code sees its own object.
        /// </summary>
        static StackObject* CopyToStack_rotate_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.EffectRotate)o).rotate;
            object obj_result_of_this_method = result_of_this_method;
            if(obj_result_of_this_method is CrossBindingAdaptorType)
            {    
                return ILIntepreter.PushObject(__ret, __mStack, ((CrossBindingAdaptorType)obj_result_of_this_method).ILInstance);
            }
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_rotate_0(ref object o, object v)
        {
            ((global::Fish.EffectRotate)o).rotate = (UnityEngine.Vector3)v;
        }
        static StackObject* AssignFromStack_rotate_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // ToObject fetches the object the slot refers to, and CheckCLRTypes converts it to
            // Vector3 before the cast unboxes it. The pointer comes back unchanged because nothing
            // is pushed.
            UnityEngine.Vector3 @rotate = (UnityEngine.Vector3)typeof(UnityEngine.Vector3).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.EffectRotate)o).rotate = rotate;
            return ptr_of_this_method;
        }


    }
}
