/*
 * Lets interpreted code call the static methods CfgGiftMallShop.LoadData and GetGiftInfo(int), and
 * read or replace the static dictionary _tabInfoDic, through ILRuntime. Register finds each method
 * by name and exact parameter list and installs a redirection. That redirection takes arguments
 * from the evaluation stack, calls the real method and pushes any result. The field delegates
 * ignore the instance argument o, because _tabInfoDic is static.
 */
using System.Reflection;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Stack;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Other;

using ILRuntime.Runtime.Generated;
using System;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Fish_Config_Binding_CfgGiftMallShop_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;

            MethodBase method;
            FieldInfo field;
            Type[] args;
            Type type = typeof(global::Fish.Config.CfgGiftMallShop);
            // An empty Type array selects only a parameterless LoadData, and GetMethod returns
            // null when no overload matches exactly.
            args = new Type[] { };
            method = type.GetMethod("LoadData", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, LoadData_0);
            // GetGiftInfo is matched only with a single Int32 parameter.
            args = new Type[] { typeof(System.Int32) };
            method = type.GetMethod("GetGiftInfo", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetGiftInfo_1);

            field = type.GetField("_tabInfoDic", flag);
            app.RegisterCLRFieldGetter(field, get__tabInfoDic_0);
            app.RegisterCLRFieldSetter(field, set__tabInfoDic_0);
            app.RegisterCLRFieldBinding(field, CopyToStack__tabInfoDic_0, AssignFromStack__tabInfoDic_0);


        }


        /// <summary>
        /// LoadData takes no arguments, so Minus(__esp, 0) keeps the return position at the current
        /// top. Nothing is pushed because LoadData returns void.
        /// </summary>
        static StackObject* LoadData_0(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);


            global::Fish.Config.CfgGiftMallShop.LoadData();


            return __ret;
        }

        /// <summary>
        /// The single argument sits one slot below __esp, and __ret points at that same slot, so
        /// the result overwrites the argument. For example, if the id is in the top slot, the
        /// returned GiftInfo reference replaces it and the stack height is unchanged.
        /// </summary>
        static StackObject* GetGiftInfo_1(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // An Int32 argument is held inline, so Value is the id itself.
            var @giftId = ptr_of_this_method->Value;

            var result_of_this_method = global::Fish.Config.CfgGiftMallShop.GetGiftInfo(@giftId);

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }


        /// <summary>
        /// o is ignored because the field is static.
        /// </summary>
        static object get__tabInfoDic_0(ref object o)
        {
            return global::Fish.Config.CfgGiftMallShop._tabInfoDic;
        }

        static StackObject* CopyToStack__tabInfoDic_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = global::Fish.Config.CfgGiftMallShop._tabInfoDic;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set__tabInfoDic_0(ref object o, object v)
        {
            // v must be null or a Dictionary<int, CfgGiftMallShop.GiftInfo>; any other object
            // throws InvalidCastException.
            global::Fish.Config.CfgGiftMallShop._tabInfoDic = (System.Collections.Generic.Dictionary<System.Int32, Fish.Config.CfgGiftMallShop.GiftInfo>)v;
        }

        static StackObject* AssignFromStack__tabInfoDic_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            Enviorment.AppDomain __domain = __intp.AppDomain;
            // ToObject recovers the object from the slot, and CheckCLRTypes adapts it before the
            // cast to the dictionary type.
            var @_tabInfoDic = (System.Collections.Generic.Dictionary<System.Int32, Fish.Config.CfgGiftMallShop.GiftInfo>)typeof(System.Collections.Generic.Dictionary<System.Int32, Fish.Config.CfgGiftMallShop.GiftInfo>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            global::Fish.Config.CfgGiftMallShop._tabInfoDic = @_tabInfoDic;
            return ptr_of_this_method;
        }



    }
}
