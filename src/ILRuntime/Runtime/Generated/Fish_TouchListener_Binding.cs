/*
 * Exposes six fields of Fish.TouchListener and its parameterless constructor to ILRuntime. For
 * each field, Register attaches a boxed getter and setter that work on plain objects. It also
 * attaches a stack pair that copies the value straight into or out of an interpreter slot. The
 * constructor is redirected to Ctor_0. The bool fields swallow and enable travel as integer 0 or 1
 * in the slot, while the four callback fields travel as object references.
 */
using System;
using System.Reflection;
using UnityEngine;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Other;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using Spine;
using Animation= Spine.Animation;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Fish_TouchListener_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance | BindingFlags.DeclaredOnly;
            MethodBase method;
            FieldInfo field;
            Type[] args;
            Type type = typeof(global::Fish.TouchListener);


            // With DeclaredOnly in the flags, only public or non-public instance fields declared
            // on TouchListener itself are found; inherited fields are not.
            field = type.GetField("swallow", flag);
            app.RegisterCLRFieldGetter(field, get_swallow_0);
            app.RegisterCLRFieldSetter(field, set_swallow_0);
            // The stack pair lets field reads and writes skip boxing. CopyToStack writes into the
            // slot at __ret, and AssignFromStack reads from the slot it is given.
            app.RegisterCLRFieldBinding(field, CopyToStack_swallow_0, AssignFromStack_swallow_0);
            field = type.GetField("onTouchBegin", flag);
            app.RegisterCLRFieldGetter(field, get_onTouchBegin_1);
            app.RegisterCLRFieldSetter(field, set_onTouchBegin_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_onTouchBegin_1, AssignFromStack_onTouchBegin_1);
            field = type.GetField("onTouchMove", flag);
            app.RegisterCLRFieldGetter(field, get_onTouchMove_2);
            app.RegisterCLRFieldSetter(field, set_onTouchMove_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_onTouchMove_2, AssignFromStack_onTouchMove_2);
            field = type.GetField("onTouchEnd", flag);
            app.RegisterCLRFieldGetter(field, get_onTouchEnd_3);
            app.RegisterCLRFieldSetter(field, set_onTouchEnd_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_onTouchEnd_3, AssignFromStack_onTouchEnd_3);
            field = type.GetField("enable", flag);
            app.RegisterCLRFieldGetter(field, get_enable_4);
            app.RegisterCLRFieldSetter(field, set_enable_4);
            app.RegisterCLRFieldBinding(field, CopyToStack_enable_4, AssignFromStack_enable_4);
            field = type.GetField("onClick", flag);
            app.RegisterCLRFieldGetter(field, get_onClick_5);
            app.RegisterCLRFieldSetter(field, set_onClick_5);
            app.RegisterCLRFieldBinding(field, CopyToStack_onClick_5, AssignFromStack_onClick_5);


            args = new Type[]{};
            method = type.GetConstructor(flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Ctor_0);
        }



        /// <summary>
        /// This is the boxed read path: o is the owning TouchListener typed as object, and the
        /// returned bool is boxed.
        /// </summary>
        static object get_swallow_0(ref object o)
        {
            return ((global::Fish.TouchListener)o).swallow;
        }
        /// <summary>
        /// The bool is written as an Integer-typed slot holding 1 or 0. The method returns __ret +
        /// 1 because exactly one slot was filled.
        /// </summary>
        static StackObject* CopyToStack_swallow_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.TouchListener)o).swallow;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method ? 1 : 0;
            return __ret + 1;
        }
        /// <summary>
        /// Unboxing requires v to be a boxed bool. A null v throws NullReferenceException, and any
        /// other boxed type throws InvalidCastException.
        /// </summary>
        static void set_swallow_0(ref object o, object v)
        {
            ((global::Fish.TouchListener)o).swallow = (System.Boolean)v;
        }
        /// <summary>
        /// This is the inverse of CopyToStack_swallow_0: it reads the slot's integer Value back
        /// into a bool.
        /// </summary>
        static StackObject* AssignFromStack_swallow_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Only the exact value 1 reads as true; a slot holding 0, 2 or -1 all give false.
            System.Boolean @swallow = ptr_of_this_method->Value == 1;
            ((global::Fish.TouchListener)o).swallow = @swallow;
            return ptr_of_this_method;
        }


        /// <summary>
        /// Returns the delegate reference stored on the listener, which is null if nothing was
        /// assigned.
        /// </summary>
        static object get_onTouchBegin_1(ref object o)
        {
            return ((global::Fish.TouchListener)o).onTouchBegin;
        }
        /// <summary>
        /// Delegate fields are pushed as object references through PushObject, which takes __mStack
        /// and returns the next free slot. The bool fields, by contrast, have their value written
        /// inline.
        /// </summary>
        static StackObject* CopyToStack_onTouchBegin_1(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.TouchListener)o).onTouchBegin;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// onTouchBegin is typed Callback1, while the other three callback fields use Callback2. A
        /// value of the wrong delegate type therefore fails this cast with InvalidCastException,
        /// while null simply clears the field.
        /// </summary>
        static void set_onTouchBegin_1(ref object o, object v)
        {
            ((global::Fish.TouchListener)o).onTouchBegin = (global::Fish.TouchListener.Callback1)v;
        }
        static StackObject* AssignFromStack_onTouchBegin_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The value is converted with IsDelegate, the same way the method redirections convert
            // callback arguments, and then stored on the listener.
            global::Fish.TouchListener.Callback1 @onTouchBegin = (global::Fish.TouchListener.Callback1)typeof(global::Fish.TouchListener.Callback1).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), ILRuntime.CLR.Utils.Extensions.TypeFlags.IsDelegate);
            ((global::Fish.TouchListener)o).onTouchBegin = @onTouchBegin;
            return ptr_of_this_method;
        }


        static object get_onTouchMove_2(ref object o)
        {
            return ((global::Fish.TouchListener)o).onTouchMove;
        }
        static StackObject* CopyToStack_onTouchMove_2(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.TouchListener)o).onTouchMove;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_onTouchMove_2(ref object o, object v)
        {
            ((global::Fish.TouchListener)o).onTouchMove = (global::Fish.TouchListener.Callback2)v;
        }
        /// <summary>
        /// This is the same conversion as for onTouchBegin but into Callback2. onTouchEnd and
        /// onClick below repeat the pattern with the same type.
        /// </summary>
        static StackObject* AssignFromStack_onTouchMove_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            global::Fish.TouchListener.Callback2 @onTouchMove = (global::Fish.TouchListener.Callback2)typeof(global::Fish.TouchListener.Callback2).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), ILRuntime.CLR.Utils.Extensions.TypeFlags.IsDelegate);
            ((global::Fish.TouchListener)o).onTouchMove = @onTouchMove;
            return ptr_of_this_method;
        }


        static object get_onTouchEnd_3(ref object o)
        {
            return ((global::Fish.TouchListener)o).onTouchEnd;
        }
        static StackObject* CopyToStack_onTouchEnd_3(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.TouchListener)o).onTouchEnd;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_onTouchEnd_3(ref object o, object v)
        {
            ((global::Fish.TouchListener)o).onTouchEnd = (global::Fish.TouchListener.Callback2)v;
        }
        static StackObject* AssignFromStack_onTouchEnd_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            global::Fish.TouchListener.Callback2 @onTouchEnd = (global::Fish.TouchListener.Callback2)typeof(global::Fish.TouchListener.Callback2).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), ILRuntime.CLR.Utils.Extensions.TypeFlags.IsDelegate);
            ((global::Fish.TouchListener)o).onTouchEnd = @onTouchEnd;
            return ptr_of_this_method;
        }


        static object get_enable_4(ref object o)
        {
            return ((global::Fish.TouchListener)o).enable;
        }
        /// <summary>
        /// enable uses the same encoding as swallow: true becomes 1 and false becomes 0.
        /// </summary>
        static StackObject* CopyToStack_enable_4(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.TouchListener)o).enable;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method ? 1 : 0;
            return __ret + 1;
        }
        static void set_enable_4(ref object o, object v)
        {
            ((global::Fish.TouchListener)o).enable = (System.Boolean)v;
        }
        static StackObject* AssignFromStack_enable_4(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // As with swallow, any slot value other than exactly 1 stores false.
            System.Boolean @enable = ptr_of_this_method->Value == 1;
            ((global::Fish.TouchListener)o).enable = @enable;
            return ptr_of_this_method;
        }


        static object get_onClick_5(ref object o)
        {
            return ((global::Fish.TouchListener)o).onClick;
        }
        static StackObject* CopyToStack_onClick_5(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.TouchListener)o).onClick;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_onClick_5(ref object o, object v)
        {
            ((global::Fish.TouchListener)o).onClick = (global::Fish.TouchListener.Callback2)v;
        }
        static StackObject* AssignFromStack_onClick_5(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // onClick shares the Callback2 type with onTouchMove and onTouchEnd, so the same
            // delegate value can be assigned to any of the three.
            global::Fish.TouchListener.Callback2 @onClick = (global::Fish.TouchListener.Callback2)typeof(global::Fish.TouchListener.Callback2).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), ILRuntime.CLR.Utils.Extensions.TypeFlags.IsDelegate);
            ((global::Fish.TouchListener)o).onClick = @onClick;
            return ptr_of_this_method;
        }


        /// <summary>
        /// Redirects new TouchListener() from interpreted code. With no arguments, __ret equals
        /// __esp, and the new CLR instance is pushed there as the constructed object.
        /// </summary>
        static StackObject* Ctor_0(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);


            // This calls the real parameterless constructor, so any field initialisers in
            // TouchListener run as in ordinary CLR code.
            var result_of_this_method = new global::Fish.TouchListener();

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }



    }
}
