/*
 * Gives ILRuntime-interpreted code direct access to the public fields of Fish.Config.ItemBoxTable:
 * two List<int> fields and three int fields. Register looks up each field by name and registers
 * four static functions for it: a boxed getter and setter, plus a pair that copies the field onto
 * the interpreter's evaluation stack or assigns it from a stack slot. The lists move as object
 * references through the managed object list, while the ints sit inline in a StackObject's Value.
 * Nothing is bound until Register is called on an AppDomain.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using ILRuntime.CLR.Utils;

namespace ILRuntime.Runtime.Generated
{
    /// <summary>
    /// Every accessor casts o straight to Fish.Config.ItemBoxTable, so any other object throws
    /// InvalidCastException; the numeric suffix on each name ties together the four accessors of
    /// one field.
    /// </summary>
    unsafe class Fish_Config_Binding_ItemBoxTable_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly limits GetField to fields declared on ItemBoxTable itself, so a public
            // field inherited from a base type would not be found here.
            BindingFlags flag = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public;
            FieldInfo field;
            Type type = typeof(Fish.Config.ItemBoxTable);

            // Each field gets the same three registrations: a getter and setter for boxed-object
            // access, then the copy and assign pair for direct stack access.
            field = type.GetField("ItemList", flag);
            app.RegisterCLRFieldGetter(field, get_ItemList_0);
            app.RegisterCLRFieldSetter(field, set_ItemList_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_ItemList_0, AssignFromStack_ItemList_0);
            field = type.GetField("BoxType", flag);
            app.RegisterCLRFieldGetter(field, get_BoxType_1);
            app.RegisterCLRFieldSetter(field, set_BoxType_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_BoxType_1, AssignFromStack_BoxType_1);
            field = type.GetField("itemId", flag);
            app.RegisterCLRFieldGetter(field, get_itemId_2);
            app.RegisterCLRFieldSetter(field, set_itemId_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_itemId_2, AssignFromStack_itemId_2);
            field = type.GetField("ItemCounts", flag);
            app.RegisterCLRFieldGetter(field, get_ItemCounts_3);
            app.RegisterCLRFieldSetter(field, set_ItemCounts_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_ItemCounts_3, AssignFromStack_ItemCounts_3);
            field = type.GetField("RandomType", flag);
            app.RegisterCLRFieldGetter(field, get_RandomType_4);
            app.RegisterCLRFieldSetter(field, set_RandomType_4);
            app.RegisterCLRFieldBinding(field, CopyToStack_RandomType_4, AssignFromStack_RandomType_4);
        }

        static object get_ItemList_0(ref object o)
        {
            return ((Fish.Config.ItemBoxTable)o).ItemList;
        }

        /// <summary>
        /// A reference cannot be stored in a StackObject's Value, so the list goes to PushObject
        /// together with __mStack, the managed list that holds object references for stack slots;
        /// PushObject's result is passed back as the pointer to continue from.
        /// </summary>
        static unsafe StackObject* CopyToStack_ItemList_0(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.ItemBoxTable)o).ItemList;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_ItemList_0(ref object o, object v)
        {
            ((Fish.Config.ItemBoxTable)o).ItemList = (System.Collections.Generic.List<System.Int32>)v;
        }

        static unsafe StackObject* AssignFromStack_ItemList_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The slot is turned back into an object with StackObject.ToObject and passed through
            // CheckCLRTypes for List<int> before the cast.
            System.Collections.Generic.List<System.Int32> @ItemList = (System.Collections.Generic.List<System.Int32>)typeof(System.Collections.Generic.List<System.Int32>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            ((Fish.Config.ItemBoxTable)o).ItemList = @ItemList;
            // Unlike CopyToStack, this returns the pointer it received unchanged; it reads the
            // slot but does not move past it.
            return ptr_of_this_method;
        }

        static object get_BoxType_1(ref object o)
        {
            return ((Fish.Config.ItemBoxTable)o).BoxType;
        }

        /// <summary>
        /// Ints are stored inline. With BoxType 3, the slot at __ret gets ObjectType Integer and
        /// Value 3, and __ret + 1 is returned as the next free slot, since exactly one slot was
        /// filled.
        /// </summary>
        static unsafe StackObject* CopyToStack_BoxType_1(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.ItemBoxTable)o).BoxType;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        /// <summary>
        /// The cast unboxes, so v must be a boxed int; a boxed long or short throws
        /// InvalidCastException instead of being converted.
        /// </summary>
        static void set_BoxType_1(ref object o, object v)
        {
            ((Fish.Config.ItemBoxTable)o).BoxType = (System.Int32)v;
        }

        static unsafe StackObject* AssignFromStack_BoxType_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Reads the raw int from the slot's Value without checking its ObjectType, so the
            // caller must have placed an int there.
            System.Int32 @BoxType = ptr_of_this_method->Value;

            ((Fish.Config.ItemBoxTable)o).BoxType = @BoxType;
            return ptr_of_this_method;
        }

        static object get_itemId_2(ref object o)
        {
            return ((Fish.Config.ItemBoxTable)o).itemId;
        }

        static unsafe StackObject* CopyToStack_itemId_2(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.ItemBoxTable)o).itemId;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        static void set_itemId_2(ref object o, object v)
        {
            ((Fish.Config.ItemBoxTable)o).itemId = (System.Int32)v;
        }

        static unsafe StackObject* AssignFromStack_itemId_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @itemId = ptr_of_this_method->Value;

            ((Fish.Config.ItemBoxTable)o).itemId = @itemId;
            return ptr_of_this_method;
        }

        static object get_ItemCounts_3(ref object o)
        {
            return ((Fish.Config.ItemBoxTable)o).ItemCounts;
        }

        /// <summary>
        /// Uses the same reference path as ItemList: the ItemCounts list goes through PushObject
        /// and __mStack instead of being stored inline.
        /// </summary>
        static unsafe StackObject* CopyToStack_ItemCounts_3(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.ItemBoxTable)o).ItemCounts;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_ItemCounts_3(ref object o, object v)
        {
            ((Fish.Config.ItemBoxTable)o).ItemCounts = (System.Collections.Generic.List<System.Int32>)v;
        }

        static unsafe StackObject* AssignFromStack_ItemCounts_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // As with ItemList, the value goes through ToObject and CheckCLRTypes before being
            // cast to List<int> and assigned.
            System.Collections.Generic.List<System.Int32> @ItemCounts = (System.Collections.Generic.List<System.Int32>)typeof(System.Collections.Generic.List<System.Int32>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            ((Fish.Config.ItemBoxTable)o).ItemCounts = @ItemCounts;
            return ptr_of_this_method;
        }

        static object get_RandomType_4(ref object o)
        {
            return ((Fish.Config.ItemBoxTable)o).RandomType;
        }

        /// <summary>
        /// Same inline layout as BoxType: one Integer slot is filled and the pointer moves forward
        /// by one.
        /// </summary>
        static unsafe StackObject* CopyToStack_RandomType_4(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.ItemBoxTable)o).RandomType;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        static void set_RandomType_4(ref object o, object v)
        {
            ((Fish.Config.ItemBoxTable)o).RandomType = (System.Int32)v;
        }

        /// <summary>
        /// Mirrors AssignFromStack_BoxType_1: RandomType takes the slot's Value, and the pointer
        /// comes back unadvanced.
        /// </summary>
        static unsafe StackObject* AssignFromStack_RandomType_4(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @RandomType = ptr_of_this_method->Value;

            ((Fish.Config.ItemBoxTable)o).RandomType = @RandomType;
            return ptr_of_this_method;
        }
    }
}
