/*
 * Gives interpreted code field access to CfgPersonalInfo.DecorationTable, a record of int, string,
 * long and List<int> fields. Register looks up nine public fields and registers boxed get/set
 * delegates for each. Seven of them also get copy/assign delegates that move values straight
 * between the field and an interpreter stack slot. Int fields sit inline in a slot tagged Integer,
 * and the strings and the list travel as references on the managed object stack. The two long
 * fields, DecorationId and SortId, have only the boxed pair. Every accessor first casts o to
 * DecorationTable.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ILRuntime.CLR.Utils;
using ILRuntime.Other;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class Fish_Config_Binding_CfgPersonalInfo_Binding_DecorationTable_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // Public with DeclaredOnly matches only public fields declared on DecorationTable
            // itself.
            BindingFlags flag = System.Reflection.BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            FieldInfo field;
            Type type = typeof(global::Fish.Config.CfgPersonalInfo.DecorationTable);
            // Each lookup is by exact field name. Renaming a field in DecorationTable without
            // changing its string here leaves that lookup unmatched.
            field = type.GetField("ShowType", flag);
            app.RegisterCLRFieldGetter(field, get_ShowType_0);
            app.RegisterCLRFieldSetter(field, set_ShowType_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_ShowType_0, AssignFromStack_ShowType_0);

            field = type.GetField("BundleName", flag);
            app.RegisterCLRFieldGetter(field, get_BundleName_1);
            app.RegisterCLRFieldSetter(field, set_BundleName_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_BundleName_1, AssignFromStack_BundleName_1);

            field = type.GetField("NameIcon", flag);
            app.RegisterCLRFieldGetter(field, get_NameIcon_2);
            app.RegisterCLRFieldSetter(field, set_NameIcon_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_NameIcon_2, AssignFromStack_NameIcon_2);

            field = type.GetField("Name", flag);
            app.RegisterCLRFieldGetter(field, get_Name_3);
            app.RegisterCLRFieldSetter(field, set_Name_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_Name_3, AssignFromStack_Name_3);

            field = type.GetField("Quality", flag);
            app.RegisterCLRFieldGetter(field, get_Quality_4);
            app.RegisterCLRFieldSetter(field, set_Quality_4);
            app.RegisterCLRFieldBinding(field, CopyToStack_Quality_4, AssignFromStack_Quality_4);

            field = type.GetField("MethodList", flag);
            app.RegisterCLRFieldGetter(field, get_MethodList_5);
            app.RegisterCLRFieldSetter(field, set_MethodList_5);
            app.RegisterCLRFieldBinding(field, CopyToStack_MethodList_5, AssignFromStack_MethodList_5);

            // DecorationId and SortId are registered with a getter and a setter only. No
            // RegisterCLRFieldBinding call follows them, so these two long fields have no stack
            // copy/assign delegates.
            field = type.GetField("DecorationId", flag);
            app.RegisterCLRFieldGetter(field, get_DecorationId_6);
            app.RegisterCLRFieldSetter(field, set_DecorationId_6);
            app.RegisterCLRFieldBinding(field, CopyToStack_DecorationId_6, AssignFromStack_DecorationId_6);

            field = type.GetField("SortId", flag);
            app.RegisterCLRFieldGetter(field, get_SortId_7);
            app.RegisterCLRFieldSetter(field, set_SortId_7);
            app.RegisterCLRFieldBinding(field, CopyToStack_SortId_7, AssignFromStack_SortId_7);

            field = type.GetField("DecorationType", flag);
            app.RegisterCLRFieldGetter(field, get_DecorationType_8);
            app.RegisterCLRFieldSetter(field, set_DecorationType_8);
            app.RegisterCLRFieldBinding(field, CopyToStack_DecorationType_8, AssignFromStack_DecorationType_8);


        }



        static object get_ShowType_0(ref object o)
        {
            // Casting o throws InvalidCastException if it is not a DecorationTable. The int comes
            // back boxed, a new box on each call.
            return ((global::Fish.Config.CfgPersonalInfo.DecorationTable)o).ShowType;
        }
        static StackObject* CopyToStack_ShowType_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgPersonalInfo.DecorationTable)o).ShowType;

            // An int fits in a single slot: the tag becomes Integer and the value is written
            // inline. For example, ShowType 3 leaves Value = 3, and the returned pointer is one
            // slot past __ret.
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
        /// <summary>
        /// Unboxing needs a boxed Int32 exactly; a boxed long such as (object)3L throws
        /// InvalidCastException even though the number would fit.
        /// </summary>
        static void set_ShowType_0(ref object o, object v)
        {
            ((global::Fish.Config.CfgPersonalInfo.DecorationTable)o).ShowType = (System.Int32)v;
        }
        static StackObject* AssignFromStack_ShowType_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Value is taken as the int directly with no tag check, so whatever integer the slot
            // holds becomes ShowType.
            System.Int32 result_of_this_method = ptr_of_this_method->Value;
            ((global::Fish.Config.CfgPersonalInfo.DecorationTable)o).ShowType = result_of_this_method;
            // Assignment consumes no extra slot, so the same pointer is handed back.
            return ptr_of_this_method;
        }
        static object get_BundleName_1(ref object o)
        {
            return ((global::Fish.Config.CfgPersonalInfo.DecorationTable)o).BundleName;
        }
        static StackObject* CopyToStack_BundleName_1(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgPersonalInfo.DecorationTable)o).BundleName;
            // BundleName goes onto the managed object stack by reference through PushObject rather
            // than inline in the slot.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// A null v stores null; any non-string v throws InvalidCastException.
        /// </summary>
        static void set_BundleName_1(ref object o, object v)
        {
            ((global::Fish.Config.CfgPersonalInfo.DecorationTable)o).BundleName = (System.String)v;
        }
        static StackObject* AssignFromStack_BundleName_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // ToObject fetches the object the slot refers to and CheckCLRTypes normalises it, then
            // the cast to string applies.
            System.String result_of_this_method = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            ((global::Fish.Config.CfgPersonalInfo.DecorationTable)o).BundleName = result_of_this_method;
            return ptr_of_this_method;
        }
        static object get_NameIcon_2(ref object o)
        {
            return ((global::Fish.Config.CfgPersonalInfo.DecorationTable)o).NameIcon;
        }
        static StackObject* CopyToStack_NameIcon_2(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgPersonalInfo.DecorationTable)o).NameIcon;
            // NameIcon follows the same reference path as BundleName.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_NameIcon_2(ref object o, object v)
        {
            ((global::Fish.Config.CfgPersonalInfo.DecorationTable)o).NameIcon = (System.String)v;
        }
        static StackObject* AssignFromStack_NameIcon_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Same conversion chain as BundleName: ToObject, CheckCLRTypes, then a string cast.
            System.String result_of_this_method = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            ((global::Fish.Config.CfgPersonalInfo.DecorationTable)o).NameIcon = result_of_this_method;
            return ptr_of_this_method;
        }
        static object get_Name_3(ref object o)
        {
            return ((global::Fish.Config.CfgPersonalInfo.DecorationTable)o).Name;
        }
        static StackObject* CopyToStack_Name_3(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgPersonalInfo.DecorationTable)o).Name;
            // Name is pushed by reference like the other string fields.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_Name_3(ref object o, object v)
        {
            ((global::Fish.Config.CfgPersonalInfo.DecorationTable)o).Name = (System.String)v;
        }
        static StackObject* AssignFromStack_Name_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // A non-string object in the slot makes the cast throw before Name is touched.
            System.String result_of_this_method = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            ((global::Fish.Config.CfgPersonalInfo.DecorationTable)o).Name = result_of_this_method;
            return ptr_of_this_method;
        }
        static object get_Quality_4(ref object o)
        {
            return ((global::Fish.Config.CfgPersonalInfo.DecorationTable)o).Quality;
        }
        static StackObject* CopyToStack_Quality_4(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgPersonalInfo.DecorationTable)o).Quality;

            // Quality uses the inline Integer slot in the same way as ShowType and advances the
            // pointer by one.
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
        /// <summary>
        /// Only a boxed Int32 unboxes here; other numeric boxes throw.
        /// </summary>
        static void set_Quality_4(ref object o, object v)
        {
            ((global::Fish.Config.CfgPersonalInfo.DecorationTable)o).Quality = (System.Int32)v;
        }
        static StackObject* AssignFromStack_Quality_4(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The slot's Value is used as is, with no tag check.
            System.Int32 result_of_this_method = ptr_of_this_method->Value;
            ((global::Fish.Config.CfgPersonalInfo.DecorationTable)o).Quality = result_of_this_method;
            return ptr_of_this_method;
        }
        static object get_MethodList_5(ref object o)
        {
            // Returns the list reference itself, so a caller can change the contents this
            // DecorationTable holds.
            return ((global::Fish.Config.CfgPersonalInfo.DecorationTable)o).MethodList;
        }
        static StackObject* CopyToStack_MethodList_5(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgPersonalInfo.DecorationTable)o).MethodList;
            // The list is pushed by reference onto the managed object stack.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// The field is set to the list v itself, so later changes made to that list through other
        /// references show through MethodList.
        /// </summary>
        static void set_MethodList_5(ref object o, object v)
        {
            ((global::Fish.Config.CfgPersonalInfo.DecorationTable)o).MethodList = (System.Collections.Generic.List<System.Int32>)v;
        }
        static StackObject* AssignFromStack_MethodList_5(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // After ToObject and CheckCLRTypes, the object must be a List<int> or null for the
            // cast to succeed.
            System.Collections.Generic.List<System.Int32> result_of_this_method = (System.Collections.Generic.List<System.Int32>)typeof(System.Collections.Generic.List<System.Int32>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            ((global::Fish.Config.CfgPersonalInfo.DecorationTable)o).MethodList = result_of_this_method;
            return ptr_of_this_method;
        }
        static object get_DecorationId_6(ref object o)
        {
            // The long is returned boxed; this field has no stack-level counterpart.
            return ((global::Fish.Config.CfgPersonalInfo.DecorationTable)o).DecorationId;
        }
        /// <summary>
        /// v must be a boxed Int64; a boxed int such as (object)5 throws InvalidCastException.
        /// </summary>
        static void set_DecorationId_6(ref object o, object v)
        {
            ((global::Fish.Config.CfgPersonalInfo.DecorationTable)o).DecorationId = (System.Int64)v;
        }
        static object get_SortId_7(ref object o)
        {
            // SortId is read like DecorationId, as a boxed long.
            return ((global::Fish.Config.CfgPersonalInfo.DecorationTable)o).SortId;
        }
        /// <summary>
        /// As with DecorationId, only a boxed Int64 unboxes without throwing.
        /// </summary>
        static void set_SortId_7(ref object o, object v)
        {
            ((global::Fish.Config.CfgPersonalInfo.DecorationTable)o).SortId = (System.Int64)v;
        }
        static object get_DecorationType_8(ref object o)
        {
            return ((global::Fish.Config.CfgPersonalInfo.DecorationTable)o).DecorationType;
        }
        static StackObject* CopyToStack_DecorationType_8(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgPersonalInfo.DecorationTable)o).DecorationType;

            // DecorationType is an int, so it is written inline with the Integer tag like
            // ShowType.
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
        /// <summary>
        /// Unboxing needs a boxed Int32 exactly.
        /// </summary>
        static void set_DecorationType_8(ref object o, object v)
        {
            ((global::Fish.Config.CfgPersonalInfo.DecorationTable)o).DecorationType = (System.Int32)v;
        }
        static StackObject* AssignFromStack_DecorationType_8(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Value is read straight from the slot as the new DecorationType, with no tag check.
            System.Int32 result_of_this_method = ptr_of_this_method->Value;
            ((global::Fish.Config.CfgPersonalInfo.DecorationTable)o).DecorationType = result_of_this_method;
            return ptr_of_this_method;
        }


    }
}
