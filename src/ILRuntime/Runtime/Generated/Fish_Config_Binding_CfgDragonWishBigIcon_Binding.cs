/*
 * Redirects interpreted calls to the static CfgDragonWishBigIcon methods LoadData() and
 * GetTable(int), and binds its static _tables list. Each method is resolved by name and exact
 * parameter types, then mapped to a handler that reads its arguments from the interpreter stack
 * and writes the result back. The field handlers ignore the instance parameter o because _tables
 * is static, so reads and assignments from script all share one list.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using ILRuntime.CLR.Utils;
namespace ILRuntime.Runtime.Generated
{
    unsafe class Fish_Config_Binding_CfgDragonWishBigIcon_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public;
            MethodBase method;
            FieldInfo field;
            Type[] args;
            Type type = typeof(Fish.Config.CfgDragonWishBigIcon);
            // The empty parameter array selects the LoadData overload that takes no arguments.
            args = new Type[]{};
            method = type.GetMethod("LoadData", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, LoadData_0);
            args = new Type[]{typeof(System.Int32)};
            method = type.GetMethod("GetTable", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetTable_1);

            field = type.GetField("_tables", flag);
            app.RegisterCLRFieldGetter(field, get__tables_0);
            app.RegisterCLRFieldSetter(field, set__tables_0);
            app.RegisterCLRFieldBinding(field, CopyToStack__tables_0, AssignFromStack__tables_0);


        }


        static StackObject* LoadData_0(ILIntepreter __intp, StackObject* __esp, ILRuntime.Other.UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // With no arguments and a void return, __ret equals __esp and nothing is pushed.
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);


            Fish.Config.CfgDragonWishBigIcon.LoadData();
            return __ret;
        }

        static StackObject* GetTable_1(ILIntepreter __intp, StackObject* __esp, ILRuntime.Other.UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // GetTable takes one argument, so the result slot is the same slot as the id argument,
            // one below __esp.
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // The int id is read inline from the slot's Value before that slot is overwritten by
            // the result.
            System.Int32 @id = ptr_of_this_method->Value;

            // Whatever GetTable returns for this id, including null, is passed on unchanged.
            var result_of_this_method = Fish.Config.CfgDragonWishBigIcon.GetTable(@id);

            // PushObject writes the table reference into the slot that held id and returns the
            // next free stack position.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }



        static object get__tables_0(ref object o)
        {
            // Returns the static list reference itself; o is not consulted.
            return Fish.Config.CfgDragonWishBigIcon._tables;
        }

        static StackObject* CopyToStack__tables_0(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = Fish.Config.CfgDragonWishBigIcon._tables;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set__tables_0(ref object o, object v)
        {
            // The cast accepts null and throws InvalidCastException for any object that is not a
            // List of CfgDragonWishBigIcon.Table.
            Fish.Config.CfgDragonWishBigIcon._tables = (System.Collections.Generic.List<Fish.Config.CfgDragonWishBigIcon.Table>)v;
        }

        static StackObject* AssignFromStack__tables_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The stack value is converted to the CLR list type with CheckCLRTypes before it
            // replaces _tables.
            System.Collections.Generic.List<Fish.Config.CfgDragonWishBigIcon.Table> @_tables = (System.Collections.Generic.List<Fish.Config.CfgDragonWishBigIcon.Table>)typeof(System.Collections.Generic.List<Fish.Config.CfgDragonWishBigIcon.Table>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            Fish.Config.CfgDragonWishBigIcon._tables = @_tables;
            // The original slot pointer is returned, so the stack depth does not change.
            return ptr_of_this_method;
        }




    }
}
