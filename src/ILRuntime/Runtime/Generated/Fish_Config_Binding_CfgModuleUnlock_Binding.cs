/*
 * Lets ILRuntime-interpreted code call the static CfgModuleUnlock members directly instead of
 * going through reflection. Register resolves the parameterless LoadData, GetUnlockInfo(int) and
 * the static _unlockInfoDict dictionary keyed by int, and registers a native handler for each with
 * the AppDomain. The method handlers pop their arguments from the interpreter's StackObject stack,
 * call the real static method and push any result into the argument slot. The dictionary is
 * reachable both through a boxed getter/setter pair and through a pair that copies it to or
 * assigns it from a stack slot.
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
    unsafe class Fish_Config_Binding_CfgModuleUnlock_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // Only static members are targeted, so Instance is absent; NonPublic also lets private
            // static members be found.
            BindingFlags flag = BindingFlags.Public | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            MethodBase method;
            FieldInfo field;
            Type[] args;
            Type type = typeof(Fish.Config.CfgModuleUnlock);
            // The empty type array selects the parameterless LoadData overload.
            args = new Type[] { };
            method = type.GetMethod("LoadData", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, LoadData_0);
            args = new Type[] { typeof(System.Int32) };
            // The int parameter type picks the GetUnlockInfo overload taking a single Int32.
            method = type.GetMethod("GetUnlockInfo", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetUnlockInfo_1);

            // The dictionary field is registered for both the object-based and the stack-based
            // access paths.
            field = type.GetField("_unlockInfoDict", flag);
            app.RegisterCLRFieldGetter(field, get__unlockInfoDict_0);
            app.RegisterCLRFieldSetter(field, set__unlockInfoDict_0);
            app.RegisterCLRFieldBinding(field, CopyToStack__unlockInfoDict_0, AssignFromStack__unlockInfoDict_0);


        }


        static StackObject* LoadData_0(ILIntepreter __intp, StackObject* __esp, AutoList __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // LoadData takes no arguments and returns nothing, so the stack pointer comes back
            // unchanged.
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);
            Fish.Config.CfgModuleUnlock.LoadData();
            return __ret;
        }

        static StackObject* GetUnlockInfo_1(ILIntepreter __intp, StackObject* __esp, AutoList __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // The return slot and the argument slot are the same. The single int argument at __esp
            // minus one is overwritten by the result, so the stack height ends the same as before
            // the call.
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // The int argument is taken directly from the slot's Value field.
            System.Int32 @type = ptr_of_this_method->Value;

            var result_of_this_method = Fish.Config.CfgModuleUnlock.GetUnlockInfo(@type);

            // PushObject stores the returned reference via __mStack and returns the next free
            // slot.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }




        /// <summary>
        /// The field is static, so the instance argument o plays no part.
        /// </summary>
        static object get__unlockInfoDict_0(ref object o)
        {
            return Fish.Config.CfgModuleUnlock._unlockInfoDict;
        }

        static StackObject* CopyToStack__unlockInfoDict_0(ref object o, ILIntepreter __intp, StackObject* __ret, AutoList __mStack)
        {
            var result_of_this_method = Fish.Config.CfgModuleUnlock._unlockInfoDict;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set__unlockInfoDict_0(ref object o, object v)
        {
            // The cast accepts null or this exact dictionary type; any other object throws
            // InvalidCastException.
            Fish.Config.CfgModuleUnlock._unlockInfoDict = (System.Collections.Generic.Dictionary<System.Int32, Fish.Config.CfgModuleUnlock.UnlockInfo>)v;
        }

        static StackObject* AssignFromStack__unlockInfoDict_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, AutoList __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // CheckCLRTypes converts the object read from the stack to the CLR dictionary type
            // before it is cast and stored.
            Fish.Config.CfgModuleUnlock._unlockInfoDict = (System.Collections.Generic.Dictionary<System.Int32, Fish.Config.CfgModuleUnlock.UnlockInfo>)typeof(System.Collections.Generic.Dictionary<System.Int32, Fish.Config.CfgModuleUnlock.UnlockInfo>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            return ptr_of_this_method;
        }



    }
}
