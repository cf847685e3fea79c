/*
 * Lets interpreted code call the static LoadData and GetSdsGiftTable(string) methods of
 * Fish.Config.CfgSdsXianDingGift, and read or write its static _sdsGiftTables list. Calls are
 * redirected rather than invoked through reflection. The interpreter runs LoadData_0 or
 * GetSdsGiftTable_1 instead, which take arguments off the evaluation stack, call the real method
 * and push any result. The field accessors work on a static field, so the object o they receive
 * plays no part. Reference values travel through the managed object stack __mStack rather than
 * being stored inline in a slot.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Other;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Fish_Config_Binding_CfgSdsXianDingGift_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;
            MethodBase method;
            FieldInfo field;
            Type[] args;
            Type type = typeof(global::Fish.Config.CfgSdsXianDingGift);
            args = new Type[]{};
            // The empty type array selects the parameterless LoadData, and the string array below
            // selects the one-argument GetSdsGiftTable.
            method = type.GetMethod("LoadData", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, LoadData_0);
            args = new Type[]{typeof(System.String)};
            method = type.GetMethod("GetSdsGiftTable", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetSdsGiftTable_1);

            field = type.GetField("_sdsGiftTables", flag);
            app.RegisterCLRFieldGetter(field, get__sdsGiftTables_0);
            app.RegisterCLRFieldSetter(field, set__sdsGiftTables_0);
            app.RegisterCLRFieldBinding(field, CopyToStack__sdsGiftTables_0, AssignFromStack__sdsGiftTables_0);


        }


        static StackObject* LoadData_0(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // With no arguments the return pointer equals __esp, so returning it leaves the stack
            // depth unchanged.
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);


            global::Fish.Config.CfgSdsXianDingGift.LoadData();
            return __ret;
        }

        static StackObject* GetSdsGiftTable_1(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // The result goes into the slot the single argument occupied. With the argument at
            // __esp - 1, PushObject writes there and returns __esp, so one value is popped, one is
            // pushed, and the depth stays the same.
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
                    // The string is read out of its slot into a local before Free releases the
                    // slot's managed-stack entry, and only then is the real method called.
                    System.String @fullServerName = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
                    __intp.Free(ptr_of_this_method);


            var result_of_this_method = global::Fish.Config.CfgSdsXianDingGift.GetSdsGiftTable(@fullServerName);

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }


        static object get__sdsGiftTables_0(ref object o)
        {
            return global::Fish.Config.CfgSdsXianDingGift._sdsGiftTables;
        }
        /// <summary>
        /// Reads the static list and pushes it as an object reference through PushObject; o is not
        /// consulted.
        /// </summary>
        static StackObject* CopyToStack__sdsGiftTables_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = global::Fish.Config.CfgSdsXianDingGift._sdsGiftTables;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set__sdsGiftTables_0(ref object o, object v)
        {
            global::Fish.Config.CfgSdsXianDingGift._sdsGiftTables = (System.Collections.Generic.List<global::Fish.Config.CfgSdsXianDingGift.SdsXianDingGiftTable>)v;
        }
        /// <summary>
        /// Converts the slot back to an object, checks it against the list type with CheckCLRTypes,
        /// then replaces the static field. The input slot pointer is returned as given.
        /// </summary>
        static StackObject* AssignFromStack__sdsGiftTables_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Collections.Generic.List<global::Fish.Config.CfgSdsXianDingGift.SdsXianDingGiftTable> @_sdsGiftTables = (System.Collections.Generic.List<global::Fish.Config.CfgSdsXianDingGift.SdsXianDingGiftTable>)typeof(System.Collections.Generic.List<global::Fish.Config.CfgSdsXianDingGift.SdsXianDingGiftTable>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            global::Fish.Config.CfgSdsXianDingGift._sdsGiftTables = @_sdsGiftTables;
            return ptr_of_this_method;
        }



    }
}
