/*
 * Exposes two fields of Fish.FishController to interpreted scripts: the bool isInScreen and the
 * FishAnchor array anchors. Register looks each field up by name on the type and registers a boxed
 * getter and setter plus a stack copy-and-assign pair for it. The handlers below then move values
 * between interpreter stack slots and the CLR object.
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
    unsafe class Fish_FishController_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            FieldInfo field;
            Type type = typeof(global::Fish.FishController);

            field = type.GetField("isInScreen", flag);
            app.RegisterCLRFieldGetter(field, get_isInScreen_0);
            app.RegisterCLRFieldSetter(field, set_isInScreen_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_isInScreen_0, AssignFromStack_isInScreen_0);
            field = type.GetField("anchors", flag);
            app.RegisterCLRFieldGetter(field, get_anchors_1);
            app.RegisterCLRFieldSetter(field, set_anchors_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_anchors_1, AssignFromStack_anchors_1);


        }


        static object get_isInScreen_0(ref object o)
        {
            return ((global::Fish.FishController)o).isInScreen;
        }

        /// <summary>
        /// isInScreen is pushed as an Integer slot holding 1 or 0, and the pointer one past __ret
        /// is returned as the new top.
        /// </summary>
        static StackObject* CopyToStack_isInScreen_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.FishController)o).isInScreen;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method ? 1 : 0;
            return __ret + 1;
        }

        static void set_isInScreen_0(ref object o, object v)
        {
            ((global::Fish.FishController)o).isInScreen = (System.Boolean)v;
        }

        static StackObject* AssignFromStack_isInScreen_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Any slot value other than exactly 1, such as 2 or -1, stores false.
            System.Boolean @isInScreen = ptr_of_this_method->Value == 1;
            ((global::Fish.FishController)o).isInScreen = @isInScreen;
            return ptr_of_this_method;
        }

        static object get_anchors_1(ref object o)
        {
            return ((global::Fish.FishController)o).anchors;
        }

        /// <summary>
        /// The array reference is pushed as an object entry through __mStack, and the returned
        /// pointer is the slot after it.
        /// </summary>
        static StackObject* CopyToStack_anchors_1(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.FishController)o).anchors;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// v must be null or a FishAnchor[]; any other object makes the cast throw
        /// InvalidCastException.
        /// </summary>
        static void set_anchors_1(ref object o, object v)
        {
            ((global::Fish.FishController)o).anchors = (global::Fish.FishAnchor[])v;
        }

        static StackObject* AssignFromStack_anchors_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The slot is resolved to an object through __mStack and checked against FishAnchor[]
            // before being stored. The stack pointer is then returned unchanged.
            global::Fish.FishAnchor[] @anchors = (global::Fish.FishAnchor[])typeof(global::Fish.FishAnchor[]).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.FishController)o).anchors = @anchors;
            return ptr_of_this_method;
        }


    }
}
