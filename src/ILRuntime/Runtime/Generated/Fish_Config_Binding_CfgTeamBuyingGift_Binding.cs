/*
 * Lets interpreted code call the static members of CfgTeamBuyingGift directly on the host.
 * Register resolves LoadData, GetTable(int) and GetRandomTable by reflection and registers a
 * redirection for each one. It then binds the static _tables list through the same getter, setter
 * and stack-accessor scheme used for instance fields. Each redirection reads its arguments from
 * the slots below __esp, calls the host method, and writes the result into the slot of the first
 * argument, or into the top slot when there are none.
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
    unsafe class Fish_Config_Binding_CfgTeamBuyingGift_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // Static is needed because every member bound here is static, and NonPublic lets
            // _tables be found even if it is private.
            BindingFlags flag = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            FieldInfo field;
            Type[] args;
            Type type = typeof(global::Fish.Config.CfgTeamBuyingGift);
            // Passing an empty Type array makes GetMethod pick only the parameterless overload of
            // LoadData.
            args = new Type[]{};
            method = type.GetMethod("LoadData", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, LoadData_0);
            // The single Int32 entry selects GetTable(int) exactly; an overload with other
            // parameter types is not matched.
            args = new Type[]{typeof(System.Int32)};
            method = type.GetMethod("GetTable", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetTable_1);
            args = new Type[]{};
            method = type.GetMethod("GetRandomTable", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetRandomTable_2);


            field = type.GetField("_tables", flag);
            app.RegisterCLRFieldGetter(field, get__tables_0);
            app.RegisterCLRFieldSetter(field, set__tables_0);
            app.RegisterCLRFieldBinding(field, CopyToStack__tables_0, AssignFromStack__tables_0);
        }
        /// <summary>
        /// There are no arguments, so Minus(__esp, 0) is the current top; LoadData returns void, so
        /// the same pointer comes back and the stack depth is unchanged.
        /// </summary>
        static StackObject* LoadData_0(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);

            global::Fish.Config.CfgTeamBuyingGift.LoadData();
            return __ret;
        }

        /// <summary>
        /// With one argument, __ret and ptr_of_this_method both point to the giftId slot. The
        /// result overwrites that argument, so a call that starts with __esp at slot N+1 leaves the
        /// top at N+1 again.
        /// </summary>
        static StackObject* GetTable_1(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // An Int32 sits unboxed in the slot's Value field, so it is read directly with no
            // conversion call.
            System.Int32 @giftId = ptr_of_this_method->Value;

            var result_of_this_method = global::Fish.Config.CfgTeamBuyingGift.GetTable(@giftId);

            // The returned Table reference goes into __mStack, and PushObject returns the slot
            // after __ret.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// With no arguments, the result is pushed at the current top, which grows the stack by one
        /// slot.
        /// </summary>
        static StackObject* GetRandomTable_2(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);

            var result_of_this_method = global::Fish.Config.CfgTeamBuyingGift.GetRandomTable();

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }


        /// <summary>
        /// _tables is static, so o is ignored and any instance or null works.
        /// </summary>
        static object get__tables_0(ref object o)
        {
            return global::Fish.Config.CfgTeamBuyingGift._tables;
        }

        static StackObject* CopyToStack__tables_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = global::Fish.Config.CfgTeamBuyingGift._tables;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// The cast accepts null, which clears the shared list for every caller.
        /// </summary>
        static void set__tables_0(ref object o, object v)
        {
            global::Fish.Config.CfgTeamBuyingGift._tables = (System.Collections.Generic.List<global::Fish.Config.CfgTeamBuyingGift.Table>)v;
        }
        static StackObject* AssignFromStack__tables_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // CheckCLRTypes adapts the interpreter's value to the exact List<Table> type before
            // the cast, so a value of the wrong type throws here.
            System.Collections.Generic.List<global::Fish.Config.CfgTeamBuyingGift.Table> @_tables = (System.Collections.Generic.List<global::Fish.Config.CfgTeamBuyingGift.Table>)typeof(System.Collections.Generic.List<global::Fish.Config.CfgTeamBuyingGift.Table>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            global::Fish.Config.CfgTeamBuyingGift._tables = @_tables;
            return ptr_of_this_method;
        }


    }
}
