/*
 * Exposes the fields of Fish.Config.ConfigWing to the ILRuntime interpreter through registered
 * accessors instead of per-access reflection. Register looks up each field by name and gives the
 * AppDomain two kinds of accessor per field: get/set delegates that work on boxed objects, and a
 * CopyToStack/AssignFromStack pair that reads or writes interpreter stack slots directly. The int
 * field wingId travels as a raw value in a slot tagged Integer. Strings, arrays and lists go
 * through the managed object stack via PushObject and StackObject.ToObject. Every accessor casts
 * its target to ConfigWing, so a target of any other type throws InvalidCastException and a null
 * target throws NullReferenceException.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using ILRuntime.CLR.Utils;
using ILRuntime.Other;

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class Fish_Config_Binding_ConfigWing_Binding
    {
        /// <summary>
        /// Field names are passed as plain strings, so they must match the declarations in
        /// ConfigWing exactly. The numeric suffix on each helper follows the order of the
        /// registrations below.
        /// </summary>
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly limits the lookup to fields declared on ConfigWing itself, so an
            // inherited field is not found. Instance and Static together with Public and NonPublic
            // let a field of any kind or visibility match.
            BindingFlags flag = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            Type type = typeof(Fish.Config.ConfigWing);
            FieldInfo field;
            field = type.GetField("speciality", flag);
            app.RegisterCLRFieldGetter(field, get_speciality_0);
            app.RegisterCLRFieldSetter(field, set_speciality_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_speciality_0, AssignFromStack_speciality_0);
            field = type.GetField("ui_scale", flag);
            app.RegisterCLRFieldGetter(field, get_ui_scale_1);
            app.RegisterCLRFieldSetter(field, set_ui_scale_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_ui_scale_1, AssignFromStack_ui_scale_1);
            field = type.GetField("width", flag);
            app.RegisterCLRFieldGetter(field, get_width_2);
            app.RegisterCLRFieldSetter(field, set_width_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_width_2, AssignFromStack_width_2);
            field = type.GetField("name", flag);
            app.RegisterCLRFieldGetter(field, get_name_3);
            app.RegisterCLRFieldSetter(field, set_name_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_name_3, AssignFromStack_name_3);
            field = type.GetField("effects", flag);
            app.RegisterCLRFieldGetter(field, get_effects_4);
            app.RegisterCLRFieldSetter(field, set_effects_4);
            app.RegisterCLRFieldBinding(field, CopyToStack_effects_4, AssignFromStack_effects_4);
            field = type.GetField("obtain", flag);
            app.RegisterCLRFieldGetter(field, get_obtain_5);
            app.RegisterCLRFieldSetter(field, set_obtain_5);
            app.RegisterCLRFieldBinding(field, CopyToStack_obtain_5, AssignFromStack_obtain_5);
            field = type.GetField("wingId", flag);
            app.RegisterCLRFieldGetter(field, get_wingId_6);
            app.RegisterCLRFieldSetter(field, set_wingId_6);
            app.RegisterCLRFieldBinding(field, CopyToStack_wingId_6, AssignFromStack_wingId_6);
            field = type.GetField("series_icon", flag);
            app.RegisterCLRFieldGetter(field, get_series_icon_7);
            app.RegisterCLRFieldSetter(field, set_series_icon_7);
            app.RegisterCLRFieldBinding(field, CopyToStack_series_icon_7, AssignFromStack_series_icon_7);
            field = type.GetField("series", flag);
            app.RegisterCLRFieldGetter(field, get_series_8);
            app.RegisterCLRFieldSetter(field, set_series_8);
            app.RegisterCLRFieldBinding(field, CopyToStack_series_8, AssignFromStack_series_8);


        }



        /// <summary>
        /// Returns the list reference itself, so changes made through the returned list are visible
        /// on the ConfigWing.
        /// </summary>
        static object get_speciality_0(ref object o)
        {
            return ((Fish.Config.ConfigWing)o).speciality;
        }
        /// <summary>
        /// Reference-typed values are not written into the slot's Value. Instead, PushObject stores
        /// the list in __mStack and returns the stack pointer the interpreter continues from.
        /// </summary>
        static StackObject* CopyToStack_speciality_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.ConfigWing)o).speciality;

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// The cast accepts only a List&lt;int[]&gt; or null; any other object in v throws
        /// InvalidCastException.
        /// </summary>
        static void set_speciality_0(ref object o, object v)
        {
            ((Fish.Config.ConfigWing)o).speciality = (System.Collections.Generic.List<System.Int32[]>)v;
        }
        /// <summary>
        /// Turns the slot at ptr_of_this_method back into an object with StackObject.ToObject,
        /// converts it with CheckCLRTypes to the list type and stores it. The pointer is returned
        /// unchanged, so this helper does not move the stack.
        /// </summary>
        static StackObject* AssignFromStack_speciality_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Collections.Generic.List<System.Int32[]> @speciality = (System.Collections.Generic.List<System.Int32[]>)typeof(System.Collections.Generic.List<System.Int32[]>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.Config.ConfigWing)o).speciality = @speciality;
            return ptr_of_this_method;
        }

        static object get_ui_scale_1(ref object o)
        {
            return ((Fish.Config.ConfigWing)o).ui_scale;
        }
        /// <summary>
        /// Unboxing with (System.Single) accepts only a boxed float: 1.5f works, while a boxed 1.5
        /// (a double) or a boxed int throws InvalidCastException instead of converting.
        /// </summary>
        static void set_ui_scale_1(ref object o, object v)
        {
            ((Fish.Config.ConfigWing)o).ui_scale = (System.Single)v;
        }

        static object get_width_2(ref object o)
        {
            return ((Fish.Config.ConfigWing)o).width;
        }
        /// <summary>
        /// Uses the same unboxing rule as the ui_scale setter, so v must hold exactly a float.
        /// </summary>
        static void set_width_2(ref object o, object v)
        {
            ((Fish.Config.ConfigWing)o).width = (System.Single)v;
        }

        static object get_name_3(ref object o)
        {
            return ((Fish.Config.ConfigWing)o).name;
        }
        /// <summary>
        /// Like the list, the string goes through PushObject into __mStack rather than into the
        /// slot's Value.
        /// </summary>
        static StackObject* CopyToStack_name_3(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.ConfigWing)o).name;

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// A null v clears name; any non-string throws InvalidCastException.
        /// </summary>
        static void set_name_3(ref object o, object v)
        {
            ((Fish.Config.ConfigWing)o).name = (System.String)v;
        }
        /// <summary>
        /// Follows the same path as the other reference fields: the slot becomes an object via
        /// ToObject, is checked against System.String with CheckCLRTypes, and is then assigned.
        /// </summary>
        static StackObject* AssignFromStack_name_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @name = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.Config.ConfigWing)o).name = @name;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Returns the array reference, so editing its elements changes the array held by this
        /// ConfigWing.
        /// </summary>
        static object get_effects_4(ref object o)
        {
            return ((Fish.Config.ConfigWing)o).effects;
        }
        static StackObject* CopyToStack_effects_4(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.ConfigWing)o).effects;

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_effects_4(ref object o, object v)
        {
            ((Fish.Config.ConfigWing)o).effects = (System.Int32[])v;
        }
        /// <summary>
        /// After CheckCLRTypes, the result must be an int[] or null; any other array type, such as
        /// long[], makes the cast throw.
        /// </summary>
        static StackObject* AssignFromStack_effects_4(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32[] @effects = (System.Int32[])typeof(System.Int32[]).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.Config.ConfigWing)o).effects = @effects;
            return ptr_of_this_method;
        }

        static object get_obtain_5(ref object o)
        {
            return ((Fish.Config.ConfigWing)o).obtain;
        }
        static StackObject* CopyToStack_obtain_5(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.ConfigWing)o).obtain;

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_obtain_5(ref object o, object v)
        {
            ((Fish.Config.ConfigWing)o).obtain = (System.String)v;
        }
        static StackObject* AssignFromStack_obtain_5(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @obtain = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.Config.ConfigWing)o).obtain = @obtain;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Boxes wingId, so the caller receives a copy of the value rather than a link to the
        /// field.
        /// </summary>
        static object get_wingId_6(ref object o)
        {
            return ((Fish.Config.ConfigWing)o).wingId;
        }
        /// <summary>
        /// Unlike the reference fields, the int is written straight into the slot at __ret, with no
        /// entry in __mStack.
        /// </summary>
        static StackObject* CopyToStack_wingId_6(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.ConfigWing)o).wingId;
            // The Integer tag tells the interpreter how to read Value. Without this write, the
            // slot would keep whatever ObjectType it held before.
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            // The value fills exactly one slot, so the next free slot is __ret + 1. For a wingId
            // of 7, the slot holds (Integer, 7) and the pointer advances by one.
            return __ret + 1;
        }
        /// <summary>
        /// Only a boxed int unboxes here; a boxed long or short throws InvalidCastException.
        /// </summary>
        static void set_wingId_6(ref object o, object v)
        {
            ((Fish.Config.ConfigWing)o).wingId = (System.Int32)v;
        }
        static StackObject* AssignFromStack_wingId_6(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The int is taken straight from the slot's Value, and the slot's ObjectType is not
            // checked before the read.
            System.Int32 @wingId = ptr_of_this_method->Value;
            ((Fish.Config.ConfigWing)o).wingId = @wingId;
            return ptr_of_this_method;
        }

        static object get_series_icon_7(ref object o)
        {
            return ((Fish.Config.ConfigWing)o).series_icon;
        }
        static StackObject* CopyToStack_series_icon_7(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.ConfigWing)o).series_icon;

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_series_icon_7(ref object o, object v)
        {
            ((Fish.Config.ConfigWing)o).series_icon = (System.String)v;
        }
        /// <summary>
        /// Follows the same path as name and obtain: ToObject, then CheckCLRTypes against String,
        /// then assignment. The pointer is returned unmoved.
        /// </summary>
        static StackObject* AssignFromStack_series_icon_7(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @series_icon = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.Config.ConfigWing)o).series_icon = @series_icon;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Returns the string reference held in series.
        /// </summary>
        static object get_series_8(ref object o)
        {
            return ((Fish.Config.ConfigWing)o).series;
        }
        static StackObject* CopyToStack_series_8(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.ConfigWing)o).series;

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_series_8(ref object o, object v)
        {
            ((Fish.Config.ConfigWing)o).series = (System.String)v;
        }
        /// <summary>
        /// Converts and stores series the same way as the other string fields, leaving the stack
        /// pointer where it was.
        /// </summary>
        static StackObject* AssignFromStack_series_8(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @series = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.Config.ConfigWing)o).series = @series;
            return ptr_of_this_method;
        }



    }
}
