/*
 * Exposes the static members of Fish.Config.CfgPersonalInfo to the ILRuntime interpreter:
 * LoadData, the two long-keyed lookups GetDecorationTable and GetDecorationType, and the list
 * _decorationTables. Register resolves each member by reflection on its exact parameter types. It
 * registers a redirection delegate for each method, plus boxed and stack-level accessors for the
 * field. The accessors read and write the static field directly, so every interpreted access
 * shares the one list.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Other;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class Fish_Config_Binding_CfgPersonalInfo_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // Public with DeclaredOnly restricts the lookups to public members declared on
            // CfgPersonalInfo itself.
            BindingFlags flag = System.Reflection.BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            FieldInfo field;
            Type[] args;
            Type type = typeof(global::Fish.Config.CfgPersonalInfo);
            args = new Type[]{};
            method = type.GetMethod("LoadData", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, LoadData_0);
            // Both lookups match only a single Int64 parameter, so an overload taking int would
            // not be picked up.
            args = new Type[]{typeof(System.Int64)};
            method = type.GetMethod("GetDecorationTable", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetDecorationTable_1);
            // The args array is rebuilt for GetDecorationType even though its contents match the
            // previous lookup; each GetMethod gets its own array.
            args = new Type[]{typeof(System.Int64)};
            method = type.GetMethod("GetDecorationType", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetDecorationType_2);

            // The one field receives a getter, a setter and a stack copy/assign pair.
            field = type.GetField("_decorationTables", flag);
            app.RegisterCLRFieldGetter(field, get__decorationTables_0);
            app.RegisterCLRFieldSetter(field, set__decorationTables_0);
            app.RegisterCLRFieldBinding(field, CopyToStack__decorationTables_0, AssignFromStack__decorationTables_0);


        }


        static StackObject* LoadData_0(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // With no arguments the return position stays at the current stack top, and the void
            // call writes nothing there.
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);

            global::Fish.Config.CfgPersonalInfo.LoadData();
            return __ret;
        }

        static object get__decorationTables_0(ref object o)
        {
            // The field is static, so o is ignored.
            return global::Fish.Config.CfgPersonalInfo._decorationTables;
        }
        static StackObject* CopyToStack__decorationTables_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = global::Fish.Config.CfgPersonalInfo._decorationTables;
            // The list is pushed by reference onto the managed object stack.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set__decorationTables_0(ref object o, object v)
        {
            // The cast accepts a List<DecorationTable> or null and throws InvalidCastException for
            // anything else. The field then holds that same list object.
            global::Fish.Config.CfgPersonalInfo._decorationTables = (System.Collections.Generic.List<global::Fish.Config.CfgPersonalInfo.DecorationTable>)v;
        }
        static StackObject* AssignFromStack__decorationTables_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The slot's object goes through ToObject and CheckCLRTypes before the cast. The
            // pointer is returned unchanged because assignment consumes no slot.
            global::Fish.Config.CfgPersonalInfo._decorationTables = (System.Collections.Generic.List<global::Fish.Config.CfgPersonalInfo.DecorationTable>)typeof(System.Collections.Generic.List<global::Fish.Config.CfgPersonalInfo.DecorationTable>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            return ptr_of_this_method;
        }


    }
}
