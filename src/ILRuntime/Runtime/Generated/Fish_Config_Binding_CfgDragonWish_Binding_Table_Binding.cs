/*
 * Lets the ILRuntime interpreter read and write the nine public fields of CfgDragonWish.Table
 * without reflection on each access. Register looks each field up once and gives the AppDomain two
 * kinds of accessor: a getter and setter that pass the value boxed as object, and a
 * CopyToStack/AssignFromStack pair that moves the value directly between the field and an
 * interpreter stack slot. The int fields travel in a slot's 32-bit Value tagged as Integer.
 * GoldNum is a long, and its setter needs a boxed long. Every accessor casts its target to Table,
 * so any other object throws InvalidCastException.
 */
using ILRuntime.CLR.Method;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.CLR.Utils;
using ILRuntime.Other;
using ILRuntime.Runtime;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using System;
using System.Reflection;

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class Fish_Config_Binding_CfgDragonWish_Binding_Table_Binding
    {
        /// <summary>
        /// For each field, the same three calls run in turn: look the field up by name, register
        /// the boxed getter and setter, then register the stack pair. A misspelled name or a field
        /// that is not public yields a null FieldInfo from GetField.
        /// </summary>
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly limits the lookup to fields declared on Table itself, so a field
            // inherited from a base class would not be found. Because NonPublic is absent, only
            // public fields match.
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            FieldInfo field;
            Type type = typeof(Fish.Config.CfgDragonWish.Table);

            // The boxed pair serves callers that hold the value as object. The stack pair serves
            // interpreted code that loads or stores the field directly, so no boxing happens on
            // that path.
            field = type.GetField("RedItemId", flag);
            app.RegisterCLRFieldGetter(field, get_RedItemId_0);
            app.RegisterCLRFieldSetter(field, set_RedItemId_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_RedItemId_0, AssignFromStack_RedItemId_0);
            field = type.GetField("BlueItemId", flag);
            app.RegisterCLRFieldGetter(field, get_BlueItemId_1);
            app.RegisterCLRFieldSetter(field, set_BlueItemId_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_BlueItemId_1, AssignFromStack_BlueItemId_1);
            field = type.GetField("PurpleItemId", flag);
            app.RegisterCLRFieldGetter(field, get_PurpleItemId_2);
            app.RegisterCLRFieldSetter(field, set_PurpleItemId_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_PurpleItemId_2, AssignFromStack_PurpleItemId_2);
            field = type.GetField("GreenItemId", flag);
            app.RegisterCLRFieldGetter(field, get_GreenItemId_3);
            app.RegisterCLRFieldSetter(field, set_GreenItemId_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_GreenItemId_3, AssignFromStack_GreenItemId_3);
            // GoldNum is the only long field here. Its boxed getter and setter appear below and
            // use long rather than int.
            field = type.GetField("GoldNum", flag);
            app.RegisterCLRFieldGetter(field, get_GoldNum_4);
            app.RegisterCLRFieldSetter(field, set_GoldNum_4);
            app.RegisterCLRFieldBinding(field, CopyToStack_GoldNum_4, AssignFromStack_GoldNum_4);
            field = type.GetField("RedItemCount", flag);
            app.RegisterCLRFieldGetter(field, get_RedItemCount_5);
            app.RegisterCLRFieldSetter(field, set_RedItemCount_5);
            app.RegisterCLRFieldBinding(field, CopyToStack_RedItemCount_5, AssignFromStack_RedItemCount_5);
            field = type.GetField("BlueItemCount", flag);
            app.RegisterCLRFieldGetter(field, get_BlueItemCount_6);
            app.RegisterCLRFieldSetter(field, set_BlueItemCount_6);
            app.RegisterCLRFieldBinding(field, CopyToStack_BlueItemCount_6, AssignFromStack_BlueItemCount_6);
            field = type.GetField("PurpleItemCount", flag);
            app.RegisterCLRFieldGetter(field, get_PurpleItemCount_7);
            app.RegisterCLRFieldSetter(field, set_PurpleItemCount_7);
            app.RegisterCLRFieldBinding(field, CopyToStack_PurpleItemCount_7, AssignFromStack_PurpleItemCount_7);
            field = type.GetField("GreenItemCount", flag);
            app.RegisterCLRFieldGetter(field, get_GreenItemCount_8);
            app.RegisterCLRFieldSetter(field, set_GreenItemCount_8);
            app.RegisterCLRFieldBinding(field, CopyToStack_GreenItemCount_8, AssignFromStack_GreenItemCount_8);

        }
        /// <summary>
        /// Boxes the int as object. A null o throws NullReferenceException when the field is read,
        /// and a non-Table o throws InvalidCastException.
        /// </summary>
        static object get_RedItemId_0(ref object o)
        {
            return ((Fish.Config.CfgDragonWish.Table)o).RedItemId;
        }
        /// <summary>
        /// Writes the field into the slot at __ret and returns the slot after it, so exactly one
        /// slot is used. For example, RedItemId 7 leaves {Integer, 7} at __ret, and the caller
        /// continues at __ret + 1.
        /// </summary>
        static StackObject* CopyToStack_RedItemId_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgDragonWish.Table)o).RedItemId;
            // The Integer tag tells the interpreter to read Value as a plain int and not to look
            // it up in __mStack.
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
        /// <summary>
        /// v must hold a boxed int exactly. Unboxing a boxed long or short to int throws
        /// InvalidCastException rather than converting the value.
        /// </summary>
        static void set_RedItemId_0(ref object o, object v)
        {
            ((Fish.Config.CfgDragonWish.Table)o).RedItemId = (int)v;
        }
        /// <summary>
        /// Copies the slot's int into the field and returns the slot pointer unchanged. Any popping
        /// of the slot is left to the caller.
        /// </summary>
        static StackObject* AssignFromStack_RedItemId_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Value is read without checking the slot's ObjectType, so whatever 32 bits sit there
            // become the field's new value.
            int @RedItemId = ptr_of_this_method->Value;
            ((Fish.Config.CfgDragonWish.Table)o).RedItemId = @RedItemId;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Same layout as RedItemId: the int is boxed for the getter and travels unboxed in the
        /// stack pair.
        /// </summary>
        static object get_BlueItemId_1(ref object o)
        {
            return ((Fish.Config.CfgDragonWish.Table)o).BlueItemId;
        }
        /// <summary>
        /// One Integer-tagged slot holds BlueItemId, and the returned pointer is one past it.
        /// </summary>
        static StackObject* CopyToStack_BlueItemId_1(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgDragonWish.Table)o).BlueItemId;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
        static void set_BlueItemId_1(ref object o, object v)
        {
            ((Fish.Config.CfgDragonWish.Table)o).BlueItemId = (int)v;
        }
        /// <summary>
        /// Reads BlueItemId straight from the slot's Value, with no type check.
        /// </summary>
        static StackObject* AssignFromStack_BlueItemId_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            int @BlueItemId = ptr_of_this_method->Value;
            ((Fish.Config.CfgDragonWish.Table)o).BlueItemId = @BlueItemId;
            return ptr_of_this_method;
        }

        /// <summary>
        /// PurpleItemId follows the same int pattern. A non-Table o throws InvalidCastException.
        /// </summary>
        static object get_PurpleItemId_2(ref object o)
        {
            return ((Fish.Config.CfgDragonWish.Table)o).PurpleItemId;
        }
        /// <summary>
        /// Pushes PurpleItemId as an Integer slot and advances one slot.
        /// </summary>
        static StackObject* CopyToStack_PurpleItemId_2(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgDragonWish.Table)o).PurpleItemId;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
        static void set_PurpleItemId_2(ref object o, object v)
        {
            ((Fish.Config.CfgDragonWish.Table)o).PurpleItemId = (int)v;
        }
        /// <summary>
        /// Assigns the slot's raw Value to PurpleItemId and leaves the pointer where it was.
        /// </summary>
        static StackObject* AssignFromStack_PurpleItemId_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            int @PurpleItemId = ptr_of_this_method->Value;
            ((Fish.Config.CfgDragonWish.Table)o).PurpleItemId = @PurpleItemId;
            return ptr_of_this_method;
        }

        /// <summary>
        /// GreenItemId follows the same int pattern as the other item ids.
        /// </summary>
        static object get_GreenItemId_3(ref object o)
        {
            return ((Fish.Config.CfgDragonWish.Table)o).GreenItemId;
        }
        /// <summary>
        /// Pushes GreenItemId into one Integer slot and returns the next slot.
        /// </summary>
        static StackObject* CopyToStack_GreenItemId_3(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgDragonWish.Table)o).GreenItemId;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
        static void set_GreenItemId_3(ref object o, object v)
        {
            ((Fish.Config.CfgDragonWish.Table)o).GreenItemId = (int)v;
        }
        /// <summary>
        /// Stores the slot's Value into GreenItemId. The returned pointer is unchanged.
        /// </summary>
        static StackObject* AssignFromStack_GreenItemId_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            int @GreenItemId = ptr_of_this_method->Value;
            ((Fish.Config.CfgDragonWish.Table)o).GreenItemId = @GreenItemId;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Boxes the long GoldNum. A caller that unboxes the result must use long, not int.
        /// </summary>
        static object get_GoldNum_4(ref object o)
        {
            return ((Fish.Config.CfgDragonWish.Table)o).GoldNum;
        }

        /// <summary>
        /// v must be a boxed long. A boxed int, for example 100 boxed as int, throws
        /// InvalidCastException here even though the value would fit.
        /// </summary>
        static void set_GoldNum_4(ref object o, object v)
        {
            ((Fish.Config.CfgDragonWish.Table)o).GoldNum = (long)v;
        }

        /// <summary>
        /// RedItemCount, like the ids, is an int field.
        /// </summary>
        static object get_RedItemCount_5(ref object o)
        {
            return ((Fish.Config.CfgDragonWish.Table)o).RedItemCount;
        }
        /// <summary>
        /// Puts RedItemCount into one Integer slot and returns the slot after it.
        /// </summary>
        static StackObject* CopyToStack_RedItemCount_5(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgDragonWish.Table)o).RedItemCount;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
        static void set_RedItemCount_5(ref object o, object v)
        {
            ((Fish.Config.CfgDragonWish.Table)o).RedItemCount = (int)v;
        }
        /// <summary>
        /// Writes the slot's Value into RedItemCount without checking its tag.
        /// </summary>
        static StackObject* AssignFromStack_RedItemCount_5(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            int @RedItemCount = ptr_of_this_method->Value;
            ((Fish.Config.CfgDragonWish.Table)o).RedItemCount = @RedItemCount;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Boxes BlueItemCount as an int.
        /// </summary>
        static object get_BlueItemCount_6(ref object o)
        {
            return ((Fish.Config.CfgDragonWish.Table)o).BlueItemCount;
        }
        /// <summary>
        /// Pushes BlueItemCount as an Integer slot, one slot wide.
        /// </summary>
        static StackObject* CopyToStack_BlueItemCount_6(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgDragonWish.Table)o).BlueItemCount;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
        static void set_BlueItemCount_6(ref object o, object v)
        {
            ((Fish.Config.CfgDragonWish.Table)o).BlueItemCount = (int)v;
        }
        /// <summary>
        /// Copies the slot's int into BlueItemCount and returns the same pointer.
        /// </summary>
        static StackObject* AssignFromStack_BlueItemCount_6(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            int @BlueItemCount = ptr_of_this_method->Value;
            ((Fish.Config.CfgDragonWish.Table)o).BlueItemCount = @BlueItemCount;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Boxes PurpleItemCount as an int.
        /// </summary>
        static object get_PurpleItemCount_7(ref object o)
        {
            return ((Fish.Config.CfgDragonWish.Table)o).PurpleItemCount;
        }
        /// <summary>
        /// Pushes PurpleItemCount and advances one slot.
        /// </summary>
        static StackObject* CopyToStack_PurpleItemCount_7(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgDragonWish.Table)o).PurpleItemCount;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
        static void set_PurpleItemCount_7(ref object o, object v)
        {
            ((Fish.Config.CfgDragonWish.Table)o).PurpleItemCount = (int)v;
        }
        /// <summary>
        /// Assigns the slot's Value to PurpleItemCount. The pointer is returned unchanged.
        /// </summary>
        static StackObject* AssignFromStack_PurpleItemCount_7(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            int @PurpleItemCount = ptr_of_this_method->Value;
            ((Fish.Config.CfgDragonWish.Table)o).PurpleItemCount = @PurpleItemCount;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Boxes GreenItemCount, the last of the nine fields registered above.
        /// </summary>
        static object get_GreenItemCount_8(ref object o)
        {
            return ((Fish.Config.CfgDragonWish.Table)o).GreenItemCount;
        }
        /// <summary>
        /// Pushes GreenItemCount into one Integer slot and returns the next slot.
        /// </summary>
        static StackObject* CopyToStack_GreenItemCount_8(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgDragonWish.Table)o).GreenItemCount;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
        static void set_GreenItemCount_8(ref object o, object v)
        {
            ((Fish.Config.CfgDragonWish.Table)o).GreenItemCount = (int)v;
        }
        /// <summary>
        /// Stores the slot's int into GreenItemCount and leaves the pointer where it was.
        /// </summary>
        static StackObject* AssignFromStack_GreenItemCount_8(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            int @GreenItemCount = ptr_of_this_method->Value;
            ((Fish.Config.CfgDragonWish.Table)o).GreenItemCount = @GreenItemCount;
            return ptr_of_this_method;
        }


    }
}
