/*
 * Lets ILRuntime-interpreted code call the static CfgLongKa members directly instead of going
 * through reflection. Register looks up the parameterless LoadData, GetLongKaTable(int) and the
 * static _longKaTables list, then hands each one to the AppDomain with a native handler. The
 * method handlers read their arguments off the interpreter's StackObject stack, call the real
 * method and write any result back over the argument slots. Each field gets two access paths: a
 * getter/setter pair that moves boxed objects, and a stack binding that copies to or from a stack
 * slot.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using AutoList = ILRuntime.Other.UncheckedList<object>;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Fish_Config_Binding_CfgLongKa_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // Static plus Public and NonPublic finds the static members whatever their access
            // level, and DeclaredOnly limits the search to members declared on CfgLongKa itself;
            // Instance is left out because every target here is static.
            BindingFlags flag = BindingFlags.Public | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            MethodBase method;
            FieldInfo field;
            Type[] args;
            Type type = typeof(Fish.Config.CfgLongKa);
            // The empty type array makes GetMethod pick the overload of LoadData that takes no
            // parameters.
            args = new Type[] { };
            method = type.GetMethod("LoadData", flag, null, args, null);
            // After this registration, an interpreted call to CfgLongKa.LoadData runs LoadData_0
            // instead of being invoked through reflection.
            app.RegisterCLRMethodRedirection(method, LoadData_0);
            args = new Type[] { typeof(System.Int32) };
            method = type.GetMethod("GetLongKaTable", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetLongKaTable_1);

            // The same FieldInfo is registered for both the boxed getter/setter path and the stack
            // copy/assign path, so the interpreter can read or write the list either way.
            field = type.GetField("_longKaTables", flag);
            app.RegisterCLRFieldGetter(field, get__longKaTables_0);
            app.RegisterCLRFieldSetter(field, set__longKaTables_0);
            app.RegisterCLRFieldBinding(field, CopyToStack__longKaTables_0, AssignFromStack__longKaTables_0);


        }


        static StackObject* LoadData_0(ILIntepreter __intp, StackObject* __esp, AutoList __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // With zero arguments and a void return, the return pointer is __esp itself, so
            // returning it leaves the stack height unchanged.
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);
            Fish.Config.CfgLongKa.LoadData();
            return __ret;
        }

        static StackObject* GetLongKaTable_1(ILIntepreter __intp, StackObject* __esp, AutoList __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // The single int argument sits one slot below __esp, and that slot is reused for the
            // result. For example, with the id at slot k and __esp at k+1, the result is pushed at
            // k and k+1 is returned: one value in, one value out.
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // The int is read straight from the slot's Value, with no unboxing.
            System.Int32 @id = ptr_of_this_method->Value;

            var result_of_this_method = Fish.Config.CfgLongKa.GetLongKaTable(@id);

            // PushObject stores the returned table reference through __mStack and advances past
            // the written slot.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }




        /// <summary>
        /// The static field does not depend on the instance, so o is ignored.
        /// </summary>
        static object get__longKaTables_0(ref object o)
        {
            return Fish.Config.CfgLongKa._longKaTables;
        }

        static StackObject* CopyToStack__longKaTables_0(ref object o, ILIntepreter __intp, StackObject* __ret, AutoList __mStack)
        {
            var result_of_this_method = Fish.Config.CfgLongKa._longKaTables;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set__longKaTables_0(ref object o, object v)
        {
            Fish.Config.CfgLongKa._longKaTables = (System.Collections.Generic.List<Fish.Config.CfgLongKa.LongKaTable>)v;
        }

        static StackObject* AssignFromStack__longKaTables_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, AutoList __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // CheckCLRTypes converts the interpreter-side object to the CLR list type before the
            // cast.
            Fish.Config.CfgLongKa._longKaTables = (System.Collections.Generic.List<Fish.Config.CfgLongKa.LongKaTable>)typeof(System.Collections.Generic.List<Fish.Config.CfgLongKa.LongKaTable>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            return ptr_of_this_method;
        }



    }
}
