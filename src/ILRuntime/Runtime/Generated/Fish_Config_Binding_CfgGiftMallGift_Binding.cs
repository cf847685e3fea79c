/*
 * Sends interpreted calls to the static CfgGiftMallGift methods LoadData(string) and
 * GetGiftInfo(int) to the CLR methods, and exposes the static _tabInfoDic dictionary that maps int
 * ids to GiftInfo. After Register, LoadData receives a string named json, and GetGiftInfo is
 * called with an int named giftID. The field handlers let script code read the shared static
 * dictionary or replace it with another. The two redirections handle their single argument
 * differently: the string's managed slot is freed, while the int is read straight from the slot's
 * Value.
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
using ILRuntime.Runtime;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Fish_Config_Binding_CfgGiftMallGift_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
            MethodBase method;
            FieldInfo field;
            Type[] args;
            Type type = typeof(global::Fish.Config.CfgGiftMallGift);
            // The argument arrays pick the exact overloads, here LoadData(string).
            args = new Type[] { typeof(System.String) };
            method = type.GetMethod("LoadData", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, LoadData_0);
            // Here the argument array picks GetGiftInfo(int).
            args = new Type[] { typeof(System.Int32) };
            method = type.GetMethod("GetGiftInfo", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetGiftInfo_1);

            // Static field, so the handlers below ignore the instance argument `o`.
            field = type.GetField("_tabInfoDic", flag);
            app.RegisterCLRFieldGetter(field, get__tabInfoDic_0);
            app.RegisterCLRFieldSetter(field, set__tabInfoDic_0);
            app.RegisterCLRFieldBinding(field, CopyToStack__tabInfoDic_0, AssignFromStack__tabInfoDic_0);


        }


        /// <summary>
        /// One string argument and a void result: the argument is popped and nothing is pushed.
        /// </summary>
        static StackObject* LoadData_0(ILIntepreter __intp, StackObject* __esp, ILRuntime.Other.UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // `__ret` is one slot below the top, which is where the stack ends once the single
            // argument is removed.
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            System.String json = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            // Releases the string's managed-stack entry before the call, because the slot is
            // dropped afterward.
            __intp.Free(ptr_of_this_method);


            global::Fish.Config.CfgGiftMallGift.LoadData(json);

            // Returning `__esp - 1` with no push makes the net effect of the call a pop of one
            // slot.
            return __ret;
        }

        /// <summary>
        /// The int argument is read in place and its slot is then overwritten by the returned
        /// GiftInfo. For example, a top at slot 8 means giftID is read from slot 7 and the result
        /// is pushed into slot 7.
        /// </summary>
        static StackObject* GetGiftInfo_1(ILIntepreter __intp, StackObject* __esp, ILRuntime.Other.UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // An int argument lives in the slot's Value, so there is no managed object to convert
            // or free.
            System.Int32 giftID = ptr_of_this_method->Value;

            var result_of_this_method = global::Fish.Config.CfgGiftMallGift.GetGiftInfo(giftID);

            // PushObject stores the returned reference, which may be null, in the managed object
            // list and returns the slot after it.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }


        /// <summary>
        /// Returns the one shared static dictionary, so script code sees the same instance as the
        /// CLR side.
        /// </summary>
        static object get__tabInfoDic_0(ref object o)
        {
            return global::Fish.Config.CfgGiftMallGift._tabInfoDic;
        }

        static StackObject* CopyToStack__tabInfoDic_0(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = global::Fish.Config.CfgGiftMallGift._tabInfoDic;
            __ret = ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
            return __ret;
        }

        static void set__tabInfoDic_0(ref object o, object v)
        {
            global::Fish.Config.CfgGiftMallGift._tabInfoDic = (System.Collections.Generic.Dictionary<System.Int32, Fish.Config.CfgGiftMallGift.GiftInfo>)v;
        }

        /// <summary>
        /// Converts the stack value with CheckCLRTypes, casts it to Dictionary&lt;int,
        /// GiftInfo&gt;, and swaps the whole static table for it; the pointer is returned
        /// unchanged.
        /// </summary>
        static StackObject* AssignFromStack__tabInfoDic_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Collections.Generic.Dictionary<System.Int32, Fish.Config.CfgGiftMallGift.GiftInfo> @_tabInfoDic = (System.Collections.Generic.Dictionary<System.Int32, Fish.Config.CfgGiftMallGift.GiftInfo>)typeof(System.Collections.Generic.Dictionary<System.Int32, Fish.Config.CfgGiftMallGift.GiftInfo>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            global::Fish.Config.CfgGiftMallGift._tabInfoDic = _tabInfoDic;
            return ptr_of_this_method;
        }



    }
}
