/*
 * Gives interpreted code direct access to the two int fields PrivilegeId and ChainPrivilegeID on
 * CfgArtifactPrivilege.Table, the element type of the _tables list. Register binds no methods or
 * constructors, only these fields. Each field gets boxed get/set delegates and a pair that moves
 * the int straight between the field and an interpreter stack slot.
 */
using System;
using System.Reflection;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using ILRuntime.CLR.Utils;
using ILRuntime.Other;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Fish_Config_Binding_CfgArtifactPrivilege_Binding_Table_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // Public, Instance and DeclaredOnly limit lookups to public fields declared on Table
            // itself.
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;

            Type type = typeof(global::Fish.Config.CfgArtifactPrivilege.Table);
            FieldInfo field = type.GetField("PrivilegeId", flag);
            app.RegisterCLRFieldGetter(field, get_PrivilegeId_0);
            app.RegisterCLRFieldSetter(field, set_PrivilegeId_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_PrivilegeId_0, AssignFromStack_PrivilegeId_0);
            // This name differs in case from PrivilegeId (ID versus Id). GetField without
            // IgnoreCase is case-sensitive, so the string must match the declaration exactly.
            field = type.GetField("ChainPrivilegeID", flag);
            app.RegisterCLRFieldGetter(field, get_ChainPrivilegeID_1);
            app.RegisterCLRFieldSetter(field, set_ChainPrivilegeID_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_ChainPrivilegeID_1, AssignFromStack_ChainPrivilegeID_1);


        }


        /// <summary>
        /// Casts o to Table and returns the int boxed, for callers that work with object values.
        /// </summary>
        static object get_PrivilegeId_0(ref object o)
        {
            return ((global::Fish.Config.CfgArtifactPrivilege.Table)o).PrivilegeId;
        }
        /// <summary>
        /// The int goes straight into the slot's Value with tag Integer, and __ret + 1 is returned
        /// as the next free slot.
        /// </summary>
        static StackObject* CopyToStack_PrivilegeId_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgArtifactPrivilege.Table)o).PrivilegeId;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
        /// <summary>
        /// Unboxing with (int) requires v to be a boxed int; a boxed long or short throws
        /// InvalidCastException.
        /// </summary>
        static void set_PrivilegeId_0(ref object o, object v)
        {
            ((global::Fish.Config.CfgArtifactPrivilege.Table)o).PrivilegeId = (int)v;
        }
        static StackObject* AssignFromStack_PrivilegeId_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Value is read without checking the slot's ObjectType tag, so the caller must have
            // placed an integer there.
            int @PrivilegeId = ptr_of_this_method->Value;
((global::Fish.Config.CfgArtifactPrivilege.Table)o).PrivilegeId = @PrivilegeId;
            return ptr_of_this_method;
        }
        static object get_ChainPrivilegeID_1(ref object o)
        {
            return ((global::Fish.Config.CfgArtifactPrivilege.Table)o).ChainPrivilegeID;
        }
        static StackObject* CopyToStack_ChainPrivilegeID_1(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgArtifactPrivilege.Table)o).ChainPrivilegeID;
            // Same inline Integer encoding as PrivilegeId, one slot per read.
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
        static void set_ChainPrivilegeID_1(ref object o, object v)
        {
            ((global::Fish.Config.CfgArtifactPrivilege.Table)o).ChainPrivilegeID = (int)v;
        }
        /// <summary>
        /// Reads the int from Value and returns the incoming slot pointer unchanged, like the other
        /// AssignFromStack methods.
        /// </summary>
        static StackObject* AssignFromStack_ChainPrivilegeID_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            int @ChainPrivilegeID = ptr_of_this_method->Value;
((global::Fish.Config.CfgArtifactPrivilege.Table)o).ChainPrivilegeID = @ChainPrivilegeID;
            return ptr_of_this_method;
        }



    }
}
