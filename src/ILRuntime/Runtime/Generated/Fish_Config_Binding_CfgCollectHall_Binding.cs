/*
 * Sends interpreted calls to the static CfgCollectHall members LoadData(),
 * GetCollectHallTable(int) and the _collectHallTables list on to the real CLR code. Register
 * resolves each member by exact name and parameter types. It registers a redirection for each
 * method, and getter, setter and stack handlers for the field. The redirections read their
 * arguments from slots below __esp and write any result over the first argument's slot. The field
 * is static, so every field accessor ignores o, and a script read or write touches the one list
 * stored on CfgCollectHall.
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
    unsafe class Fish_Config_Binding_CfgCollectHall_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public;
            MethodBase method;
            FieldInfo field;
            Type[] args;
            Type type = typeof(Fish.Config.CfgCollectHall);
            // An empty Type array matches only the parameterless LoadData; GetMethod returns null
            // when no exact match exists.
            args = new Type[]{};
            method = type.GetMethod("LoadData", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, LoadData_0);
            // GetCollectHallTable is matched only by the overload that takes a single int.
            args = new Type[]{typeof(System.Int32)};
            method = type.GetMethod("GetCollectHallTable", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetCollectHallTable_1);

            field = type.GetField("_collectHallTables", flag);
            app.RegisterCLRFieldGetter(field, get__collectHallTables_0);
            app.RegisterCLRFieldSetter(field, set__collectHallTables_0);
            app.RegisterCLRFieldBinding(field, CopyToStack__collectHallTables_0, AssignFromStack__collectHallTables_0);


        }


        static StackObject* LoadData_0(ILIntepreter __intp, StackObject* __esp, ILRuntime.Other.UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // LoadData has no arguments and returns void, so the result pointer is __esp itself
            // (minus 0) and the stack is left as it was.
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);


            Fish.Config.CfgCollectHall.LoadData();
            return __ret;
        }

        static StackObject* GetCollectHallTable_1(ILIntepreter __intp, StackObject* __esp, ILRuntime.Other.UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // With one argument, __ret and the argument slot are both __esp minus 1, so the result
            // overwrites id after id has been read. For example, if __esp is slot 5, id is read
            // from slot 4 and the returned table is pushed into slot 4.
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // An int argument sits inline in the slot's Value field, so it needs no lookup in
            // __mStack.
            System.Int32 @id = ptr_of_this_method->Value;

            var result_of_this_method = Fish.Config.CfgCollectHall.GetCollectHallTable(@id);

            // PushObject stores the returned table, or null, in the result slot and returns the
            // new top of the stack.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }



        static object get__collectHallTables_0(ref object o)
        {
            // o is unused because _collectHallTables is static.
            return Fish.Config.CfgCollectHall._collectHallTables;
        }

        static StackObject* CopyToStack__collectHallTables_0(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = Fish.Config.CfgCollectHall._collectHallTables;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set__collectHallTables_0(ref object o, object v)
        {
            Fish.Config.CfgCollectHall._collectHallTables = (System.Collections.Generic.List<Fish.Config.CfgCollectHall.CollectHallTable>)v;
        }

        static StackObject* AssignFromStack__collectHallTables_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // CheckCLRTypes converts the stack value to the CLR list type before the cast.
            System.Collections.Generic.List<Fish.Config.CfgCollectHall.CollectHallTable> @_collectHallTables = (System.Collections.Generic.List<Fish.Config.CfgCollectHall.CollectHallTable>)typeof(System.Collections.Generic.List<Fish.Config.CfgCollectHall.CollectHallTable>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            // Assigning replaces the list reference that every later call on CfgCollectHall will
            // see.
            Fish.Config.CfgCollectHall._collectHallTables = @_collectHallTables;
            return ptr_of_this_method;
        }




    }
}
