/*
 * Gives the interpreter boxed and stack-level read and write access to the PrivilegeList field of
 * CfgForgeGlobalPrivilege.Table. PrivilegeList is a List<int> reference, so the stack pair moves
 * it through the managed object stack, not a slot's Value. The list itself is passed by reference,
 * so changes made through it affect the Table's own list.
 */
using ILRuntime.CLR.Method;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.CLR.Utils;
using ILRuntime.Other;
using ILRuntime.Runtime;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Fish_Config_Binding_CfgForgeGlobalPrivilege_Binding_Table_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            FieldInfo field;
            Type type = typeof(Fish.Config.CfgForgeGlobalPrivilege.Table);

            // DeclaredOnly and Public together mean the field must be a public field declared on
            // Table itself.
            field = type.GetField("PrivilegeList", flag);
            app.RegisterCLRFieldGetter(field, get_PrivilegeList_0);
            app.RegisterCLRFieldSetter(field, set_PrivilegeList_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_PrivilegeList_0, AssignFromStack_PrivilegeList_0);

        }
        static object get_PrivilegeList_0(ref object o)
        {
            return ((Fish.Config.CfgForgeGlobalPrivilege.Table)o).PrivilegeList;
        }
        /// <summary>
        /// PushObject stores the list reference, or null, at __ret and returns the next slot.
        /// </summary>
        static StackObject* CopyToStack_PrivilegeList_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgForgeGlobalPrivilege.Table)o).PrivilegeList;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// v must be a List&lt;int&gt; or null. Any other type throws InvalidCastException.
        /// </summary>
        static void set_PrivilegeList_0(ref object o, object v)
        {
            ((Fish.Config.CfgForgeGlobalPrivilege.Table)o).PrivilegeList = (System.Collections.Generic.List<System.Int32>)v;
        }
        static StackObject* AssignFromStack_PrivilegeList_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The slot's object is adapted to List<int> by CheckCLRTypes before the cast. The
            // reference is stored directly, with no copy of the list.
            var @PrivilegeList = (System.Collections.Generic.List<System.Int32>)typeof(System.Collections.Generic.List<System.Int32>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.Config.CfgForgeGlobalPrivilege.Table)o).PrivilegeList = @PrivilegeList;
            return ptr_of_this_method;
        }


    }
}
