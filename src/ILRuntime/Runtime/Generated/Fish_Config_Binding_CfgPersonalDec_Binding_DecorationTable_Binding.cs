/*
 * Exposes the six fields of Fish.Config.CfgPersonalDec.DecorationTable to ILRuntime-interpreted
 * code through registered accessors instead of reflection. For each field, Register gives the
 * runtime a boxed getter and setter plus a stack binding that copies the field to or from an
 * interpreter StackObject slot. The int fields travel in a slot's Value with ObjectType Integer.
 * The two strings and the List<int> travel as references pushed onto the managed object stack.
 * Every accessor casts its object argument to DecorationTable, so another type throws.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using ILRuntime.CLR.Utils;

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class Fish_Config_Binding_CfgPersonalDec_Binding_DecorationTable_Binding
    {
        /// <summary>
        /// Each getter registration also assigns field. The setter and binding calls right after it
        /// must stay in that order so that they refer to the same FieldInfo.
        /// </summary>
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // Instance plus Static with both visibilities lets GetField find any field declared
            // directly on DecorationTable; DeclaredOnly excludes inherited ones.
            BindingFlags flag = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            Type __type = typeof(Fish.Config.CfgPersonalDec.DecorationTable);
            FieldInfo field;
            // NameIcon is a string, so its stack accessors below go through the managed object
            // stack rather than the slot's Value.
            app.RegisterCLRFieldGetter(field = __type.GetField("NameIcon", flag), get_NameIcon_0);
            app.RegisterCLRFieldSetter(field, set_NameIcon_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_NameIcon_0, AssignFromStack_NameIcon_0);
            app.RegisterCLRFieldGetter(field = __type.GetField("DecorationType", flag), get_DecorationType_1);
            app.RegisterCLRFieldSetter(field, set_DecorationType_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_DecorationType_1, AssignFromStack_DecorationType_1);
            app.RegisterCLRFieldGetter(field = __type.GetField("DecorationId", flag), get_DecorationId_2);
            app.RegisterCLRFieldSetter(field, set_DecorationId_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_DecorationId_2, AssignFromStack_DecorationId_2);
            app.RegisterCLRFieldGetter(field = __type.GetField("MethodList", flag), get_MethodList_3);
            app.RegisterCLRFieldSetter(field, set_MethodList_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_MethodList_3, AssignFromStack_MethodList_3);
            app.RegisterCLRFieldGetter(field = __type.GetField("SortId", flag), get_SortId_4);
            app.RegisterCLRFieldSetter(field, set_SortId_4);
            app.RegisterCLRFieldBinding(field, CopyToStack_SortId_4, AssignFromStack_SortId_4);
            app.RegisterCLRFieldGetter(field = __type.GetField("BundleName", flag), get_BundleName_5);
            app.RegisterCLRFieldSetter(field, set_BundleName_5);
            app.RegisterCLRFieldBinding(field, CopyToStack_BundleName_5, AssignFromStack_BundleName_5);

        }


        static object get_NameIcon_0(ref object o)
        {
            return ((Fish.Config.CfgPersonalDec.DecorationTable)o).NameIcon;
        }

        /// <summary>
        /// PushObject stores the string reference on __mStack, points the slot at __ret to it, and
        /// returns the next free slot.
        /// </summary>
        static StackObject* CopyToStack_NameIcon_0(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgPersonalDec.DecorationTable)o).NameIcon;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// The cast to String accepts null or any string; any other v throws InvalidCastException.
        /// </summary>
        static void set_NameIcon_0(ref object o, object v)
        {
            ((Fish.Config.CfgPersonalDec.DecorationTable)o).NameIcon = (System.String)v;
        }

        /// <summary>
        /// The slot may refer into __mStack, so ToObject resolves it using the domain and that
        /// stack before CheckCLRTypes and the cast to String.
        /// </summary>
        static StackObject* AssignFromStack_NameIcon_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @NameIcon = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.Config.CfgPersonalDec.DecorationTable)o).NameIcon = @NameIcon;
            return ptr_of_this_method;
        }

        static object get_DecorationType_1(ref object o)
        {
            return ((Fish.Config.CfgPersonalDec.DecorationTable)o).DecorationType;
        }

        /// <summary>
        /// DecorationType is an int field, so it is written straight into Value. For example, a
        /// type of 3 becomes ObjectType Integer with Value 3, and the pointer moves on one slot.
        /// </summary>
        static StackObject* CopyToStack_DecorationType_1(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgPersonalDec.DecorationTable)o).DecorationType;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        /// <summary>
        /// v must be a boxed int; a boxed long or short throws instead of being converted.
        /// </summary>
        static void set_DecorationType_1(ref object o, object v)
        {
            ((Fish.Config.CfgPersonalDec.DecorationTable)o).DecorationType = (System.Int32)v;
        }

        /// <summary>
        /// Reads Value as the int without looking at ObjectType, so the slot must already hold an
        /// Integer.
        /// </summary>
        static StackObject* AssignFromStack_DecorationType_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @DecorationType = ptr_of_this_method->Value;
            ((Fish.Config.CfgPersonalDec.DecorationTable)o).DecorationType = @DecorationType;
            return ptr_of_this_method;
        }

        static object get_DecorationId_2(ref object o)
        {
            return ((Fish.Config.CfgPersonalDec.DecorationTable)o).DecorationId;
        }

        /// <summary>
        /// DecorationId uses the same single-Integer-slot layout as DecorationType.
        /// </summary>
        static StackObject* CopyToStack_DecorationId_2(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgPersonalDec.DecorationTable)o).DecorationId;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        /// <summary>
        /// Unboxes to Int32, with the same boxed-int requirement as DecorationType's setter.
        /// </summary>
        static void set_DecorationId_2(ref object o, object v)
        {
            ((Fish.Config.CfgPersonalDec.DecorationTable)o).DecorationId = (System.Int32)v;
        }

        /// <summary>
        /// Stores the slot's raw int into DecorationId and returns the pointer unchanged.
        /// </summary>
        static StackObject* AssignFromStack_DecorationId_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @DecorationId = ptr_of_this_method->Value;
            ((Fish.Config.CfgPersonalDec.DecorationTable)o).DecorationId = @DecorationId;
            return ptr_of_this_method;
        }

        static object get_MethodList_3(ref object o)
        {
            return ((Fish.Config.CfgPersonalDec.DecorationTable)o).MethodList;
        }

        /// <summary>
        /// Pushes the list reference itself rather than a copy, so interpreted code that adds to it
        /// changes the same List&lt;int&gt; this table holds.
        /// </summary>
        static StackObject* CopyToStack_MethodList_3(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgPersonalDec.DecorationTable)o).MethodList;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Replaces the list reference without copying elements; a null v leaves the field null.
        /// </summary>
        static void set_MethodList_3(ref object o, object v)
        {
            ((Fish.Config.CfgPersonalDec.DecorationTable)o).MethodList = (System.Collections.Generic.List<System.Int32>)v;
        }

        /// <summary>
        /// Resolves the slot to an object and checks it against List&lt;Int32&gt; before assigning
        /// the reference.
        /// </summary>
        static StackObject* AssignFromStack_MethodList_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Collections.Generic.List<System.Int32> @MethodList = (System.Collections.Generic.List<System.Int32>)typeof(System.Collections.Generic.List<System.Int32>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.Config.CfgPersonalDec.DecorationTable)o).MethodList = @MethodList;
            return ptr_of_this_method;
        }

        /// <summary>
        /// SortId is an Int64, so the getter boxes a long.
        /// </summary>
        static object get_SortId_4(ref object o)
        {
            return ((Fish.Config.CfgPersonalDec.DecorationTable)o).SortId;
        }

        /// <summary>
        /// The unbox needs exactly a boxed long. A boxed int such as (object)5 throws
        /// InvalidCastException instead of widening to 5L.
        /// </summary>
        static void set_SortId_4(ref object o, object v)
        {
            ((Fish.Config.CfgPersonalDec.DecorationTable)o).SortId = (System.Int64)v;
        }

        static object get_BundleName_5(ref object o)
        {
            return ((Fish.Config.CfgPersonalDec.DecorationTable)o).BundleName;
        }

        /// <summary>
        /// BundleName is pushed as a string reference on __mStack, one slot, in the same way as
        /// NameIcon.
        /// </summary>
        static StackObject* CopyToStack_BundleName_5(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgPersonalDec.DecorationTable)o).BundleName;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Accepts null or a string; any other type throws on the cast.
        /// </summary>
        static void set_BundleName_5(ref object o, object v)
        {
            ((Fish.Config.CfgPersonalDec.DecorationTable)o).BundleName = (System.String)v;
        }

        /// <summary>
        /// Resolves the slot through ToObject and CheckCLRTypes as for NameIcon, then assigns
        /// BundleName and returns the pointer unchanged.
        /// </summary>
        static StackObject* AssignFromStack_BundleName_5(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @BundleName = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.Config.CfgPersonalDec.DecorationTable)o).BundleName = @BundleName;
            return ptr_of_this_method;
        }



    }
}
