/*
 * Lets interpreted script code call the static LoadData and GetTable methods of
 * Fish.Config.CfgLegendTask and get or replace its static _tables dictionary keyed by int.
 * Register resolves each member once and stores a redirect delegate for each method and four
 * accessors for the field. When script code reaches one of these members, the interpreter calls
 * the matching delegate with its stack top, and the delegate returns the new top after consuming
 * arguments and pushing any result.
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
    unsafe class Fish_Config_Binding_CfgLegendTask_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // Both Instance and Static are included, but DeclaredOnly means only public members
            // declared on CfgLegendTask itself are found.
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            FieldInfo field;
            Type[] args;
            Type type = typeof(Fish.Config.CfgLegendTask);
            args = new Type[] { };
            method = type.GetMethod("LoadData", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, LoadData_0);
            // This lookup matches only a GetTable that takes exactly one Int32 parameter.
            args = new Type[] { typeof(System.Int32) };
            method = type.GetMethod("GetTable", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetTable_1);

            // The getter and setter work with boxed objects, while the copy and assign pair reads
            // or writes an interpreter stack slot directly.
            field = type.GetField("_tables", flag);
            app.RegisterCLRFieldGetter(field, get__tables_0);
            app.RegisterCLRFieldSetter(field, set__tables_0);
            app.RegisterCLRFieldBinding(field, CopyToStack__tables_0, AssignFromStack__tables_0);


        }


        static StackObject* LoadData_0(ILIntepreter __intp, StackObject* __esp, AutoList __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // LoadData takes no arguments and returns nothing, so the stack top is handed back
            // unchanged.
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);

            Fish.Config.CfgLegendTask.LoadData();
            return __ret;
        }

        static StackObject* GetTable_1(ILIntepreter __intp, StackObject* __esp, AutoList __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // The cfgId argument and the result share the slot one below the top. For example,
            // with cfgId 12 that slot is replaced by the Table that GetTable returns, and the next
            // slot up becomes the new top.
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            System.Int32 @cfgId = ptr_of_this_method->Value;

            var result_of_this_method = Fish.Config.CfgLegendTask.GetTable(cfgId);

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }



        /// <summary>
        /// The field is static, so o plays no part here or in the other _tables accessors.
        /// </summary>
        static object get__tables_0(ref object o)
        {
            return Fish.Config.CfgLegendTask._tables;
        }
        static StackObject* CopyToStack__tables_0(ref object o, ILIntepreter __intp, StackObject* __ret, AutoList __mStack)
        {
            var result_of_this_method = Fish.Config.CfgLegendTask._tables;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set__tables_0(ref object o, object v)
        {
            // v must be a Dictionary<int, Table>, or the cast throws InvalidCastException.
            Fish.Config.CfgLegendTask._tables = (System.Collections.Generic.Dictionary<System.Int32, Fish.Config.CfgLegendTask.Table>)v;
        }
        static StackObject* AssignFromStack__tables_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, AutoList __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The stack value is turned into an object by ToObject and adjusted by CheckCLRTypes
            // before the cast to the dictionary type. The slot pointer passed in is returned as
            // is.
            Fish.Config.CfgLegendTask._tables = (System.Collections.Generic.Dictionary<System.Int32, Fish.Config.CfgLegendTask.Table>)typeof(System.Collections.Generic.Dictionary<System.Int32, Fish.Config.CfgLegendTask.Table>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            return ptr_of_this_method;
        }


    }
}
