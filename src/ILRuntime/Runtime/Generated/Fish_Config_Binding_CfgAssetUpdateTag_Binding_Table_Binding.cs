/*
 * Lets interpreted code read and write the eight public instance fields of
 * Fish.Config.CfgAssetUpdateTag.Table through delegates registered with the ILRuntime AppDomain.
 * Register finds each field by reflection and passes four handlers for it. The boxed get and set
 * handlers cast the instance o to Table and box or unbox the value. The CopyToStack and
 * AssignFromStack handlers move the value to and from the interpreter's evaluation stack. The
 * three string fields travel as object references through __mStack. The five Int32 fields are
 * written straight into a stack slot as an Integer value, with no managed-object entry.
 */
using System;
using System.Reflection;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Other;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using AppDomain = ILRuntime.Runtime.Enviorment.AppDomain;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Fish_Config_Binding_CfgAssetUpdateTag_Binding_Table_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly means a field that Table only inherits would not be found by these
            // GetField calls.
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            FieldInfo field;
            Type type = typeof(Fish.Config.CfgAssetUpdateTag.Table);
            // The handlers use FieldInfo only as the lookup key. The bodies below access each
            // field directly on the cast instance.
            field = type.GetField("FunctionTag", flag);
            app.RegisterCLRFieldGetter(field, get_FunctionTag_0);
            app.RegisterCLRFieldSetter(field, set_FunctionTag_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_FunctionTag_0, AssignFromStack_FunctionTag_0);
            field = type.GetField("SubAssetPriorityB", flag);
            app.RegisterCLRFieldGetter(field, get_SubAssetPriorityB_1);
            app.RegisterCLRFieldSetter(field, set_SubAssetPriorityB_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_SubAssetPriorityB_1, AssignFromStack_SubAssetPriorityB_1);
            field = type.GetField("SubAssetPriorityA", flag);
            app.RegisterCLRFieldGetter(field, get_SubAssetPriorityA_2);
            app.RegisterCLRFieldSetter(field, set_SubAssetPriorityA_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_SubAssetPriorityA_2, AssignFromStack_SubAssetPriorityA_2);
            field = type.GetField("SubAssetNameA", flag);
            app.RegisterCLRFieldGetter(field, get_SubAssetNameA_3);
            app.RegisterCLRFieldSetter(field, set_SubAssetNameA_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_SubAssetNameA_3, AssignFromStack_SubAssetNameA_3);
            field = type.GetField("WeaponUnlock", flag);
            app.RegisterCLRFieldGetter(field, get_WeaponUnlock_4);
            app.RegisterCLRFieldSetter(field, set_WeaponUnlock_4);
            app.RegisterCLRFieldBinding(field, CopyToStack_WeaponUnlock_4, AssignFromStack_WeaponUnlock_4);
            field = type.GetField("SubAssetNameB", flag);
            app.RegisterCLRFieldGetter(field, get_SubAssetNameB_5);
            app.RegisterCLRFieldSetter(field, set_SubAssetNameB_5);
            app.RegisterCLRFieldBinding(field, CopyToStack_SubAssetNameB_5, AssignFromStack_SubAssetNameB_5);
            field = type.GetField("DownloadPriorityA", flag);
            app.RegisterCLRFieldGetter(field, get_DownloadPriorityA_6);
            app.RegisterCLRFieldSetter(field, set_DownloadPriorityA_6);
            app.RegisterCLRFieldBinding(field, CopyToStack_DownloadPriorityA_6, AssignFromStack_DownloadPriorityA_6);
            field = type.GetField("DownloadPriorityB", flag);
            app.RegisterCLRFieldGetter(field, get_DownloadPriorityB_7);
            app.RegisterCLRFieldSetter(field, set_DownloadPriorityB_7);
            app.RegisterCLRFieldBinding(field, CopyToStack_DownloadPriorityB_7, AssignFromStack_DownloadPriorityB_7);

        }



        /// <summary>
        /// o is the Table instance whose field is read. Any other type in o makes the cast throw
        /// InvalidCastException.
        /// </summary>
        static object get_FunctionTag_0(ref object o)
        {
            return ((Fish.Config.CfgAssetUpdateTag.Table)o).FunctionTag;
        }

        /// <summary>
        /// FunctionTag is a string, so it is pushed as an object reference. PushObject records it
        /// in __mStack and returns the slot after __ret.
        /// </summary>
        static StackObject* CopyToStack_FunctionTag_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgAssetUpdateTag.Table)o).FunctionTag;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// The field is assigned through a cast of o with no local copy. This only compiles when
        /// Table is a reference type, so the write lands on the object o refers to. A null v stores
        /// a null string.
        /// </summary>
        static void set_FunctionTag_0(ref object o, object v)
        {
            ((Fish.Config.CfgAssetUpdateTag.Table)o).FunctionTag = (System.String)v;
        }

        /// <summary>
        /// ToObject reads the object held in the slot, CheckCLRTypes runs it against string, and
        /// the result is cast. Any other type throws InvalidCastException.
        /// </summary>
        static StackObject* AssignFromStack_FunctionTag_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            AppDomain __domain = __intp.AppDomain;

            ((Fish.Config.CfgAssetUpdateTag.Table)o).FunctionTag = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            return ptr_of_this_method;
        }

        static object get_SubAssetPriorityB_1(ref object o)
        {
            return ((Fish.Config.CfgAssetUpdateTag.Table)o).SubAssetPriorityB;
        }

        /// <summary>
        /// An Int32 needs no managed-object entry. The slot is tagged Integer and holds the number
        /// itself, and __ret + 1 is the new stack top. For example, a SubAssetPriorityB of 3 leaves
        /// one Integer slot with Value 3.
        /// </summary>
        static StackObject* CopyToStack_SubAssetPriorityB_1(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgAssetUpdateTag.Table)o).SubAssetPriorityB;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        /// <summary>
        /// v must be a boxed Int32. A boxed long such as 3L throws InvalidCastException when
        /// unboxed, and a null v throws NullReferenceException.
        /// </summary>
        static void set_SubAssetPriorityB_1(ref object o, object v)
        {
            ((Fish.Config.CfgAssetUpdateTag.Table)o).SubAssetPriorityB = (System.Int32)v;
        }

        /// <summary>
        /// The integer is read straight from the slot's Value with no type check or conversion, so
        /// the slot is expected to hold an Integer entry.
        /// </summary>
        static StackObject* AssignFromStack_SubAssetPriorityB_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            AppDomain __domain = __intp.AppDomain;

            ((Fish.Config.CfgAssetUpdateTag.Table)o).SubAssetPriorityB = ptr_of_this_method->Value;

            return ptr_of_this_method;
        }

        static object get_SubAssetPriorityA_2(ref object o)
        {
            return ((Fish.Config.CfgAssetUpdateTag.Table)o).SubAssetPriorityA;
        }

        /// <summary>
        /// Same single Integer slot as SubAssetPriorityB. The returned pointer is one slot past
        /// __ret.
        /// </summary>
        static StackObject* CopyToStack_SubAssetPriorityA_2(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgAssetUpdateTag.Table)o).SubAssetPriorityA;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        /// <summary>
        /// Unboxing works only for a boxed Int32. Null or any other boxed numeric type throws.
        /// </summary>
        static void set_SubAssetPriorityA_2(ref object o, object v)
        {
            ((Fish.Config.CfgAssetUpdateTag.Table)o).SubAssetPriorityA = (System.Int32)v;
        }

        /// <summary>
        /// Takes the slot's Value as-is, so the caller must have stored an Integer there.
        /// </summary>
        static StackObject* AssignFromStack_SubAssetPriorityA_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            AppDomain __domain = __intp.AppDomain;

            ((Fish.Config.CfgAssetUpdateTag.Table)o).SubAssetPriorityA = ptr_of_this_method->Value;

            return ptr_of_this_method;
        }

        static object get_SubAssetNameA_3(ref object o)
        {
            return ((Fish.Config.CfgAssetUpdateTag.Table)o).SubAssetNameA;
        }

        /// <summary>
        /// SubAssetNameA is a string and takes the same object-reference path through __mStack as
        /// FunctionTag.
        /// </summary>
        static StackObject* CopyToStack_SubAssetNameA_3(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgAssetUpdateTag.Table)o).SubAssetNameA;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_SubAssetNameA_3(ref object o, object v)
        {
            ((Fish.Config.CfgAssetUpdateTag.Table)o).SubAssetNameA = (System.String)v;
        }

        /// <summary>
        /// Read, checked against string and cast as for FunctionTag. Null comes through as a null
        /// name.
        /// </summary>
        static StackObject* AssignFromStack_SubAssetNameA_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            AppDomain __domain = __intp.AppDomain;

            ((Fish.Config.CfgAssetUpdateTag.Table)o).SubAssetNameA = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            return ptr_of_this_method;
        }

        static object get_WeaponUnlock_4(ref object o)
        {
            return ((Fish.Config.CfgAssetUpdateTag.Table)o).WeaponUnlock;
        }

        /// <summary>
        /// WeaponUnlock uses the same inline Integer slot. For example, a value of 5 gives one slot
        /// with Value 5, and the pointer moves by one.
        /// </summary>
        static StackObject* CopyToStack_WeaponUnlock_4(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgAssetUpdateTag.Table)o).WeaponUnlock;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        /// <summary>
        /// Only a boxed Int32 unboxes here. Null throws NullReferenceException, and other boxed
        /// types throw InvalidCastException.
        /// </summary>
        static void set_WeaponUnlock_4(ref object o, object v)
        {
            ((Fish.Config.CfgAssetUpdateTag.Table)o).WeaponUnlock = (System.Int32)v;
        }

        /// <summary>
        /// The slot's Value goes straight into WeaponUnlock with no type check.
        /// </summary>
        static StackObject* AssignFromStack_WeaponUnlock_4(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            AppDomain __domain = __intp.AppDomain;

            ((Fish.Config.CfgAssetUpdateTag.Table)o).WeaponUnlock = ptr_of_this_method->Value;

            return ptr_of_this_method;
        }

        static object get_SubAssetNameB_5(ref object o)
        {
            return ((Fish.Config.CfgAssetUpdateTag.Table)o).SubAssetNameB;
        }

        /// <summary>
        /// String reference pushed through __mStack, as for SubAssetNameA.
        /// </summary>
        static StackObject* CopyToStack_SubAssetNameB_5(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgAssetUpdateTag.Table)o).SubAssetNameB;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_SubAssetNameB_5(ref object o, object v)
        {
            ((Fish.Config.CfgAssetUpdateTag.Table)o).SubAssetNameB = (System.String)v;
        }

        /// <summary>
        /// Same string read, check and cast as SubAssetNameA, applied to SubAssetNameB.
        /// </summary>
        static StackObject* AssignFromStack_SubAssetNameB_5(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            AppDomain __domain = __intp.AppDomain;

            ((Fish.Config.CfgAssetUpdateTag.Table)o).SubAssetNameB = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            return ptr_of_this_method;
        }

        static object get_DownloadPriorityA_6(ref object o)
        {
            return ((Fish.Config.CfgAssetUpdateTag.Table)o).DownloadPriorityA;
        }

        /// <summary>
        /// DownloadPriorityA takes one Integer slot holding the number, and __ret + 1 is the new
        /// stack top.
        /// </summary>
        static StackObject* CopyToStack_DownloadPriorityA_6(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgAssetUpdateTag.Table)o).DownloadPriorityA;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        /// <summary>
        /// Same unboxing rule as the other Int32 setters: only a boxed Int32 succeeds.
        /// </summary>
        static void set_DownloadPriorityA_6(ref object o, object v)
        {
            ((Fish.Config.CfgAssetUpdateTag.Table)o).DownloadPriorityA = (System.Int32)v;
        }

        /// <summary>
        /// Reads the raw integer from the slot, as for the other Int32 fields.
        /// </summary>
        static StackObject* AssignFromStack_DownloadPriorityA_6(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            AppDomain __domain = __intp.AppDomain;

            ((Fish.Config.CfgAssetUpdateTag.Table)o).DownloadPriorityA = ptr_of_this_method->Value;

            return ptr_of_this_method;
        }

        static object get_DownloadPriorityB_7(ref object o)
        {
            return ((Fish.Config.CfgAssetUpdateTag.Table)o).DownloadPriorityB;
        }

        /// <summary>
        /// One Integer slot for DownloadPriorityB. Nothing goes into __mStack.
        /// </summary>
        static StackObject* CopyToStack_DownloadPriorityB_7(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgAssetUpdateTag.Table)o).DownloadPriorityB;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        /// <summary>
        /// Null or a non-Int32 boxed value throws during the unboxing cast.
        /// </summary>
        static void set_DownloadPriorityB_7(ref object o, object v)
        {
            ((Fish.Config.CfgAssetUpdateTag.Table)o).DownloadPriorityB = (System.Int32)v;
        }

        /// <summary>
        /// Copies the slot's integer into DownloadPriorityB and returns the pointer unchanged, like
        /// the other AssignFromStack handlers.
        /// </summary>
        static StackObject* AssignFromStack_DownloadPriorityB_7(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            AppDomain __domain = __intp.AppDomain;

            ((Fish.Config.CfgAssetUpdateTag.Table)o).DownloadPriorityB = ptr_of_this_method->Value;

            return ptr_of_this_method;
        }
    }
}
