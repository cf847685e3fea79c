/*
 * Routes interpreted calls to CfgForgeGlobalPrivilege's static LoadData and GetTable(int) through
 * direct stack handlers. It also exposes its static _tableLookup dictionary to the interpreter.
 * Each redirection reads its arguments from the slots below __esp, calls the real method, and
 * writes any result back into the first argument slot. The field accessors ignore the object they
 * receive because the field is static.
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
    unsafe class Fish_Config_Binding_CfgForgeGlobalPrivilege_Binding
    {
        /// <summary>
        /// Methods are matched by name and exact parameter list. The two redirections and the field
        /// binding are independent of each other, so they can be registered in any order.
        /// </summary>
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            FieldInfo field;
            Type[] args;
            Type type = typeof(Fish.Config.CfgForgeGlobalPrivilege);
            // An empty type array selects the overload of LoadData that takes no parameters.
            args = new Type[]{};
            method = type.GetMethod("LoadData", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, LoadData_0);
            // The parameter list must be exactly (int). An overload taking any other type would
            // not match.
            args = new Type[]{typeof(System.Int32)};
            method = type.GetMethod("GetTable", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetTable_1);
            field = type.GetField("_tableLookup", flag);
            app.RegisterCLRFieldGetter(field, get__tableLookup_0);
            app.RegisterCLRFieldSetter(field, set__tableLookup_0);
            app.RegisterCLRFieldBinding(field, CopyToStack__tableLookup_0, AssignFromStack__tableLookup_0);


        }


        /// <summary>
        /// With no arguments, Minus(__esp, 0) is __esp itself. Returning it unchanged means nothing
        /// is pushed, which matches a void method.
        /// </summary>
        static StackObject* LoadData_0(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);

            Fish.Config.CfgForgeGlobalPrivilege.LoadData();
            return __ret;
        }

        /// <summary>
        /// The single int argument sits one slot below __esp. The result is written over that slot,
        /// so the call leaves exactly one slot where the argument was.
        /// </summary>
        static StackObject* GetTable_1(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // The int is read directly from Value. Because it is not held in __mStack, there is no
            // managed slot to release afterwards.
            System.Int32 @id = ptr_of_this_method->Value;

            var result_of_this_method = Fish.Config.CfgForgeGlobalPrivilege.GetTable(@id);

            // PushObject stores the returned Table, or null if none is returned, at __ret and
            // returns the pointer past it.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }


        /// <summary>
        /// o is ignored because _tableLookup is static. Every caller sees the same dictionary.
        /// </summary>
        static object get__tableLookup_0(ref object o)
        {
            return Fish.Config.CfgForgeGlobalPrivilege._tableLookup;
        }
        static StackObject* CopyToStack__tableLookup_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = Fish.Config.CfgForgeGlobalPrivilege._tableLookup;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set__tableLookup_0(ref object o, object v)
        {
            // v must be this exact Dictionary<int, Table> type or null. Any other type throws
            // InvalidCastException.
            Fish.Config.CfgForgeGlobalPrivilege._tableLookup = (System.Collections.Generic.Dictionary<System.Int32, Fish.Config.CfgForgeGlobalPrivilege.Table>)v;
        }
        static StackObject* AssignFromStack__tableLookup_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The slot's object is fetched from __mStack and adapted by CheckCLRTypes before the
            // cast. A value of the wrong type fails at that cast.
            var @_tableLookup = (System.Collections.Generic.Dictionary<System.Int32, Fish.Config.CfgForgeGlobalPrivilege.Table>)typeof(System.Collections.Generic.Dictionary<System.Int32, Fish.Config.CfgForgeGlobalPrivilege.Table>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            Fish.Config.CfgForgeGlobalPrivilege._tableLookup = @_tableLookup;
            return ptr_of_this_method;
        }


    }
}
