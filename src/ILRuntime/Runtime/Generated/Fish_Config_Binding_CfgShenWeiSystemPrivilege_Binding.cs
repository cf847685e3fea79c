/*
 * Redirects interpreted calls to the static LoadData and GetPetPrivilegeListsTable(int) methods of
 * Fish.Config.CfgShenWeiSystemPrivilege. It also binds the static _shenweiSystemPrivilegeDirs
 * dictionary, which maps an int key to a list of PrivilegeInfo. Each redirection works out where
 * its return value lands from its argument count, calls the real static method, and writes any
 * result back onto the interpreter stack. The field accessors ignore o because the field is
 * static.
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
    unsafe class Fish_Config_Binding_CfgShenWeiSystemPrivilege_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;
            MethodBase method;
            FieldInfo field;
            Type[] args;
            Type type = typeof(global::Fish.Config.CfgShenWeiSystemPrivilege);
            args = new Type[]{};
            method = type.GetMethod("LoadData", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, LoadData_0);
            // The int parameter type picks the overload GetPetPrivilegeListsTable(int); a method
            // of that name with other parameters would not match.
            args = new Type[]{typeof(System.Int32)};
            method = type.GetMethod("GetPetPrivilegeListsTable", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetPetPrivilegeListsTable_1);

            field = type.GetField("_shenweiSystemPrivilegeDirs", flag);
            app.RegisterCLRFieldGetter(field, get__shenweiSystemPrivilegeDirs_0);
            app.RegisterCLRFieldSetter(field, set__shenweiSystemPrivilegeDirs_0);
            app.RegisterCLRFieldBinding(field, CopyToStack__shenweiSystemPrivilegeDirs_0, AssignFromStack__shenweiSystemPrivilegeDirs_0);


        }


        static StackObject* LoadData_0(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // No arguments means the return pointer is __esp itself, and returning it unchanged
            // leaves the stack as it was.
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);


            global::Fish.Config.CfgShenWeiSystemPrivilege.LoadData();
            return __ret;
        }

        static StackObject* GetPetPrivilegeListsTable_1(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // The argument slot at __esp - 1 doubles as the return slot. After PushObject writes
            // the result there and returns __esp, the stack depth is the same as before the call.
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // The int is held inline in Value, so unlike the string argument of GetSdsGiftTable_1
            // there is no managed-stack entry to free.
            System.Int32 @shenweiHolderId = ptr_of_this_method->Value;


            var result_of_this_method = global::Fish.Config.CfgShenWeiSystemPrivilege.GetPetPrivilegeListsTable(@shenweiHolderId);

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }


        static object get__shenweiSystemPrivilegeDirs_0(ref object o)
        {
            return global::Fish.Config.CfgShenWeiSystemPrivilege._shenweiSystemPrivilegeDirs;
        }
        static StackObject* CopyToStack__shenweiSystemPrivilegeDirs_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = global::Fish.Config.CfgShenWeiSystemPrivilege._shenweiSystemPrivilegeDirs;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// v is cast to Dictionary&lt;int, List&lt;PrivilegeInfo&gt;&gt;. A null v is stored as is,
        /// and any other type throws InvalidCastException.
        /// </summary>
        static void set__shenweiSystemPrivilegeDirs_0(ref object o, object v)
        {
            global::Fish.Config.CfgShenWeiSystemPrivilege._shenweiSystemPrivilegeDirs = (System.Collections.Generic.Dictionary<System.Int32, System.Collections.Generic.List<global::Fish.Config.CfgShenWeiSystemPrivilege.PrivilegeInfo>>)v;
        }
        /// <summary>
        /// The slot's object is checked against the dictionary type and then replaces the static
        /// field outright.
        /// </summary>
        static StackObject* AssignFromStack__shenweiSystemPrivilegeDirs_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Collections.Generic.Dictionary<System.Int32, System.Collections.Generic.List<global::Fish.Config.CfgShenWeiSystemPrivilege.PrivilegeInfo>> @_shenweiSystemPrivilegeDirs = (System.Collections.Generic.Dictionary<System.Int32, System.Collections.Generic.List<global::Fish.Config.CfgShenWeiSystemPrivilege.PrivilegeInfo>>)typeof(System.Collections.Generic.Dictionary<System.Int32, System.Collections.Generic.List<global::Fish.Config.CfgShenWeiSystemPrivilege.PrivilegeInfo>>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            global::Fish.Config.CfgShenWeiSystemPrivilege._shenweiSystemPrivilegeDirs = @_shenweiSystemPrivilegeDirs;
            return ptr_of_this_method;
        }



    }
}
