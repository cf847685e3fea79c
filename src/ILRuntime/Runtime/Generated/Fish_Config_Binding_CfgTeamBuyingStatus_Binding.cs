/*
 * Lets interpreted code call the static members of CfgTeamBuyingStatus on the host and reach its
 * static _tables list. Register resolves four methods by exact signature and installs a
 * redirection for each, then binds _tables. Each redirection pops its arguments relative to __esp,
 * calls the host method, and leaves the result in the first argument's slot or at the top.
 * Reference results go through PushObject into __mStack. The integer result of GetRandomTable is
 * written straight into the slot.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Other;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Fish_Config_Binding_CfgTeamBuyingStatus_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // Static and NonPublic are both required so that static members, including a private
            // _tables, can be found.
            BindingFlags flag = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            FieldInfo field;
            Type[] args;
            Type type = typeof(global::Fish.Config.CfgTeamBuyingStatus);
            args = new Type[]{};
            method = type.GetMethod("LoadData", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, LoadData_0);
            args = new Type[]{typeof(System.Int32)};
            method = type.GetMethod("GetTable", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetTable_1);
            args = new Type[]{};
            method = type.GetMethod("GetRandomTable", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetRandomTable_2);
            // GetMaxForBonus is matched only as a parameterless method.
            args = new Type[]{};
            method = type.GetMethod("GetMaxForBonus", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetMaxForBonus_3);


            field = type.GetField("_tables", flag);
            app.RegisterCLRFieldGetter(field, get__tables_0);
            app.RegisterCLRFieldSetter(field, set__tables_0);
            app.RegisterCLRFieldBinding(field, CopyToStack__tables_0, AssignFromStack__tables_0);
        }
        /// <summary>
        /// No arguments and a void return, so __ret is the current top and the stack depth stays
        /// the same.
        /// </summary>
        static StackObject* LoadData_0(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);

            global::Fish.Config.CfgTeamBuyingStatus.LoadData();
            return __ret;
        }

        /// <summary>
        /// The single Int32 argument, count, sits one slot below __esp, and the result replaces it,
        /// so the net stack change is zero.
        /// </summary>
        static StackObject* GetTable_1(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // The Int32 is taken from the slot's Value field with no boxing.
            System.Int32 @count = ptr_of_this_method->Value;

            var result_of_this_method = global::Fish.Config.CfgTeamBuyingStatus.GetTable(@count);

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Unlike the reference results, this one is an int and is stored inline rather than
        /// through __mStack.
        /// </summary>
        static StackObject* GetRandomTable_2(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);

            var result_of_this_method = global::Fish.Config.CfgTeamBuyingStatus.GetRandomTable();

            // Tagging the slot as Integer tells the interpreter to read Value as an int instead of
            // as an index into __mStack.
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            // Returning __ret + 1 pushes one slot: with __esp at slot N, the result is written to
            // N and the new top is N+1.
            return __ret + 1;
        }

        /// <summary>
        /// The result is pushed through PushObject, which handles storing it in the slot or in
        /// __mStack according to its runtime type.
        /// </summary>
        static StackObject* GetMaxForBonus_3(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);

            var result_of_this_method = global::Fish.Config.CfgTeamBuyingStatus.GetMaxForBonus();

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }


        /// <summary>
        /// Static field, so the instance argument o is ignored.
        /// </summary>
        static object get__tables_0(ref object o)
        {
            return global::Fish.Config.CfgTeamBuyingStatus._tables;
        }

        static StackObject* CopyToStack__tables_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = global::Fish.Config.CfgTeamBuyingStatus._tables;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// A null v is accepted and clears the shared list.
        /// </summary>
        static void set__tables_0(ref object o, object v)
        {
            global::Fish.Config.CfgTeamBuyingStatus._tables = (System.Collections.Generic.List<global::Fish.Config.CfgTeamBuyingStatus.Table>)v;
        }
        static StackObject* AssignFromStack__tables_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // CheckCLRTypes converts the stack value to List<Table> before the cast, so a value of
            // the wrong type fails here rather than later.
            System.Collections.Generic.List<global::Fish.Config.CfgTeamBuyingStatus.Table> @_tables = (System.Collections.Generic.List<global::Fish.Config.CfgTeamBuyingStatus.Table>)typeof(System.Collections.Generic.List<global::Fish.Config.CfgTeamBuyingStatus.Table>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            global::Fish.Config.CfgTeamBuyingStatus._tables = @_tables;
            return ptr_of_this_method;
        }


    }
}
