/*
 * Lets interpreted code call the static LoadData and GetTable methods of CfgArtifactPrivilege, and
 * read or replace its static _tables list. Register redirects the two methods by exact parameter
 * list and binds _tables with boxed get/set delegates plus a stack-copy pair. Every bound member
 * is static, so the ref object o passed to the field delegates is never read.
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
    unsafe class Fish_Config_Binding_CfgArtifactPrivilege_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            FieldInfo field;
            Type[] args;
            Type type = typeof(global::Fish.Config.CfgArtifactPrivilege);
            args = new Type[]{};
            // The empty args array selects only the parameterless LoadData overload.
            method = type.GetMethod("LoadData", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, LoadData_0);
            args = new Type[]{typeof(System.Int32), typeof(System.Int32)};
            method = type.GetMethod("GetTable", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetTable_1);

            field = type.GetField("_tables", flag);
            app.RegisterCLRFieldGetter(field, get__tables_0);
            app.RegisterCLRFieldSetter(field, set__tables_0);
            app.RegisterCLRFieldBinding(field, CopyToStack__tables_0, AssignFromStack__tables_0);


        }

        /// <summary>
        /// LoadData takes no arguments and returns nothing. __ret is __esp minus zero, so the stack
        /// is left exactly as it was.
        /// </summary>
        static StackObject* LoadData_0(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);

            global::Fish.Config.CfgArtifactPrivilege.LoadData();

            return __ret;
        }

        static StackObject* GetTable_1(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // GetTable's two int arguments sit in the top two slots. __ret points at the lower
            // one, so the returned table replaces both arguments with one value.
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            // The last parameter is on top of the stack: __esp - 1 holds privilegeId and __esp - 2
            // holds chainPrivilegeId, the reverse of the call order below.
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            System.Int32 @privilegeId = ptr_of_this_method->Value;
            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            System.Int32 @chainPrivilegeId = ptr_of_this_method->Value;

            // The arguments go back in declared order, chainPrivilegeId first. Because both are
            // int, swapping them would still compile and run but look up a different pair.
            var result_of_this_method = global::Fish.Config.CfgArtifactPrivilege.GetTable(@chainPrivilegeId, @privilegeId);

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }


        /// <summary>
        /// _tables is static, so the list is read from the type and o is ignored.
        /// </summary>
        static object get__tables_0(ref object o)
        {
            return global::Fish.Config.CfgArtifactPrivilege._tables;
        }

        static StackObject* CopyToStack__tables_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = global::Fish.Config.CfgArtifactPrivilege._tables;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set__tables_0(ref object o, object v)
        {
            // The cast accepts a List of Table or null. Any other object throws
            // InvalidCastException.
            global::Fish.Config.CfgArtifactPrivilege._tables = (System.Collections.Generic.List<global::Fish.Config.CfgArtifactPrivilege.Table>)v;
        }
        static StackObject* AssignFromStack__tables_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The slot is converted back to an object through ToObject and CheckCLRTypes, then
            // cast to the list type before replacing the static field.
            System.Collections.Generic.List<global::Fish.Config.CfgArtifactPrivilege.Table> @_tables = (System.Collections.Generic.List<global::Fish.Config.CfgArtifactPrivilege.Table>)typeof(System.Collections.Generic.List<global::Fish.Config.CfgArtifactPrivilege.Table>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            global::Fish.Config.CfgArtifactPrivilege._tables = @_tables;
            return ptr_of_this_method;
        }
    }
}
