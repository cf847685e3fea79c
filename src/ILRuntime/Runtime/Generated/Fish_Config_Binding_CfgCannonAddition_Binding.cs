/*
 * Redirects the static methods LoadData and GetTable of Fish.Config.CfgCannonAddition and binds
 * its static _cannonLookup dictionary, so interpreted code can call and access them directly.
 * Register finds each method by name and exact parameter types; each handler reads its arguments
 * from the interpreter stack, calls the real method and writes any result back where the arguments
 * were.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using static Fish.Config.CfgCannonAddition;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Fish_Config_Binding_CfgCannonAddition_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            Type classType = typeof(global::Fish.Config.CfgCannonAddition);
            System.Reflection.FieldInfo field;
            Type[] args;

            // An empty type array selects only the parameterless LoadData overload.
            args = new Type[] { };
            ///LoadData()
            app.RegisterCLRMethodRedirection(classType.GetMethod("LoadData", flag, null, args, null), LoadData_0);
            // Exactly one int parameter selects GetTable(int); an overload taking another
            // parameter type is not matched.
            args = new Type[] { typeof(int) };
            /// GetTable(int _id)
            app.RegisterCLRMethodRedirection(classType.GetMethod("GetTable", flag, null, args, null), GetTable_1);

            // _cannonLookup is static, so its accessors below ignore the o argument.
            field = classType.GetField("_cannonLookup", flag);
            app.RegisterCLRFieldGetter(field, get__cannonLookup_0);
            app.RegisterCLRFieldSetter(field, set__cannonLookup_0);
            app.RegisterCLRFieldBinding(field, CopyToStack__cannonLookup_0, AssignFromStack__cannonLookup_0);
        }


        static unsafe StackObject* LoadData_0(ILIntepreter __intp, StackObject* __esp, ILRuntime.Other.UncheckedList<object> __mStack, ILRuntime.CLR.Method.CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;

            // With no arguments the return position is the current stack top itself, and since
            // LoadData returns nothing, nothing is pushed.
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);
            Fish.Config.CfgCannonAddition.LoadData();
            return __ret;
        }

        static unsafe StackObject* GetTable_1(ILIntepreter __intp, StackObject* __esp, ILRuntime.Other.UncheckedList<object> __mStack, ILRuntime.CLR.Method.CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;

            StackObject* ptr_of_this_method;
            // One argument sits just below esp, so the result slot is esp - 1 and the returned
            // table overwrites the int argument; for GetTable(3), 3 is read from esp - 1 and the
            // table then takes that slot.
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // The int is held directly in the slot's Value field, so no lookup through __mStack is
            // needed.
            System.Int32 _var_1 = ptr_of_this_method->Value;

            var result_of_this_method = Fish.Config.CfgCannonAddition.GetTable(_var_1);

            // The table goes into __mStack as a reference, and the pointer just past it is
            // returned as the new stack position.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static object get__cannonLookup_0(ref object o)
        {
            return global::Fish.Config.CfgCannonAddition._cannonLookup;
        }
        static StackObject* CopyToStack__cannonLookup_0(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = global::Fish.Config.CfgCannonAddition._cannonLookup;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set__cannonLookup_0(ref object o, object v)
        {
            // Replaces the whole lookup dictionary: a null v sets it to null, and a value of any
            // other type throws InvalidCastException.
            global::Fish.Config.CfgCannonAddition._cannonLookup = (System.Collections.Generic.Dictionary<System.Int32, Fish.Config.CfgCannonAddition.Table>)v;
        }
        static StackObject* AssignFromStack__cannonLookup_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The slot value is converted with CheckCLRTypes to the exact dictionary type before
            // it replaces the static field; the returned pointer is unchanged.
            System.Collections.Generic.Dictionary<System.Int32, Fish.Config.CfgCannonAddition.Table> @_cannonLookup = (System.Collections.Generic.Dictionary<System.Int32, Fish.Config.CfgCannonAddition.Table>)typeof(System.Collections.Generic.Dictionary<System.Int32, Fish.Config.CfgCannonAddition.Table>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            global::Fish.Config.CfgCannonAddition._cannonLookup = @_cannonLookup;
            return ptr_of_this_method;
        }
    }
}
