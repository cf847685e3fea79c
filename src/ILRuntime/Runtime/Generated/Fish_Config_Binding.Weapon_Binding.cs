/*
 * Registers four fields of Fish.Config.Weapon with an ILRuntime AppDomain so that interpreted code
 * can get and set them without reflection. Register pairs each field with a boxed getter and
 * setter, plus stack copy and assign handlers that the interpreter uses when it moves the value
 * through StackObject slots. The setters unbox to each field's exact type: long for multiple and
 * weaponCost, int for weaponId, and float for cooldown.
 */
using System;
using System.Reflection;
using ILRuntime.Other;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class Fish_Config_Binding_Weapon_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // Instance and Static are both included so that one flag set finds a field of either
            // kind, while DeclaredOnly keeps fields from base types out.
            BindingFlags flag = System.Reflection.BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            Type type = typeof(global::Fish.Config.Weapon);

            FieldInfo field;
            field = type.GetField("multiple", flag);
            app.RegisterCLRFieldGetter(field, get_multiple_0);
            app.RegisterCLRFieldSetter(field, set_multiple_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_multiple_0, AssignFromStack_multiple_0);
            field = type.GetField("weaponCost", flag);
            app.RegisterCLRFieldGetter(field, get_weaponCost_1);
            app.RegisterCLRFieldSetter(field, set_weaponCost_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_weaponCost_1, AssignFromStack_weaponCost_1);
            field = type.GetField("weaponId", flag);
            app.RegisterCLRFieldGetter(field, get_weaponId_2);
            app.RegisterCLRFieldSetter(field, set_weaponId_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_weaponId_2, AssignFromStack_weaponId_2);
            field = type.GetField("cooldown", flag);
            app.RegisterCLRFieldGetter(field, get_cooldown_3);
            app.RegisterCLRFieldSetter(field, set_cooldown_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_cooldown_3, AssignFromStack_cooldown_3);


        }



        /// <summary>
        /// Returns multiple boxed as a long, so a caller that expects an int must convert it rather
        /// than unbox it.
        /// </summary>
        static object get_multiple_0(ref object o)
        {
            return ((global::Fish.Config.Weapon)o).multiple;
        }

        /// <summary>
        /// The cast unboxes, so v must carry a boxed long; a boxed int such as 2 throws
        /// InvalidCastException instead of widening to 2L.
        /// </summary>
        static void set_multiple_0(ref object o, object v)
        {
            ((global::Fish.Config.Weapon)o).multiple = (System.Int64)v;
        }


        static object get_weaponCost_1(ref object o)
        {
            return ((global::Fish.Config.Weapon)o).weaponCost;
        }

        static void set_weaponCost_1(ref object o, object v)
        {
            ((global::Fish.Config.Weapon)o).weaponCost = (System.Int64)v;
        }
        static object get_weaponId_2(ref object o)
        {
            return ((global::Fish.Config.Weapon)o).weaponId;
        }
        /// <summary>
        /// Tags the slot as Integer, stores weaponId in it and returns __ret + 1 to report one
        /// pushed slot.
        /// </summary>
        static StackObject* CopyToStack_weaponId_2(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.Weapon)o).weaponId;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        static void set_weaponId_2(ref object o, object v)
        {
            ((global::Fish.Config.Weapon)o).weaponId = (System.Int32)v;
        }
        /// <summary>
        /// Reads Value as an int without checking the slot's type tag, and leaves the stack pointer
        /// where it was.
        /// </summary>
        static StackObject* AssignFromStack_weaponId_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @weaponId = ptr_of_this_method->Value;
            ((global::Fish.Config.Weapon)o).weaponId = weaponId;
            return ptr_of_this_method;
        }

        static object get_cooldown_3(ref object o)
        {
            return ((global::Fish.Config.Weapon)o).cooldown;
        }

        /// <summary>
        /// cooldown is a float, so v must be a boxed float; a boxed double such as 1.5 throws.
        /// </summary>
        static void set_cooldown_3(ref object o, object v)
        {
            ((global::Fish.Config.Weapon)o).cooldown = (System.Single)v;
        }


    }
}
