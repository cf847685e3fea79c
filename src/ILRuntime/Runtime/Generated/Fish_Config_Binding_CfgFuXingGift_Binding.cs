/*
 * Redirects interpreted calls to CfgFuXingGift's static LoadData and GetFuXingGiftTable(string),
 * and binds its static _fuXingGiftTables list. Each redirection takes its argument from the slot
 * below __esp, calls the real method, and pushes the result into that same slot. Unlike an int
 * argument, the string argument lives in the managed object stack, so its slot is freed before the
 * result is pushed.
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
    unsafe class Fish_Config_Binding_CfgFuXingGift_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            FieldInfo field;
            Type[] args;
            Type type = typeof(Fish.Config.CfgFuXingGift);
            args = new Type[]{};
            method = type.GetMethod("LoadData", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, LoadData_0);
            // The lookup requires exactly one string parameter. An overload keyed by another type
            // would not match.
            args = new Type[]{typeof(System.String)};
            method = type.GetMethod("GetFuXingGiftTable", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetFuXingGiftTable_1);
            field = type.GetField("_fuXingGiftTables", flag);
            app.RegisterCLRFieldGetter(field, get__fuXingGiftTables_0);
            app.RegisterCLRFieldSetter(field, set__fuXingGiftTables_0);
            app.RegisterCLRFieldBinding(field, CopyToStack__fuXingGiftTables_0, AssignFromStack__fuXingGiftTables_0);


        }

        /// <summary>
        /// There are no arguments, so __ret equals __esp. Returning it unchanged pushes nothing for
        /// this void call.
        /// </summary>
        static StackObject* LoadData_0(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);

            Fish.Config.CfgFuXingGift.LoadData();
            return __ret;
        }

        /// <summary>
        /// The string argument is one slot below __esp, and the result reuses that slot.
        /// </summary>
        static StackObject* GetFuXingGiftTable_1(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // The string is fetched from __mStack and checked against System.String before the
            // cast. A null argument stays null.
            System.String @id = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            // Frees the argument slot after the string has been copied into a local. This clears
            // its managed reference before PushObject writes the result into the same position.
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = Fish.Config.CfgFuXingGift.GetFuXingGiftTable(@id);

            // Pushes the returned FuXingGiftTable, or null if none is returned, and returns the
            // slot after it.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }


        /// <summary>
        /// o is ignored because _fuXingGiftTables is a static field.
        /// </summary>
        static object get__fuXingGiftTables_0(ref object o)
        {
            return Fish.Config.CfgFuXingGift._fuXingGiftTables;
        }
        static StackObject* CopyToStack__fuXingGiftTables_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = Fish.Config.CfgFuXingGift._fuXingGiftTables;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set__fuXingGiftTables_0(ref object o, object v)
        {
            // v must be a List<FuXingGiftTable> or null. Any other type throws
            // InvalidCastException.
            Fish.Config.CfgFuXingGift._fuXingGiftTables = (System.Collections.Generic.List<Fish.Config.CfgFuXingGift.FuXingGiftTable>)v;
        }
        static StackObject* AssignFromStack__fuXingGiftTables_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The object in the slot is adapted by CheckCLRTypes and then cast. The list reference
            // is stored without copying, so later changes to the list affect the static field.
            var @_fuXingGiftTables = (System.Collections.Generic.List<Fish.Config.CfgFuXingGift.FuXingGiftTable>)typeof(System.Collections.Generic.List<Fish.Config.CfgFuXingGift.FuXingGiftTable>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            Fish.Config.CfgFuXingGift._fuXingGiftTables = @_fuXingGiftTables;
            return ptr_of_this_method;
        }


    }
}
