/*
 * Routes interpreted calls on the static members of Fish.Config.CfgWingAddition straight to the
 * CLR instead of through reflection. Register looks up LoadData, GetTable(int) and the _wingLookup
 * field, and gives the AppDomain one handler for each. Each handler reads its arguments from the
 * interpreter stack, calls the real member and writes any result back into a stack slot.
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
    unsafe class Fish_Config_Binding_CfgWingAddition_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly limits every lookup to members declared on CfgWingAddition itself. A
            // name or signature that does not match makes GetMethod or GetField return null.
            BindingFlags flag = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.DeclaredOnly;
            MethodBase method;
            FieldInfo field;
            Type[] args;
            Type type = typeof(Fish.Config.CfgWingAddition);
            // An empty argument array selects only the parameterless LoadData overload.
            args = new Type[]{};
            method = type.GetMethod("LoadData", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, LoadData_0);

            // The exact Int32 parameter list picks GetTable(int), so an overload taking another id
            // type would not match.
            args = new Type[]{typeof(System.Int32)};
            method = type.GetMethod("GetTable", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetTable_1);

            field = type.GetField("_wingLookup", flag);
            app.RegisterCLRFieldGetter(field, get__wingLookup_0);
            app.RegisterCLRFieldSetter(field, set__wingLookup_0);
            app.RegisterCLRFieldBinding(field, CopyToStack__wingLookup_0, AssignFromStack__wingLookup_0);


        }


        static StackObject* LoadData_0(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // With no arguments, the return slot is the current stack top. LoadData returns void,
            // so returning that slot unchanged leaves the stack height as it was.
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);


            Fish.Config.CfgWingAddition.LoadData();

            return __ret;
        }

        static StackObject* GetTable_1(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // The single int argument sits one slot below __esp. That same slot receives the
            // result, so one value consumed and one produced keeps the stack balanced.
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // Int32 is held inline in the slot's Value field, so no __mStack lookup is needed.
            System.Int32 @id = ptr_of_this_method->Value;
            var result_of_this_method = Fish.Config.CfgWingAddition.GetTable(@id);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }


        static object get__wingLookup_0(ref object o)
        {
            return Fish.Config.CfgWingAddition._wingLookup;
        }

        static StackObject* CopyToStack__wingLookup_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = Fish.Config.CfgWingAddition._wingLookup;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set__wingLookup_0(ref object o, object v)
        {
            // This is a plain cast, so v must already be a Dictionary<int, Table> or null.
            // Anything else throws InvalidCastException.
            Fish.Config.CfgWingAddition._wingLookup = (System.Collections.Generic.Dictionary<System.Int32, Fish.Config.CfgWingAddition.Table>)v;
        }
        static StackObject* AssignFromStack__wingLookup_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // ToObject resolves the slot to an object, and CheckCLRTypes converts it to the CLR
            // dictionary type before the cast. The pointer is returned as received.
            Fish.Config.CfgWingAddition._wingLookup = (System.Collections.Generic.Dictionary<System.Int32, Fish.Config.CfgWingAddition.Table>)typeof(System.Collections.Generic.Dictionary<System.Int32, Fish.Config.CfgWingAddition.Table>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            return ptr_of_this_method;
        }



    }
}
