/*
 * Lets ILRuntime-interpreted code call the static method Fish.Config.CfgSmallGameCenter.LoadData
 * and read or write its static field _dataGameCenters through registered delegates. LoadData is
 * redirected to a stub that calls it directly. The field gets the same getter, setter and
 * stack-binding set used for instance fields, except that the object argument is ignored because
 * the field is static.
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
using ILRuntime.Other;


namespace ILRuntime.Runtime.Generated
{
    unsafe class Fish_Config_Binding_CfgSmallGameCenter_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            FieldInfo field;
            Type[] args;
            Type type = typeof(Fish.Config.CfgSmallGameCenter);
            args = new Type[]{};
            // The empty args array selects the parameterless LoadData overload.
            method = type.GetMethod("LoadData", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, LoadData_0);
            field = type.GetField("_dataGameCenters", flag);
            app.RegisterCLRFieldGetter(field, get__dataGameCenters_0);
            app.RegisterCLRFieldSetter(field, set__dataGameCenters_0);
            app.RegisterCLRFieldBinding(field, CopyToStack__dataGameCenters_0, AssignFromStack__dataGameCenters_0);
        }
        /// <summary>
        /// Pops nothing and pushes nothing: LoadData takes no arguments and returns void, so
        /// Minus(__esp, 0) leaves the stack pointer where it was and the same pointer is returned.
        /// </summary>
        static StackObject* LoadData_0(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);
            Fish.Config.CfgSmallGameCenter.LoadData();
            return __ret;
        }
        static object get__dataGameCenters_0(ref object o)
        {
            // Static field, so the o argument is not used; every call reads the one shared list.
            return Fish.Config.CfgSmallGameCenter._dataGameCenters;
        }
        static StackObject* CopyToStack__dataGameCenters_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = Fish.Config.CfgSmallGameCenter._dataGameCenters;
            // The list reference goes onto the interpreter stack through PushObject, which returns
            // the next free slot.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set__dataGameCenters_0(ref object o, object v)
        {
            // Replaces the shared static list for every reader; a null v clears it, and an object
            // of another type throws on the cast.
            Fish.Config.CfgSmallGameCenter._dataGameCenters = (System.Collections.Generic.List<Fish.Config.CfgSmallGameCenter.DataGameCenter>)v;
        }
        static StackObject* AssignFromStack__dataGameCenters_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Resolves the slot to an object through the domain and __mStack, then checks and
            // casts it to List<DataGameCenter> before storing it.
            var @_dataGameCenters = (System.Collections.Generic.List<Fish.Config.CfgSmallGameCenter.DataGameCenter>)typeof(System.Collections.Generic.List<Fish.Config.CfgSmallGameCenter.DataGameCenter>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            Fish.Config.CfgSmallGameCenter._dataGameCenters = @_dataGameCenters;
            return ptr_of_this_method;
        }
    }
}
