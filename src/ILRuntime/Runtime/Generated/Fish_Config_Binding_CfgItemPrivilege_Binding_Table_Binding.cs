/*
 * Exposes the int field PrivilegeId of Fish.Config.CfgItemPrivilege.Table to interpreted code.
 * Register looks up the field once and attaches a boxed getter and setter plus a stack-level copy
 * and assign pair, and each of these casts the instance o to Table before touching the field.
 */
using System;
using System.Reflection;

using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using AutoList = ILRuntime.Other.UncheckedList<object>;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Fish_Config_Binding_CfgItemPrivilege_Binding_Table_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            FieldInfo field;
            Type type = typeof(Fish.Config.CfgItemPrivilege.Table);

            field = type.GetField("PrivilegeId", flag);
            app.RegisterCLRFieldGetter(field, get_PrivilegeId_0);
            app.RegisterCLRFieldSetter(field, set_PrivilegeId_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_PrivilegeId_0, AssignFromStack_PrivilegeId_0);


        }



        static object get_PrivilegeId_0(ref object o)
        {
            return ((Fish.Config.CfgItemPrivilege.Table)o).PrivilegeId;
        }
        static StackObject* CopyToStack_PrivilegeId_0(ref object o, ILIntepreter __intp, StackObject* __ret, AutoList __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgItemPrivilege.Table)o).PrivilegeId;
            // The int is stored inline in the slot and tagged as Integer, with no entry in the
            // managed list. Returning __ret + 1 marks exactly one slot as pushed.
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        /// <summary>
        /// v must be a boxed int, because unboxing any other boxed type, such as a long, throws
        /// InvalidCastException.
        /// </summary>
        static void set_PrivilegeId_0(ref object o, object v)
        {
            ((Fish.Config.CfgItemPrivilege.Table)o).PrivilegeId = (System.Int32)v;
        }
        static StackObject* AssignFromStack_PrivilegeId_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, AutoList __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            Fish.Config.CfgItemPrivilege.Table instance_of_this_method = (Fish.Config.CfgItemPrivilege.Table)o;
            // Integers live in the slot's Value field, so no conversion step is needed, and the
            // slot pointer is returned unchanged.
            System.Int32 @Value = ptr_of_this_method->Value;
            instance_of_this_method.PrivilegeId = Value;
            return ptr_of_this_method;
        }


    }
}
