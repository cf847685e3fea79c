/*
 * Binds the two Transform fields target1 and target2 of Fish.FishMask so interpreted scripts can
 * read and write them. Register looks each field up by name, limited to public instance and static
 * members declared on FishMask itself. For each field it registers boxed getter and setter
 * delegates and a stack copy-and-assign pair. Both fields use identical handlers that differ only
 * in which field they touch.
 */
using System;
using System.Reflection;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using ILRuntime.CLR.Utils;
using ILRuntime.Other;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Fish_FishMask_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            FieldInfo field;
            Type type = typeof(global::Fish.FishMask);

            // If target1 is not a public field declared on FishMask, GetField returns null, and
            // that null is passed to the three registration calls.
            field = type.GetField("target1", flag);
            app.RegisterCLRFieldGetter(field, get_target1_0);
            app.RegisterCLRFieldSetter(field, set_target1_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_target1_0, AssignFromStack_target1_0);
            field = type.GetField("target2", flag);
            app.RegisterCLRFieldGetter(field, get_target2_1);
            app.RegisterCLRFieldSetter(field, set_target2_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_target2_1, AssignFromStack_target2_1);


        }


        static object get_target1_0(ref object o)
        {
            return ((global::Fish.FishMask)o).target1;
        }

        /// <summary>
        /// The Transform is pushed as an object entry through __mStack, and the returned pointer is
        /// the slot after it.
        /// </summary>
        static StackObject* CopyToStack_target1_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.FishMask)o).target1;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// v must be null or a Transform; any other type makes the cast throw InvalidCastException.
        /// </summary>
        static void set_target1_0(ref object o, object v)
        {
            ((global::Fish.FishMask)o).target1 = (UnityEngine.Transform)v;
        }

        static StackObject* AssignFromStack_target1_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The stack entry is converted to an object through __mStack and checked against
            // Transform before being stored, and the stack pointer is returned unchanged.
            UnityEngine.Transform @target1 = (UnityEngine.Transform)typeof(UnityEngine.Transform).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.FishMask)o).target1 = @target1;
            return ptr_of_this_method;
        }

        static object get_target2_1(ref object o)
        {
            return ((global::Fish.FishMask)o).target2;
        }

        /// <summary>
        /// Same push as for target1, reading target2 instead.
        /// </summary>
        static StackObject* CopyToStack_target2_1(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.FishMask)o).target2;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// As with target1, v must be null or a Transform, or the cast throws InvalidCastException.
        /// </summary>
        static void set_target2_1(ref object o, object v)
        {
            ((global::Fish.FishMask)o).target2 = (UnityEngine.Transform)v;
        }

        static StackObject* AssignFromStack_target2_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            UnityEngine.Transform @target2 = (UnityEngine.Transform)typeof(UnityEngine.Transform).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.FishMask)o).target2 = @target2;
            return ptr_of_this_method;
        }


    }
}
