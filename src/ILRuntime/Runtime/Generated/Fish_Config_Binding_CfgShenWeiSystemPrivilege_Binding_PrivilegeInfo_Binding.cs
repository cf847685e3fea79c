/*
 * Binds four fields of Fish.Config.CfgShenWeiSystemPrivilege.PrivilegeInfo for interpreted code:
 * the ints PrivilegeUnLockLevel, PrivilegeType and PrivilegeGlobalId, and the string
 * PrivilegeDescKey. For each field, Register installs a boxed getter and setter for object-level
 * access and a copy/assign pair that works on interpreter StackObject slots. The three int fields
 * are copied inline into a slot tagged Integer. The string goes through the managed stack with
 * PushObject and StackObject.ToObject. Every accessor casts o to PrivilegeInfo, so any other
 * object throws InvalidCastException.
 */
using System;
using System.Reflection;

using ILRuntime.CLR.Utils;
using ILRuntime.Other;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Fish_Config_Binding_CfgShenWeiSystemPrivilege_Binding_PrivilegeInfo_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // Combined with DeclaredOnly, these flags match any public instance or static field
            // declared directly on PrivilegeInfo, but never an inherited one.
            BindingFlags flag = BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;
            FieldInfo field;
            Type[] args;
            Type type = typeof(global::Fish.Config.CfgShenWeiSystemPrivilege.PrivilegeInfo);

            // GetField matches names exactly and is case-sensitive, so renaming
            // PrivilegeUnLockLevel in PrivilegeInfo makes this lookup return null.
            field = type.GetField("PrivilegeUnLockLevel", flag);
            app.RegisterCLRFieldGetter(field, get_PrivilegeUnLockLevel_0);
            app.RegisterCLRFieldSetter(field, set_PrivilegeUnLockLevel_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_PrivilegeUnLockLevel_0, AssignFromStack_PrivilegeUnLockLevel_0);
            field = type.GetField("PrivilegeDescKey", flag);
            app.RegisterCLRFieldGetter(field, get_PrivilegeDescKey_1);
            app.RegisterCLRFieldSetter(field, set_PrivilegeDescKey_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_PrivilegeDescKey_1, AssignFromStack_PrivilegeDescKey_1);
            field = type.GetField("PrivilegeType", flag);
            app.RegisterCLRFieldGetter(field, get_PrivilegeType_2);
            app.RegisterCLRFieldSetter(field, set_PrivilegeType_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_PrivilegeType_2, AssignFromStack_PrivilegeType_2);
            field = type.GetField("PrivilegeGlobalId", flag);
            app.RegisterCLRFieldGetter(field, get_PrivilegeGlobalId_3);
            app.RegisterCLRFieldSetter(field, set_PrivilegeGlobalId_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_PrivilegeGlobalId_3, AssignFromStack_PrivilegeGlobalId_3);


        }

        static object get_PrivilegeUnLockLevel_0(ref object o)
        {
            return ((global::Fish.Config.CfgShenWeiSystemPrivilege.PrivilegeInfo)o).PrivilegeUnLockLevel;
        }
        /// <summary>
        /// Stores the level inline. For a level of 5, the slot at __ret becomes ObjectType Integer
        /// with Value 5, and __ret + 1 is returned as the next free slot.
        /// </summary>
        static StackObject* CopyToStack_PrivilegeUnLockLevel_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgShenWeiSystemPrivilege.PrivilegeInfo)o).PrivilegeUnLockLevel;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
        /// <summary>
        /// Unboxes v as int, so a boxed value of another numeric type throws InvalidCastException
        /// rather than being converted.
        /// </summary>
        static void set_PrivilegeUnLockLevel_0(ref object o, object v)
        {
            ((global::Fish.Config.CfgShenWeiSystemPrivilege.PrivilegeInfo)o).PrivilegeUnLockLevel = (System.Int32)v;
        }
        /// <summary>
        /// Takes the level from the slot's inline Value without checking ObjectType, and returns
        /// the same pointer.
        /// </summary>
        static StackObject* AssignFromStack_PrivilegeUnLockLevel_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @PrivilegeUnLockLevel = ptr_of_this_method->Value;
            ((global::Fish.Config.CfgShenWeiSystemPrivilege.PrivilegeInfo)o).PrivilegeUnLockLevel = @PrivilegeUnLockLevel;
            return ptr_of_this_method;
        }

        static object get_PrivilegeDescKey_1(ref object o)
        {
            return ((global::Fish.Config.CfgShenWeiSystemPrivilege.PrivilegeInfo)o).PrivilegeDescKey;
        }
        /// <summary>
        /// The description key is a string reference, so it is pushed through PushObject onto the
        /// managed stack rather than stored in Value.
        /// </summary>
        static StackObject* CopyToStack_PrivilegeDescKey_1(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgShenWeiSystemPrivilege.PrivilegeInfo)o).PrivilegeDescKey;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// A null v leaves the key null, while a non-string object throws InvalidCastException.
        /// </summary>
        static void set_PrivilegeDescKey_1(ref object o, object v)
        {
            ((global::Fish.Config.CfgShenWeiSystemPrivilege.PrivilegeInfo)o).PrivilegeDescKey = (System.String)v;
        }
        /// <summary>
        /// ToObject fetches the string referenced by the slot, and CheckCLRTypes confirms it as
        /// System.String before it replaces the key.
        /// </summary>
        static StackObject* AssignFromStack_PrivilegeDescKey_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @PrivilegeDescKey = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgShenWeiSystemPrivilege.PrivilegeInfo)o).PrivilegeDescKey = @PrivilegeDescKey;
            return ptr_of_this_method;
        }

        static object get_PrivilegeType_2(ref object o)
        {
            return ((global::Fish.Config.CfgShenWeiSystemPrivilege.PrivilegeInfo)o).PrivilegeType;
        }
        /// <summary>
        /// Uses the same inline Integer write as CopyToStack_PrivilegeUnLockLevel_0, here for
        /// PrivilegeType.
        /// </summary>
        static StackObject* CopyToStack_PrivilegeType_2(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgShenWeiSystemPrivilege.PrivilegeInfo)o).PrivilegeType;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
        static void set_PrivilegeType_2(ref object o, object v)
        {
            ((global::Fish.Config.CfgShenWeiSystemPrivilege.PrivilegeInfo)o).PrivilegeType = (System.Int32)v;
        }
        /// <summary>
        /// Reads PrivilegeType straight from Value without a type check, like the other int
        /// assigners in this binding.
        /// </summary>
        static StackObject* AssignFromStack_PrivilegeType_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @PrivilegeType = ptr_of_this_method->Value;
            ((global::Fish.Config.CfgShenWeiSystemPrivilege.PrivilegeInfo)o).PrivilegeType = @PrivilegeType;
            return ptr_of_this_method;
        }

        static object get_PrivilegeGlobalId_3(ref object o)
        {
            return ((global::Fish.Config.CfgShenWeiSystemPrivilege.PrivilegeInfo)o).PrivilegeGlobalId;
        }
        /// <summary>
        /// PrivilegeGlobalId follows the same inline Integer path, and returning __ret + 1 tells
        /// the interpreter that one slot was filled.
        /// </summary>
        static StackObject* CopyToStack_PrivilegeGlobalId_3(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgShenWeiSystemPrivilege.PrivilegeInfo)o).PrivilegeGlobalId;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
        static void set_PrivilegeGlobalId_3(ref object o, object v)
        {
            ((global::Fish.Config.CfgShenWeiSystemPrivilege.PrivilegeInfo)o).PrivilegeGlobalId = (System.Int32)v;
        }
        /// <summary>
        /// As with the other ints, the value comes from Value and the slot pointer is returned
        /// untouched.
        /// </summary>
        static StackObject* AssignFromStack_PrivilegeGlobalId_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @PrivilegeGlobalId = ptr_of_this_method->Value;
            ((global::Fish.Config.CfgShenWeiSystemPrivilege.PrivilegeInfo)o).PrivilegeGlobalId = @PrivilegeGlobalId;
            return ptr_of_this_method;
        }



    }
}
