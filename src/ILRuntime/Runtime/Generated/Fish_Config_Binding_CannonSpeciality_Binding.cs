/*
 * Exposes five public fields of the config type CannonSpeciality (id, desc, icon, name and levels)
 * to ILRuntime's interpreter. Register must run on the AppDomain before interpreted code touches
 * these fields. It looks up each field by reflection and hands the domain four delegates per
 * field. Two of them move values through plain objects, and the other two move values between the
 * field and an interpreter stack slot. The int field is written into the slot itself, while the
 * string and list fields go through the managed object stack.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Reflection;
using ILRuntime.CLR.Utils;
using ILRuntime.Other;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    /// <summary>
    /// The class is unsafe because the stack handlers take and return raw StackObject pointers.
    /// </summary>
    unsafe class Fish_Config_Binding_CannonSpeciality_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly limits the lookup to fields declared on CannonSpeciality itself, so
            // GetField would return null for an inherited field.
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            Type type = typeof(global::Fish.Config.CannonSpeciality);
            FieldInfo field;
            field = type.GetField("id", flag);
            app.RegisterCLRFieldGetter(field, get_id_0);
            app.RegisterCLRFieldSetter(field, set_id_0);
            // The stack pair lets the interpreter read or write the field straight from its
            // evaluation stack, instead of going through the object-typed getter and setter above.
            app.RegisterCLRFieldBinding(field, CopyToStack_id_0, AssignFromStack_id_0);
            field = type.GetField("desc", flag);
            app.RegisterCLRFieldGetter(field, get_desc_1);
            app.RegisterCLRFieldSetter(field, set_desc_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_desc_1, AssignFromStack_desc_1);
            field = type.GetField("icon", flag);
            app.RegisterCLRFieldGetter(field, get_icon_2);
            app.RegisterCLRFieldSetter(field, set_icon_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_icon_2, AssignFromStack_icon_2);
            field = type.GetField("name", flag);
            app.RegisterCLRFieldGetter(field, get_name_3);
            app.RegisterCLRFieldSetter(field, set_name_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_name_3, AssignFromStack_name_3);
            field = type.GetField("levels", flag);
            app.RegisterCLRFieldGetter(field, get_levels_4);
            app.RegisterCLRFieldSetter(field, set_levels_4);
            app.RegisterCLRFieldBinding(field, CopyToStack_levels_4, AssignFromStack_levels_4);

        }


        /// <summary>
        /// The field is returned as object, so the int is boxed here.
        /// </summary>
        static object get_id_0(ref object o)
        {
            return ((global::Fish.Config.CannonSpeciality)o).id;
        }

        static StackObject* CopyToStack_id_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CannonSpeciality)o).id;
            // The type tag is set together with Value because the slot is read by its ObjectType.
            // For example, id 7 becomes a slot tagged Integer with Value 7.
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            // Returns the next free slot: if __ret is slot N, the caller continues at N + 1.
            return __ret + 1;
        }

        /// <summary>
        /// Unboxing needs exactly a boxed Int32. A boxed long throws InvalidCastException, and null
        /// throws NullReferenceException.
        /// </summary>
        static void set_id_0(ref object o, object v)
        {
            ((global::Fish.Config.CannonSpeciality)o).id = (System.Int32)v;
        }

        static StackObject* AssignFromStack_id_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Value is read without checking ObjectType, so the caller must leave an integer in
            // this slot.
            System.Int32 @id = ptr_of_this_method->Value;
            ((global::Fish.Config.CannonSpeciality)o).id = id;
            // Returns the same pointer it was given and leaves any popping of the consumed slot to
            // the caller.
            return ptr_of_this_method;
        }

        static object get_desc_1(ref object o)
        {
            return ((global::Fish.Config.CannonSpeciality)o).desc;
        }

        static StackObject* CopyToStack_desc_1(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CannonSpeciality)o).desc;
            // PushObject keeps the string in __mStack rather than in the slot, and returns the
            // slot after __ret.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// A null v assigns null, because casting null to a reference type never throws. A
        /// non-string object throws InvalidCastException.
        /// </summary>
        static void set_desc_1(ref object o, object v)
        {
            ((global::Fish.Config.CannonSpeciality)o).desc = (System.String)v;
        }

        static StackObject* AssignFromStack_desc_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // ToObject uses the domain and the managed stack to resolve the slot into the object
            // it refers to. CheckCLRTypes then converts that object to a CLR String before the
            // cast.
            System.String @desc = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CannonSpeciality)o).desc = desc;
            return ptr_of_this_method;
        }

        static object get_icon_2(ref object o)
        {
            return ((global::Fish.Config.CannonSpeciality)o).icon;
        }

        static StackObject* CopyToStack_icon_2(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CannonSpeciality)o).icon;
            // This uses the same push path as desc: the value lives in __mStack, not in the slot.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_icon_2(ref object o, object v)
        {
            ((global::Fish.Config.CannonSpeciality)o).icon = (System.String)v;
        }

        static StackObject* AssignFromStack_icon_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // This uses the same conversion as desc: the slot becomes an object, then
            // CheckCLRTypes converts it to String.
            System.String @icon = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CannonSpeciality)o).icon = icon;
            return ptr_of_this_method;
        }

        static object get_name_3(ref object o)
        {
            return ((global::Fish.Config.CannonSpeciality)o).name;
        }

        static StackObject* CopyToStack_name_3(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CannonSpeciality)o).name;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_name_3(ref object o, object v)
        {
            ((global::Fish.Config.CannonSpeciality)o).name = (System.String)v;
        }

        static StackObject* AssignFromStack_name_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @name = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CannonSpeciality)o).name = name;
            return ptr_of_this_method;
        }

        static object get_levels_4(ref object o)
        {
            // The list itself is returned, not a copy, so changes made through it change this
            // config's levels.
            return ((global::Fish.Config.CannonSpeciality)o).levels;
        }

        static StackObject* CopyToStack_levels_4(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CannonSpeciality)o).levels;
            // The list reference goes through __mStack, so interpreted code and the CLR object
            // share one List instance.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// The cast checks the full generic type, so a List with any other element type throws
        /// InvalidCastException.
        /// </summary>
        static void set_levels_4(ref object o, object v)
        {
            ((global::Fish.Config.CannonSpeciality)o).levels = (System.Collections.Generic.List<global::Fish.Config.CannonSpecialityLevel>)v;
        }

        static StackObject* AssignFromStack_levels_4(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // CheckCLRTypes is given the exact List<CannonSpecialityLevel> type, so the slot must
            // resolve to that list type for the cast to succeed.
            System.Collections.Generic.List<global::Fish.Config.CannonSpecialityLevel> @levels = (System.Collections.Generic.List<global::Fish.Config.CannonSpecialityLevel>)typeof(System.Collections.Generic.List<global::Fish.Config.CannonSpecialityLevel>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CannonSpeciality)o).levels = levels;
            // Like each AssignFromStack handler here, this returns ptr_of_this_method unchanged.
            return ptr_of_this_method;
        }



    }
}
