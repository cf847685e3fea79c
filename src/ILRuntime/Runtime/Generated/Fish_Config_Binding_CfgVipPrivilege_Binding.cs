/*
 * Sends calls from interpreted code to the static methods LoadData and GetTable of
 * Fish.Config.CfgVipPrivilege, and exposes its static _vipLookup dictionary from int keys to Table
 * entries. Register must run on the AppDomain first. After that, the interpreter invokes the
 * redirection routines with its stack pointer, and they call the real methods directly. Because
 * _vipLookup is static, its field handlers ignore their instance argument.
 */
using System.Reflection;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using ILRuntime.CLR.Utils;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Fish_Config_Binding_CfgVipPrivilege_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            FieldInfo field;
            System.Type[] args;
            System.Type type = typeof(global::Fish.Config.CfgVipPrivilege);
            // An empty type array selects the parameterless LoadData overload, since GetMethod
            // matches the parameter types exactly.
            args = new System.Type[]{};
            method = type.GetMethod("LoadData", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, LoadData_0);
            // Selects the GetTable overload that takes a single int.
            args = new System.Type[]{typeof(System.Int32)};
            method = type.GetMethod("GetTable", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetTable_1);

            // The static field gets the same getter, setter and stack-binding registrations as the
            // instance fields of the other bindings.
            field = type.GetField("_vipLookup", flag);
            app.RegisterCLRFieldGetter(field, get__vipLookup_0);
            app.RegisterCLRFieldSetter(field, set__vipLookup_0);
            app.RegisterCLRFieldBinding(field, CopyToStack__vipLookup_0, AssignFromStack__vipLookup_0);
        }

        static StackObject* LoadData_0(ILIntepreter __intp, StackObject* __esp, ILRuntime.Other.UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // LoadData takes no arguments, so Minus by 0 leaves the stack top where it is, and
            // returning it pushes nothing for the void call.
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);

            global::Fish.Config.CfgVipPrivilege.LoadData();

            return __ret;
        }

        static StackObject* GetTable_1(ILIntepreter __intp, StackObject* __esp, ILRuntime.Other.UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // With one argument, __ret points at the argument slot, so the returned Table
            // overwrites the vipLevel slot and the stack height stays the same.
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // The int argument is read straight from the slot's Value field with no object
            // conversion.
            System.Int32 @vipLevel = ptr_of_this_method->Value;

            var result_of_this_method = global::Fish.Config.CfgVipPrivilege.GetTable(@vipLevel);

            // Pushes the Table through the managed object list and returns the slot past it as the
            // new stack top.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }


        /// <summary>
        /// Returns the dictionary reference itself, so callers share the same lookup.
        /// </summary>
        static object get__vipLookup_0(ref object o)
        {
            return global::Fish.Config.CfgVipPrivilege._vipLookup;
        }

        static StackObject* CopyToStack__vipLookup_0(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var result_of_this_method = global::Fish.Config.CfgVipPrivilege._vipLookup;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set__vipLookup_0(ref object o, object v)
        {
            // Throws InvalidCastException unless v is a Dictionary<int, Table> or null.
            global::Fish.Config.CfgVipPrivilege._vipLookup = (System.Collections.Generic.Dictionary<System.Int32, Fish.Config.CfgVipPrivilege.Table>)v;
        }

        static StackObject* AssignFromStack__vipLookup_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Converts the slot value to the dictionary type before replacing the static field;
            // the stack pointer is returned unchanged.
            System.Collections.Generic.Dictionary<System.Int32, Fish.Config.CfgVipPrivilege.Table> @_vipLookup = (System.Collections.Generic.Dictionary<System.Int32, Fish.Config.CfgVipPrivilege.Table>)typeof(System.Collections.Generic.Dictionary<System.Int32, Fish.Config.CfgVipPrivilege.Table>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            global::Fish.Config.CfgVipPrivilege._vipLookup = @_vipLookup;
            return ptr_of_this_method;
        }



    }
}
