/*
 * Exposes the static side of Fish.Config.CfgPersonalInfoPath to the ILRuntime interpreter.
 * Register looks up two public static methods and one static field by reflection. It gives the app
 * domain a redirection delegate for each method and a set of accessors for the field, so
 * interpreted calls and field accesses land on the delegates in this class. The field accessors
 * come in two forms: boxed get/set delegates that pass object values, and copy/assign delegates
 * that work directly on interpreter stack slots.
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
    unsafe partial class Fish_Config_Binding_CfgPersonalInfoPath_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // Public plus DeclaredOnly limits every lookup below to public members declared on
            // CfgPersonalInfoPath itself, so inherited or non-public members are not matched by
            // these GetMethod and GetField calls.
            BindingFlags flag = System.Reflection.BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            FieldInfo field;
            Type[] args;
            Type type = typeof(global::Fish.Config.CfgPersonalInfoPath);
            args = new Type[]{};
            // The empty args array selects the parameterless LoadData. The method and args locals
            // are reused, so each lookup is registered before the next one overwrites them.
            method = type.GetMethod("LoadData", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, LoadData_0);
            // GetDecorationPathTable is matched only with a single Int64 parameter, so an overload
            // taking int would not be selected here.
            args = new Type[]{typeof(System.Int64)};
            method = type.GetMethod("GetDecorationPathTable", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetDecorationPathTable_1);

            // The one FieldInfo gets all four accessors: a boxed getter, a boxed setter and a
            // stack copy/assign pair.
            field = type.GetField("_decorationPathDic", flag);
            app.RegisterCLRFieldGetter(field, get__decorationPathDic_0);
            app.RegisterCLRFieldSetter(field, set__decorationPathDic_0);
            app.RegisterCLRFieldBinding(field, CopyToStack__decorationPathDic_0, AssignFromStack__decorationPathDic_0);


        }


        static StackObject* LoadData_0(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // LoadData takes no arguments, so subtracting 0 leaves the return position at the
            // current stack top. Nothing is written there because the call returns void.
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);

            global::Fish.Config.CfgPersonalInfoPath.LoadData();
            return __ret;
        }

        static object get__decorationPathDic_0(ref object o)
        {
            // The field is static, so the instance reference o is never read.
            return global::Fish.Config.CfgPersonalInfoPath._decorationPathDic;
        }
        static StackObject* CopyToStack__decorationPathDic_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = global::Fish.Config.CfgPersonalInfoPath._decorationPathDic;
            // The dictionary travels by reference on the managed object stack through PushObject
            // rather than inline in the slot.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set__decorationPathDic_0(ref object o, object v)
        {
            // The cast succeeds for a Dictionary<long, DecorationPathTable> or for null, and
            // throws InvalidCastException for any other object.
            global::Fish.Config.CfgPersonalInfoPath._decorationPathDic = (System.Collections.Generic.Dictionary<System.Int64, global::Fish.Config.CfgPersonalInfoPath.DecorationPathTable>)v;
        }
        static StackObject* AssignFromStack__decorationPathDic_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The slot is turned into an object by ToObject and passed through CheckCLRTypes
            // before the cast. Assigning takes no extra slot, so the pointer comes back unchanged.
            global::Fish.Config.CfgPersonalInfoPath._decorationPathDic = (System.Collections.Generic.Dictionary<System.Int64, global::Fish.Config.CfgPersonalInfoPath.DecorationPathTable>)typeof(System.Collections.Generic.Dictionary<System.Int64, global::Fish.Config.CfgPersonalInfoPath.DecorationPathTable>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            return ptr_of_this_method;
        }


    }
}
