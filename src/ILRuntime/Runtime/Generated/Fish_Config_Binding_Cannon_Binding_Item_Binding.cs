/*
 * Lets interpreted code running under an ILRuntime AppDomain read and write the two public Int32
 * instance fields itemId and count of Fish.Config.Cannon.Item. Register looks up each field and
 * installs four handlers for it. A boxed getter and setter serve object-based access. A
 * CopyToStack/AssignFromStack pair moves the value directly between the field and an interpreter
 * StackObject slot. Both fields follow the same pattern, so a change to one handler set usually
 * needs the same change in its twin.
 */
using System;
using System.Reflection;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Fish_Config_Binding_Cannon_Binding_Item_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // Public plus DeclaredOnly limits the lookup to public fields declared on Item itself,
            // so an inherited or non-public field would make GetField return null.
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            Type type = typeof(global::Fish.Config.Cannon.Item);
            FieldInfo field;

            field = type.GetField("itemId", flag);
            app.RegisterCLRFieldGetter(field, get_itemId_0);
            app.RegisterCLRFieldSetter(field, set_itemId_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_itemId_0, AssignFromStack_itemId_0);
            field = type.GetField("count", flag);
            app.RegisterCLRFieldGetter(field, get_count_1);
            app.RegisterCLRFieldSetter(field, set_count_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_count_1, AssignFromStack_count_1);


        }



        static object get_itemId_0(ref object o)
        {
            return ((global::Fish.Config.Cannon.Item)o).itemId;
        }
        /// <summary>
        /// An Int32 lives inline in the slot: the tag is set to Integer and the number goes into
        /// Value, with no entry in __mStack. Returning __ret + 1 marks one slot as filled, so a
        /// pointer at slot 5 comes back as slot 6.
        /// </summary>
        static StackObject* CopyToStack_itemId_0(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.Cannon.Item)o).itemId;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
        /// <summary>
        /// The unboxing cast needs a boxed Int32 exactly; a boxed Int64 or any other type throws
        /// InvalidCastException.
        /// </summary>
        static void set_itemId_0(ref object o, object v)
        {
            ((global::Fish.Config.Cannon.Item)o).itemId = (System.Int32)v;
        }
        /// <summary>
        /// Reads the Int32 directly from the slot's Value and returns the same pointer, so this
        /// handler does not move the stack position.
        /// </summary>
        static StackObject* AssignFromStack_itemId_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @itemId = ptr_of_this_method->Value;
            ((global::Fish.Config.Cannon.Item)o).itemId = itemId;
            return ptr_of_this_method;
        }
        static object get_count_1(ref object o)
        {
            return ((global::Fish.Config.Cannon.Item)o).count;
        }
        /// <summary>
        /// Same inline path as itemId: Integer tag, the value in Value, and the next slot returned.
        /// </summary>
        static StackObject* CopyToStack_count_1(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.Cannon.Item)o).count;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
        /// <summary>
        /// As with itemId, v must be a boxed Int32.
        /// </summary>
        static void set_count_1(ref object o, object v)
        {
            ((global::Fish.Config.Cannon.Item)o).count = (System.Int32)v;
        }
        static StackObject* AssignFromStack_count_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @count = ptr_of_this_method->Value;
            ((global::Fish.Config.Cannon.Item)o).count = count;
            return ptr_of_this_method;
        }



    }
}
