/*
 * Exposes the six public instance fields of CfgLongKa.LongKaTable to ILRuntime-interpreted code
 * without reflection. Register resolves each field by name and registers four handlers per field:
 * a boxed getter, a boxed setter, a copy-to-stack routine and an assign-from-stack routine. Every
 * handler casts the incoming object o to LongKaTable, so o must be a real LongKaTable instance.
 * The five string fields move through the managed object list (__mStack). The int field BigRoomId
 * is written into and read from the StackObject slot directly.
 */
using System;
using System.Reflection;
using UnityEngine;

using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using AutoList = ILRuntime.Other.UncheckedList<object>;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Fish_Config_Binding_CfgLongKa_Binding_LongKaTable_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // Static is included only because the flag set is shared; these are instance fields,
            // and Instance in the set lets GetField find them.
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            FieldInfo field;
            // The nested type is named in full, and all field lookups below run against it.
            Type type = typeof(Fish.Config.CfgLongKa.LongKaTable);

            // The numeric suffixes 0 to 5 on the handlers only tell the six fields apart, and each
            // field's four handlers share one suffix.
            field = type.GetField("SpriteName", flag);
            app.RegisterCLRFieldGetter(field, get_SpriteName_0);
            app.RegisterCLRFieldSetter(field, set_SpriteName_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_SpriteName_0, AssignFromStack_SpriteName_0);

            field = type.GetField("Name", flag);
            app.RegisterCLRFieldGetter(field, get_Name_1);
            app.RegisterCLRFieldSetter(field, set_Name_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_Name_1, AssignFromStack_Name_1);

            field = type.GetField("ThemeName", flag);
            app.RegisterCLRFieldGetter(field, get_ThemeName_2);
            app.RegisterCLRFieldSetter(field, set_ThemeName_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_ThemeName_2, AssignFromStack_ThemeName_2);

            field = type.GetField("ThemeDesc", flag);
            app.RegisterCLRFieldGetter(field, get_ThemeDesc_3);
            app.RegisterCLRFieldSetter(field, set_ThemeDesc_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_ThemeDesc_3, AssignFromStack_ThemeDesc_3);

            field = type.GetField("CardDesc", flag);
            app.RegisterCLRFieldGetter(field, get_CardDesc_4);
            app.RegisterCLRFieldSetter(field, set_CardDesc_4);
            app.RegisterCLRFieldBinding(field, CopyToStack_CardDesc_4, AssignFromStack_CardDesc_4);

            field = type.GetField("BigRoomId", flag);
            app.RegisterCLRFieldGetter(field, get_BigRoomId_5);
            app.RegisterCLRFieldSetter(field, set_BigRoomId_5);
            app.RegisterCLRFieldBinding(field, CopyToStack_BigRoomId_5, AssignFromStack_BigRoomId_5);


        }



        /// <summary>
        /// Reads SpriteName from the instance passed by reference and returns it as an object for
        /// the boxed access path.
        /// </summary>
        static object get_SpriteName_0(ref object o)
        {
            return ((Fish.Config.CfgLongKa.LongKaTable)o).SpriteName;
        }

        /// <summary>
        /// Strings are reference types, so PushObject stores the value via __mStack rather than
        /// inside the slot, and returns the slot after __ret.
        /// </summary>
        static StackObject* CopyToStack_SpriteName_0(ref object o, ILIntepreter __intp, StackObject* __ret, AutoList __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgLongKa.LongKaTable)o).SpriteName;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// The cast accepts null or a string; any other object type throws InvalidCastException.
        /// </summary>
        static void set_SpriteName_0(ref object o, object v)
        {
            ((Fish.Config.CfgLongKa.LongKaTable)o).SpriteName = (System.String)v;
        }

        /// <summary>
        /// Reads the new value from the stack slot and stores it in the field. The same slot
        /// pointer is returned, so the caller decides how far to pop.
        /// </summary>
        static StackObject* AssignFromStack_SpriteName_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, AutoList __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // ToObject pulls the slot's object from __mStack and CheckCLRTypes converts it to a
            // CLR string before the cast.
            System.String @SpriteName = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.Config.CfgLongKa.LongKaTable)o).SpriteName = @SpriteName;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Name uses the same string getter, copy, setter and assign pattern as SpriteName.
        /// </summary>
        static object get_Name_1(ref object o)
        {
            return ((Fish.Config.CfgLongKa.LongKaTable)o).Name;
        }

        static StackObject* CopyToStack_Name_1(ref object o, ILIntepreter __intp, StackObject* __ret, AutoList __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgLongKa.LongKaTable)o).Name;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_Name_1(ref object o, object v)
        {
            ((Fish.Config.CfgLongKa.LongKaTable)o).Name = (System.String)v;
        }

        static StackObject* AssignFromStack_Name_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, AutoList __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @Name = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.Config.CfgLongKa.LongKaTable)o).Name = @Name;
            return ptr_of_this_method;
        }

        /// <summary>
        /// ThemeName is another string field handled exactly like Name.
        /// </summary>
        static object get_ThemeName_2(ref object o)
        {
            return ((Fish.Config.CfgLongKa.LongKaTable)o).ThemeName;
        }

        static StackObject* CopyToStack_ThemeName_2(ref object o, ILIntepreter __intp, StackObject* __ret, AutoList __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgLongKa.LongKaTable)o).ThemeName;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_ThemeName_2(ref object o, object v)
        {
            ((Fish.Config.CfgLongKa.LongKaTable)o).ThemeName = (System.String)v;
        }

        static StackObject* AssignFromStack_ThemeName_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, AutoList __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @ThemeName = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.Config.CfgLongKa.LongKaTable)o).ThemeName = @ThemeName;
            return ptr_of_this_method;
        }

        /// <summary>
        /// ThemeDesc follows the same string pattern.
        /// </summary>
        static object get_ThemeDesc_3(ref object o)
        {
            return ((Fish.Config.CfgLongKa.LongKaTable)o).ThemeDesc;
        }

        static StackObject* CopyToStack_ThemeDesc_3(ref object o, ILIntepreter __intp, StackObject* __ret, AutoList __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgLongKa.LongKaTable)o).ThemeDesc;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_ThemeDesc_3(ref object o, object v)
        {
            ((Fish.Config.CfgLongKa.LongKaTable)o).ThemeDesc = (System.String)v;
        }

        static StackObject* AssignFromStack_ThemeDesc_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, AutoList __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @ThemeDesc = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.Config.CfgLongKa.LongKaTable)o).ThemeDesc = @ThemeDesc;
            return ptr_of_this_method;
        }

        /// <summary>
        /// CardDesc is the last string field with this pattern.
        /// </summary>
        static object get_CardDesc_4(ref object o)
        {
            return ((Fish.Config.CfgLongKa.LongKaTable)o).CardDesc;
        }

        static StackObject* CopyToStack_CardDesc_4(ref object o, ILIntepreter __intp, StackObject* __ret, AutoList __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgLongKa.LongKaTable)o).CardDesc;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_CardDesc_4(ref object o, object v)
        {
            ((Fish.Config.CfgLongKa.LongKaTable)o).CardDesc = (System.String)v;
        }

        static StackObject* AssignFromStack_CardDesc_4(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, AutoList __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @CardDesc = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.Config.CfgLongKa.LongKaTable)o).CardDesc = @CardDesc;
            return ptr_of_this_method;
        }

        static object get_BigRoomId_5(ref object o)
        {
            return ((Fish.Config.CfgLongKa.LongKaTable)o).BigRoomId;
        }

        /// <summary>
        /// Unlike the string fields, the int is written inline into the slot, which needs no
        /// __mStack entry and no boxing.
        /// </summary>
        static StackObject* CopyToStack_BigRoomId_5(ref object o, ILIntepreter __intp, StackObject* __ret, AutoList __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgLongKa.LongKaTable)o).BigRoomId;
            // Tagging the slot as Integer tells the interpreter how to read Value.
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            // Returning __ret + 1 marks exactly one slot as used by the pushed value.
            return __ret + 1;
        }

        /// <summary>
        /// Unboxing with (System.Int32) needs v to be a boxed int; a boxed long or short, for
        /// example, throws InvalidCastException, and null throws NullReferenceException.
        /// </summary>
        static void set_BigRoomId_5(ref object o, object v)
        {
            ((Fish.Config.CfgLongKa.LongKaTable)o).BigRoomId = (System.Int32)v;
        }

        static StackObject* AssignFromStack_BigRoomId_5(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, AutoList __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The value comes straight from the slot's Value field, which assumes the slot holds
            // an Integer.
            System.Int32 @BigRoomId = ptr_of_this_method->Value;
            ((Fish.Config.CfgLongKa.LongKaTable)o).BigRoomId = @BigRoomId;
            return ptr_of_this_method;
        }



    }
}
