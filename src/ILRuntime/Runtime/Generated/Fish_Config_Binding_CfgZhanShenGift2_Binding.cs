/*
 * Binds two static methods and one static list field of CfgZhanShenGift2 into ILRuntime, so
 * interpreted code can call and access them directly. Register must run before scripts use them.
 * It maps LoadData and the one-string GetZhanShenGiftTable overload to redirection stubs, which
 * take arguments off the interpreter stack and write results back. It also attaches getter, setter
 * and stack accessors to _zhanShenGiftTables, and because that field is static, every field
 * accessor ignores the instance argument o.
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
    unsafe class Fish_Config_Binding_CfgZhanShenGift2_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            FieldInfo field;
            Type[] args;
            Type type = typeof(global::Fish.Config.CfgZhanShenGift2);
            args = new Type[]{};
            // Methods are matched by exact parameter list. The empty Type array selects the
            // parameterless LoadData, so an overload that takes arguments would not be bound here.
            method = type.GetMethod("LoadData", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, LoadData_0);
            args = new Type[]{typeof(System.String)};
            method = type.GetMethod("GetZhanShenGiftTable", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetZhanShenGiftTable_1);

            field = type.GetField("_zhanShenGiftTables", flag);
            app.RegisterCLRFieldGetter(field, get__zhanShenGiftTables_0);
            app.RegisterCLRFieldSetter(field, set__zhanShenGiftTables_0);
            app.RegisterCLRFieldBinding(field, CopyToStack__zhanShenGiftTables_0, AssignFromStack__zhanShenGiftTables_0);


        }

        /// <summary>
        /// With no arguments, Minus(__esp, 0) leaves the return position at the current top.
        /// LoadData returns nothing, so that same pointer is returned and the stack depth does not
        /// change.
        /// </summary>
        static StackObject* LoadData_0(ILIntepreter __intp, StackObject* __esp, Other.UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);

            global::Fish.Config.CfgZhanShenGift2.LoadData();
            return __ret;
        }

        static StackObject* GetZhanShenGiftTable_1(ILIntepreter __intp, StackObject* __esp, Other.UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // One argument sits on the stack, so __ret and the argument slot are the same
            // position. For example, with __esp at slot n, the string is read from n-1 and the
            // result is later written to n-1: a net pop of one and push of one.
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);


            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            System.String @name = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            // The argument slot is freed before the call so it can be reused for the result pushed
            // below.
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = global::Fish.Config.CfgZhanShenGift2.GetZhanShenGiftTable(@name);

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }


        /// <summary>
        /// o is not read. The returned list is the shared static instance itself, so changes made
        /// through it are seen by every caller.
        /// </summary>
        static object get__zhanShenGiftTables_0(ref object o)
        {
            return global::Fish.Config.CfgZhanShenGift2._zhanShenGiftTables;
        }

        static StackObject* CopyToStack__zhanShenGiftTables_0(ref object o, ILIntepreter __intp, StackObject* __ret, Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = global::Fish.Config.CfgZhanShenGift2._zhanShenGiftTables;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set__zhanShenGiftTables_0(ref object o, object v)
        {
            // Replaces the whole static list for every user of the class. Null clears it, and a
            // value that is not a List of ZhanShenGiftTable throws InvalidCastException.
            global::Fish.Config.CfgZhanShenGift2._zhanShenGiftTables = (System.Collections.Generic.List<Fish.Config.CfgZhanShenGift2.ZhanShenGiftTable>)v;
        }

        static StackObject* AssignFromStack__zhanShenGiftTables_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Collections.Generic.List<Fish.Config.CfgZhanShenGift2.ZhanShenGiftTable> @_zhanShenGiftTables = (System.Collections.Generic.List<Fish.Config.CfgZhanShenGift2.ZhanShenGiftTable>)typeof(System.Collections.Generic.List<Fish.Config.CfgZhanShenGift2.ZhanShenGiftTable>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            global::Fish.Config.CfgZhanShenGift2._zhanShenGiftTables = @_zhanShenGiftTables;
            // The pointer is returned unchanged, so this method does not release the slot.
            return ptr_of_this_method;
        }

    }
}
