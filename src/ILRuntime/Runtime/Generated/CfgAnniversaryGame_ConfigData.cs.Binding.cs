/*
 * Lets interpreted script code read and write the seven public instance fields of the CLR class
 * CfgAnniversaryGame.ConfigData directly, without reflection. Register looks up each field by name
 * and attaches four callbacks to it: a boxed getter and setter, plus a pair that copies the value
 * between the field and an interpreter stack slot. In every callback o is the ConfigData instance,
 * cast on each access, so passing another object type throws InvalidCastException. Six fields are
 * strings and travel through the managed object stack, while ItemId is an Int32 stored inline in
 * the stack slot.
 */
using System;
using System.Reflection;
using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.CLR.Utils;
using ILRuntime.Other;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Fish_Config_Binding_CfgAnniversaryGame_Binding_ConfigData_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // Public and Instance let GetField find the public instance fields; DeclaredOnly
            // excludes fields inherited from a base type.
            BindingFlags flag = BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance | BindingFlags.DeclaredOnly;
            FieldInfo field;
            Type type = typeof(global::Fish.Config.CfgAnniversaryGame.ConfigData);

            // Every field gets the same four registrations, with its callbacks told apart by a
            // numeric suffix from 0 to 6.
            field = type.GetField("Tips", flag);
            app.RegisterCLRFieldGetter(field, get_Tips_0);
            app.RegisterCLRFieldSetter(field, set_Tips_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_Tips_0, AssignFromStack_Tips_0);
            field = type.GetField("Anni4EnterIcon", flag);
            app.RegisterCLRFieldGetter(field, get_Anni4EnterIcon_1);
            app.RegisterCLRFieldSetter(field, set_Anni4EnterIcon_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_Anni4EnterIcon_1, AssignFromStack_Anni4EnterIcon_1);
            field = type.GetField("ItemId", flag);
            app.RegisterCLRFieldGetter(field, get_ItemId_2);
            app.RegisterCLRFieldSetter(field, set_ItemId_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_ItemId_2, AssignFromStack_ItemId_2);
            field = type.GetField("Name", flag);
            app.RegisterCLRFieldGetter(field, get_Name_3);
            app.RegisterCLRFieldSetter(field, set_Name_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_Name_3, AssignFromStack_Name_3);
            field = type.GetField("Icon", flag);
            app.RegisterCLRFieldGetter(field, get_Icon_4);
            app.RegisterCLRFieldSetter(field, set_Icon_4);
            app.RegisterCLRFieldBinding(field, CopyToStack_Icon_4, AssignFromStack_Icon_4);
            field = type.GetField("FestivalBgm", flag);
            app.RegisterCLRFieldGetter(field, get_FestivalBgm_5);
            app.RegisterCLRFieldSetter(field, set_FestivalBgm_5);
            app.RegisterCLRFieldBinding(field, CopyToStack_FestivalBgm_5, AssignFromStack_FestivalBgm_5);
            field = type.GetField("Bgm", flag);
            app.RegisterCLRFieldGetter(field, get_Bgm_6);
            app.RegisterCLRFieldSetter(field, set_Bgm_6);
            app.RegisterCLRFieldBinding(field, CopyToStack_Bgm_6, AssignFromStack_Bgm_6);


        }



        static object get_Tips_0(ref object o)
        {
            // o is the boxed ConfigData reference; the getter returns the field's string
            // reference.
            return ((global::Fish.Config.CfgAnniversaryGame.ConfigData)o).Tips;
        }

        static StackObject* CopyToStack_Tips_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            // PushObject places the string reference into the slot at __ret by way of the managed
            // stack __mStack and returns the pointer one slot higher.
            var result_of_this_method = ((global::Fish.Config.CfgAnniversaryGame.ConfigData)o).Tips;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// ConfigData must be a reference type, since assigning a field through a cast would not
        /// compile for a struct, so the write lands on the instance o refers to. v must be a string
        /// or null; any other type throws InvalidCastException.
        /// </summary>
        static void set_Tips_0(ref object o, object v)
        {
            ((global::Fish.Config.CfgAnniversaryGame.ConfigData)o).Tips = (System.String)v;
        }

        static StackObject* AssignFromStack_Tips_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // ToObject reads the referenced object out of __mStack, and CheckCLRTypes converts it
            // to string before the cast.
            System.String @Tips = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgAnniversaryGame.ConfigData)o).Tips = Tips;
            // The slot pointer is returned as received; none of these assign callbacks advance it.
            return ptr_of_this_method;
        }

        static object get_Anni4EnterIcon_1(ref object o)
        {
            return ((global::Fish.Config.CfgAnniversaryGame.ConfigData)o).Anni4EnterIcon;
        }

        static StackObject* CopyToStack_Anni4EnterIcon_1(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgAnniversaryGame.ConfigData)o).Anni4EnterIcon;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_Anni4EnterIcon_1(ref object o, object v)
        {
            ((global::Fish.Config.CfgAnniversaryGame.ConfigData)o).Anni4EnterIcon = (System.String)v;
        }

        static StackObject* AssignFromStack_Anni4EnterIcon_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Same conversion as Tips: the slot is resolved through __mStack, so it must hold an
            // object reference rather than an inline value.
            System.String @Anni4EnterIcon = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgAnniversaryGame.ConfigData)o).Anni4EnterIcon = Anni4EnterIcon;
            return ptr_of_this_method;
        }

        static object get_ItemId_2(ref object o)
        {
            // Returning an Int32 as object boxes it, so each call allocates a new box.
            return ((global::Fish.Config.CfgAnniversaryGame.ConfigData)o).ItemId;
        }

        static StackObject* CopyToStack_ItemId_2(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            // ItemId is copied inline rather than through __mStack: the slot is tagged Integer and
            // the value is stored directly in Value.
            var result_of_this_method = ((global::Fish.Config.CfgAnniversaryGame.ConfigData)o).ItemId;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            // The result takes exactly one slot, so the next free slot is __ret + 1; for example,
            // a result written at slot 3 leaves the stack top at slot 4.
            return __ret + 1;
        }

        /// <summary>
        /// Unboxing requires v to be a boxed Int32: null throws NullReferenceException, and a boxed
        /// value of another numeric type, such as long, throws InvalidCastException.
        /// </summary>
        static void set_ItemId_2(ref object o, object v)
        {
            ((global::Fish.Config.CfgAnniversaryGame.ConfigData)o).ItemId = (System.Int32)v;
        }

        static StackObject* AssignFromStack_ItemId_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The integer is read straight from the slot's Value, with no managed-stack lookup and
            // no conversion.
            System.Int32 @ItemId = ptr_of_this_method->Value;
            ((global::Fish.Config.CfgAnniversaryGame.ConfigData)o).ItemId = ItemId;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Name, Icon, FestivalBgm and Bgm repeat the string pattern of Tips: the reference is
        /// copied out with PushObject and assigned after CheckCLRTypes.
        /// </summary>
        static object get_Name_3(ref object o)
        {
            return ((global::Fish.Config.CfgAnniversaryGame.ConfigData)o).Name;
        }

        static StackObject* CopyToStack_Name_3(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgAnniversaryGame.ConfigData)o).Name;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_Name_3(ref object o, object v)
        {
            ((global::Fish.Config.CfgAnniversaryGame.ConfigData)o).Name = (System.String)v;
        }

        static StackObject* AssignFromStack_Name_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @Name = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgAnniversaryGame.ConfigData)o).Name = Name;
            return ptr_of_this_method;
        }

        static object get_Icon_4(ref object o)
        {
            return ((global::Fish.Config.CfgAnniversaryGame.ConfigData)o).Icon;
        }

        static StackObject* CopyToStack_Icon_4(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgAnniversaryGame.ConfigData)o).Icon;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_Icon_4(ref object o, object v)
        {
            ((global::Fish.Config.CfgAnniversaryGame.ConfigData)o).Icon = (System.String)v;
        }

        static StackObject* AssignFromStack_Icon_4(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @Icon = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgAnniversaryGame.ConfigData)o).Icon = Icon;
            return ptr_of_this_method;
        }

        static object get_FestivalBgm_5(ref object o)
        {
            return ((global::Fish.Config.CfgAnniversaryGame.ConfigData)o).FestivalBgm;
        }

        static StackObject* CopyToStack_FestivalBgm_5(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            // FestivalBgm and Bgm are separate fields, each with its own callback set, so writing
            // one never touches the other.
            var result_of_this_method = ((global::Fish.Config.CfgAnniversaryGame.ConfigData)o).FestivalBgm;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_FestivalBgm_5(ref object o, object v)
        {
            ((global::Fish.Config.CfgAnniversaryGame.ConfigData)o).FestivalBgm = (System.String)v;
        }

        static StackObject* AssignFromStack_FestivalBgm_5(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @FestivalBgm = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgAnniversaryGame.ConfigData)o).FestivalBgm = FestivalBgm;
            return ptr_of_this_method;
        }

        static object get_Bgm_6(ref object o)
        {
            return ((global::Fish.Config.CfgAnniversaryGame.ConfigData)o).Bgm;
        }

        static StackObject* CopyToStack_Bgm_6(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgAnniversaryGame.ConfigData)o).Bgm;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_Bgm_6(ref object o, object v)
        {
            ((global::Fish.Config.CfgAnniversaryGame.ConfigData)o).Bgm = (System.String)v;
        }

        static StackObject* AssignFromStack_Bgm_6(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // If the slot holds an object that is neither a string nor converted to one by
            // CheckCLRTypes, the cast throws before Bgm is written, so the field keeps its old
            // value.
            System.String @Bgm = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgAnniversaryGame.ConfigData)o).Bgm = Bgm;
            return ptr_of_this_method;
        }



    }
}
