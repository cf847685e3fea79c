/*
 * Lets interpreted script code call the static LoadData and GetTable methods of
 * Fish.Config.CfgItemPrivilege, and read or write its static _tables list, through direct
 * delegates instead of reflection. Register looks up each member once and hands the AppDomain one
 * delegate per access path. The interpreter then calls those delegates with a pointer to the top
 * of its evaluation stack and the managed list that holds reference values. Each delegate takes
 * its arguments from below that pointer and returns where the stack top ends up.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using AutoList = ILRuntime.Other.UncheckedList<object>;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Fish_Config_Binding_CfgItemPrivilege_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // Combining DeclaredOnly with both Instance and Static restricts lookups to public
            // members that CfgItemPrivilege itself declares, whether static or not.
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            FieldInfo field;
            Type[] args;
            Type type = typeof(Fish.Config.CfgItemPrivilege);
            // An empty type array selects the LoadData overload with no parameters, because
            // GetMethod matches parameter types exactly.
            args = new Type[] { };
            method = type.GetMethod("LoadData", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, LoadData_0);
            args = new Type[] { typeof(System.Int32) };
            method = type.GetMethod("GetTable", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetTable_1);

            // The same field gets three registrations. The getter and setter exchange boxed
            // objects, while the binding pair moves the value directly between the field and an
            // interpreter stack slot.
            field = type.GetField("_tables", flag);
            app.RegisterCLRFieldGetter(field, get__tables_0);
            app.RegisterCLRFieldSetter(field, set__tables_0);
            app.RegisterCLRFieldBinding(field, CopyToStack__tables_0, AssignFromStack__tables_0);


        }


        static StackObject* LoadData_0(ILIntepreter __intp, StackObject* __esp, AutoList __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // With no arguments and a void result, the returned stack top equals the incoming one,
            // so the stack depth stays the same.
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);

            Fish.Config.CfgItemPrivilege.LoadData();
            return __ret;
        }

        static StackObject* GetTable_1(ILIntepreter __intp, StackObject* __esp, AutoList __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // The single int argument sits one slot below the top, and that slot is reused for the
            // result. For example, for GetTable(7) the slot holding 7 is overwritten by the
            // returned table and the pointer just past it is returned, so one value is popped and
            // one is pushed.
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            System.Int32 @cfgId = ptr_of_this_method->Value;

            var result_of_this_method = Fish.Config.CfgItemPrivilege.GetTable(cfgId);

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }



        /// <summary>
        /// _tables is static, so the instance reference o is ignored here and in the other three
        /// _tables accessors.
        /// </summary>
        static object get__tables_0(ref object o)
        {
            return Fish.Config.CfgItemPrivilege._tables;
        }
        static StackObject* CopyToStack__tables_0(ref object o, ILIntepreter __intp, StackObject* __ret, AutoList __mStack)
        {
            var result_of_this_method = Fish.Config.CfgItemPrivilege._tables;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set__tables_0(ref object o, object v)
        {
            Fish.Config.CfgItemPrivilege._tables = (System.Collections.Generic.List<Fish.Config.CfgItemPrivilege.Table>)v;
        }
        static StackObject* AssignFromStack__tables_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, AutoList __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // ToObject turns the stack slot into an object, CheckCLRTypes adjusts it to the List
            // type, and the cast then requires a List of Table. The pointer passed in is returned
            // unchanged.
            Fish.Config.CfgItemPrivilege._tables = (System.Collections.Generic.List<Fish.Config.CfgItemPrivilege.Table>)typeof(System.Collections.Generic.List<Fish.Config.CfgItemPrivilege.Table>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            return ptr_of_this_method;
        }


    }
}
