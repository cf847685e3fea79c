/*
 * Lets ILRuntime-interpreted code read and write six Int32 fields of Fish.Config.Forge through
 * direct field access: the four crystal fields, weapon_unlock and eldstone. Register looks each
 * field up by name and gives the AppDomain a boxed getter and setter plus a pair that copies the
 * value to and from an interpreter stack slot. Because every field bound here is an int, the stack
 * pair never uses the managed object list. Reads tag the slot Integer and store the number in its
 * Value, and writes take that Value back out. The six fields follow one identical pattern, so a
 * change to one usually has to be repeated for the rest.
 */
using System;
using System.Reflection;
using ILRuntime.Other;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using ILRuntime.CLR.Utils;
namespace ILRuntime.Runtime.Generated
{
    /// <summary>
    /// Unlike the Fish binding, this class is not partial, and every accessor works only with Int32
    /// values.
    /// </summary>
    unsafe class Fish_Config_Binding_Forge_Binding
    {
        /// <summary>
        /// The registration order follows the suffixes _0 to _5. What matters is that each field
        /// keeps its own four delegates, not the order of the blocks.
        /// </summary>
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // Finds a field of any visibility, static or instance, but only one declared on
            // Fish.Config.Forge itself, not one it inherits.
            BindingFlags flag = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            Type type = typeof(Fish.Config.Forge);
            FieldInfo field;
            // GetField matches the name exactly and case-sensitively, so renaming a Forge field
            // without updating this string leaves field null for the three calls that follow.
            field = type.GetField("redcrystal", flag);
            app.RegisterCLRFieldGetter(field, get_redcrystal_0);
            app.RegisterCLRFieldSetter(field, set_redcrystal_0);
            // The boxed pair serves paths that pass values as object, while this pair works
            // directly on interpreter stack slots.
            app.RegisterCLRFieldBinding(field, CopyToStack_redcrystal_0, AssignFromStack_redcrystal_0);
            field = type.GetField("bluecrystal", flag);
            app.RegisterCLRFieldGetter(field, get_bluecrystal_1);
            app.RegisterCLRFieldSetter(field, set_bluecrystal_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_bluecrystal_1, AssignFromStack_bluecrystal_1);
            field = type.GetField("yellowcrystal", flag);
            app.RegisterCLRFieldGetter(field, get_yellowcrystal_2);
            app.RegisterCLRFieldSetter(field, set_yellowcrystal_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_yellowcrystal_2, AssignFromStack_yellowcrystal_2);
            field = type.GetField("purplecrystal", flag);
            app.RegisterCLRFieldGetter(field, get_purplecrystal_3);
            app.RegisterCLRFieldSetter(field, set_purplecrystal_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_purplecrystal_3, AssignFromStack_purplecrystal_3);
            field = type.GetField("weapon_unlock", flag);
            app.RegisterCLRFieldGetter(field, get_weapon_unlock_4);
            app.RegisterCLRFieldSetter(field, set_weapon_unlock_4);
            app.RegisterCLRFieldBinding(field, CopyToStack_weapon_unlock_4, AssignFromStack_weapon_unlock_4);
            field = type.GetField("eldstone", flag);
            app.RegisterCLRFieldGetter(field, get_eldstone_5);
            app.RegisterCLRFieldSetter(field, set_eldstone_5);
            app.RegisterCLRFieldBinding(field, CopyToStack_eldstone_5, AssignFromStack_eldstone_5);


        }



        /// <summary>
        /// Returns the int boxed as object. A receiver that is not a Fish.Config.Forge throws
        /// InvalidCastException at the cast, as in every accessor in this class.
        /// </summary>
        static object get_redcrystal_0(ref object o)
        {
            return ((Fish.Config.Forge)o).redcrystal;
        }

        /// <summary>
        /// The int is written straight into the slot at __ret: a redcrystal of 12 leaves it as
        /// Integer/12, and __ret + 1 is returned as the next slot.
        /// </summary>
        static StackObject* CopyToStack_redcrystal_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.Forge)o).redcrystal;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        /// <summary>
        /// Unboxing requires an exact boxed Int32; a boxed long, short or byte throws
        /// InvalidCastException even if the value fits.
        /// </summary>
        static void set_redcrystal_0(ref object o, object v)
        {
            ((Fish.Config.Forge)o).redcrystal = (System.Int32)v;
        }

        /// <summary>
        /// Writes the slot's raw Value into the field and returns ptr_of_this_method unchanged, so
        /// this method advances no slot itself.
        /// </summary>
        static StackObject* AssignFromStack_redcrystal_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Value is read without checking the slot's ObjectType, so the caller must make sure
            // the slot holds an int.
            System.Int32 @redcrystal = ptr_of_this_method->Value;

            ((Fish.Config.Forge)o).redcrystal = redcrystal;
            return ptr_of_this_method;
        }

        static object get_bluecrystal_1(ref object o)
        {
            return ((Fish.Config.Forge)o).bluecrystal;
        }

        static StackObject* CopyToStack_bluecrystal_1(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.Forge)o).bluecrystal;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        static void set_bluecrystal_1(ref object o, object v)
        {
            ((Fish.Config.Forge)o).bluecrystal = (System.Int32)v;
        }

        static StackObject* AssignFromStack_bluecrystal_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // A slot whose Value is 40 sets bluecrystal to 40.
            System.Int32 @bluecrystal = ptr_of_this_method->Value;

            ((Fish.Config.Forge)o).bluecrystal = bluecrystal;
            return ptr_of_this_method;
        }

        static object get_yellowcrystal_2(ref object o)
        {
            return ((Fish.Config.Forge)o).yellowcrystal;
        }

        /// <summary>
        /// Same raw-slot write as redcrystal; each CopyToStack here uses exactly one slot.
        /// </summary>
        static StackObject* CopyToStack_yellowcrystal_2(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.Forge)o).yellowcrystal;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        static void set_yellowcrystal_2(ref object o, object v)
        {
            ((Fish.Config.Forge)o).yellowcrystal = (System.Int32)v;
        }

        static StackObject* AssignFromStack_yellowcrystal_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Takes the slot's Value as the new yellowcrystal with no range check, so negative
            // numbers pass through as they are.
            System.Int32 @yellowcrystal = ptr_of_this_method->Value;

            ((Fish.Config.Forge)o).yellowcrystal = yellowcrystal;
            return ptr_of_this_method;
        }

        static object get_purplecrystal_3(ref object o)
        {
            return ((Fish.Config.Forge)o).purplecrystal;
        }

        /// <summary>
        /// A purplecrystal of 5 leaves the slot as Integer/5 and returns the pointer one slot
        /// further on.
        /// </summary>
        static StackObject* CopyToStack_purplecrystal_3(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.Forge)o).purplecrystal;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        static void set_purplecrystal_3(ref object o, object v)
        {
            ((Fish.Config.Forge)o).purplecrystal = (System.Int32)v;
        }

        static StackObject* AssignFromStack_purplecrystal_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @purplecrystal = ptr_of_this_method->Value;

            ((Fish.Config.Forge)o).purplecrystal = purplecrystal;
            return ptr_of_this_method;
        }

        /// <summary>
        /// weapon_unlock is bound exactly like the crystal fields, as a plain Int32.
        /// </summary>
        static object get_weapon_unlock_4(ref object o)
        {
            return ((Fish.Config.Forge)o).weapon_unlock;
        }

        /// <summary>
        /// A weapon_unlock of 1 is stored as Integer/1 in the slot at __ret.
        /// </summary>
        static StackObject* CopyToStack_weapon_unlock_4(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.Forge)o).weapon_unlock;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        /// <summary>
        /// Same exact-Int32 unboxing rule as the other setters in this class.
        /// </summary>
        static void set_weapon_unlock_4(ref object o, object v)
        {
            ((Fish.Config.Forge)o).weapon_unlock = (System.Int32)v;
        }

        static StackObject* AssignFromStack_weapon_unlock_4(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @weapon_unlock = ptr_of_this_method->Value;

            ((Fish.Config.Forge)o).weapon_unlock = weapon_unlock;
            return ptr_of_this_method;
        }

        static object get_eldstone_5(ref object o)
        {
            return ((Fish.Config.Forge)o).eldstone;
        }

        /// <summary>
        /// An eldstone of 0 still writes an Integer tag and a 0 into the slot and advances one
        /// slot.
        /// </summary>
        static StackObject* CopyToStack_eldstone_5(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.Forge)o).eldstone;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        static void set_eldstone_5(ref object o, object v)
        {
            ((Fish.Config.Forge)o).eldstone = (System.Int32)v;
        }

        /// <summary>
        /// Like every AssignFromStack here, this copies Value into the field and hands back the
        /// pointer it was given.
        /// </summary>
        static StackObject* AssignFromStack_eldstone_5(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @eldstone = ptr_of_this_method->Value;

            ((Fish.Config.Forge)o).eldstone = eldstone;
            return ptr_of_this_method;
        }


    }
}
