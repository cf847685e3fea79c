/*
 * Exposes the static class Fish.Config.CfgAchievementRewards to interpreted code. The static list
 * _decorationTables of RewardsData gets getter, setter and stack-copy handlers. The parameterless
 * static LoadData is redirected to the real CLR method. Because the field is static, the handlers
 * ignore their object argument, and all of them read and write one shared list.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class Fish_Config_Binding_CfgAchievementRewards_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // Public plus DeclaredOnly limits the lookups to members declared on
            // CfgAchievementRewards itself.
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            Type type = typeof(global::Fish.Config.CfgAchievementRewards);
            MethodBase method;
            FieldInfo field;
            Type[] args;
            field = type.GetField("_decorationTables", flag);
            app.RegisterCLRFieldGetter(field, get__decorationTables_0);
            app.RegisterCLRFieldSetter(field, set__decorationTables_0);
            app.RegisterCLRFieldBinding(field, CopyToStack__decorationTables_0, AssignFromStack__decorationTables_0);

            // An empty type array selects the parameterless LoadData overload.
            args = new Type[]{};
            method = type.GetMethod("LoadData", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, LoadData_0);

            args = new Type[]{typeof(System.Int64)};
            method = type.GetMethod("GetAchievementsInfo", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetAchievementsInfo_1);


        }


        static StackObject* LoadData_0(ILIntepreter __intp, StackObject* __esp, ILRuntime.Other.UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // With no arguments and no return value, Minus by 0 leaves esp where it was, so the
            // redirection neither pops nor pushes anything.
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);

            global::Fish.Config.CfgAchievementRewards.LoadData();
            return __ret;
        }


        static object get__decorationTables_0(ref object o)
        {
            return global::Fish.Config.CfgAchievementRewards._decorationTables;
        }
        static StackObject* CopyToStack__decorationTables_0(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = global::Fish.Config.CfgAchievementRewards._decorationTables;
            // The list is a reference, so PushObject records it through __mStack and returns the
            // slot after __ret.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set__decorationTables_0(ref object o, object v)
        {
            // After this, every reader of _decorationTables sees the new list; a non-null v of
            // another type throws InvalidCastException.
            global::Fish.Config.CfgAchievementRewards._decorationTables = (System.Collections.Generic.List<global::Fish.Config.CfgAchievementRewards.RewardsData>)v;
        }
        static StackObject* AssignFromStack__decorationTables_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // CheckCLRTypes adapts the slot's object to the declared list type; the pointer is
            // returned unchanged.
            System.Collections.Generic.List<global::Fish.Config.CfgAchievementRewards.RewardsData> @_decorationTables = (System.Collections.Generic.List<global::Fish.Config.CfgAchievementRewards.RewardsData>)typeof(System.Collections.Generic.List<global::Fish.Config.CfgAchievementRewards.RewardsData>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            global::Fish.Config.CfgAchievementRewards._decorationTables = _decorationTables;
            return ptr_of_this_method;
        }



    }
}
