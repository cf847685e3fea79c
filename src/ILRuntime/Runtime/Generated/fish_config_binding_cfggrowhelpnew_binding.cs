/*
 * Sends interpreted calls on the static members of Fish.Config.CfgGrowHelpNew straight to the CLR
 * type. Five static methods get redirection delegates, and the static _growHelpTables list gets a
 * getter, a setter and a stack binding. Each redirection reads its arguments from the slots just
 * below __esp and frees the string slot. It then calls the real method and writes the result where
 * the first argument was. The three StringTo... methods share one (String, Char) parameter list,
 * so their wrappers handle arguments the same way and differ only in the method they call.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using ILRuntime.CLR.Method;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using ILRuntime.CLR.Utils;
using ILRuntime.Other;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Fish_Config_Binding_CfgGrowHelpNew_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            Type[] args;
            Type type = typeof(Fish.Config.CfgGrowHelpNew);
            MethodBase method;
            FieldInfo field;
        // GetMethod matches exact parameter types, so only a parameterless LoadData is picked up
        // here.
        args = new Type[]{};
            method = type.GetMethod("LoadData", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, LoadData_0);
            args = new Type[]{typeof(System.String)};
            method = type.GetMethod("GetGrowHelpTable", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetGrowHelpTable_1);
            // The same (String, Char) signature is looked up for each of the three list parsers.
            args = new Type[]{typeof(System.String), typeof(System.Char)};
            method = type.GetMethod("StringToStringList", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, StringToStringList_2);
            args = new Type[]{typeof(System.String), typeof(System.Char)};
            method = type.GetMethod("StringToFloatList", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, StringToFloatList_3);
            args = new Type[]{typeof(System.String), typeof(System.Char)};
            method = type.GetMethod("StringToIntList", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, StringToIntList_4);

            // Static is part of flag, which is what lets GetField find this static list.
            field = type.GetField("_growHelpTables", flag);
            app.RegisterCLRFieldGetter(field, get__growHelpTables_0);
            app.RegisterCLRFieldSetter(field, set__growHelpTables_0);
            app.RegisterCLRFieldBinding(field, CopyToStack__growHelpTables_0, AssignFromStack__growHelpTables_0);


        }


        /// <summary>
        /// No arguments and no return value: __ret is __esp minus zero, so the stack is left
        /// exactly as it was on entry.
        /// </summary>
        static StackObject* LoadData_0(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);

            Fish.Config.CfgGrowHelpNew.LoadData();
            return __ret;
        }

        static StackObject* GetGrowHelpTable_1(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // With one argument, __ret is that argument's slot, so the result overwrites it. If
            // the string arrives at esp-1, the table ends up at esp-1 and the returned pointer is
            // esp again.
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            System.String @tableName = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            // The argument slot is freed before the result is pushed into that same position.
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = Fish.Config.CfgGrowHelpNew.GetGrowHelpTable(@tableName);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static StackObject* StringToStringList_2(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // Arguments are pushed in order, so str sits at esp-2 and split at esp-1. The result
            // replaces str, and the call returns esp-1, one slot lower than on entry.
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // The char is carried inline in Value as a number and narrowed back with a cast, so
            // its slot is not freed.
            System.Char @split = (char)ptr_of_this_method->Value;

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            System.String @str = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            // Only the string slot is freed, because it is the one whose value was placed through
            // __mStack.
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = Fish.Config.CfgGrowHelpNew.StringToStringList(@str, @split);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Same argument layout as StringToStringList: split is read from esp-1 and str from esp-2.
        /// </summary>
        static StackObject* StringToFloatList_3(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            System.Char @split = (char)ptr_of_this_method->Value;

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            System.String @str = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = Fish.Config.CfgGrowHelpNew.StringToFloatList(@str, @split);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Same layout again, with the result replacing str at esp-2.
        /// </summary>
        static StackObject* StringToIntList_4(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            System.Char @split = (char)ptr_of_this_method->Value;

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            System.String @str = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = Fish.Config.CfgGrowHelpNew.StringToIntList(@str, @split);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }



        /// <summary>
        /// _growHelpTables is static, so the value returned does not depend on o.
        /// </summary>
        static object get__growHelpTables_0(ref object o)
        {
            return Fish.Config.CfgGrowHelpNew._growHelpTables;
        }

        static StackObject* CopyToStack__growHelpTables_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = Fish.Config.CfgGrowHelpNew._growHelpTables;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set__growHelpTables_0(ref object o, object v)
        {
            // The cast accepts only a List<GrowHelpTable> or null; a list with another element
            // type throws InvalidCastException.
            Fish.Config.CfgGrowHelpNew._growHelpTables = (System.Collections.Generic.List<Fish.Config.CfgGrowHelpNew.GrowHelpTable>)v;
        }

        static StackObject* AssignFromStack__growHelpTables_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Rebuilds the object from the slot via the domain and __mStack and applies
            // CheckCLRTypes for the list type. It then replaces the static list, so every later
            // reader sees the new one.
            var @_growHelpTables = (System.Collections.Generic.List<Fish.Config.CfgGrowHelpNew.GrowHelpTable>)typeof(System.Collections.Generic.List<Fish.Config.CfgGrowHelpNew.GrowHelpTable>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            Fish.Config.CfgGrowHelpNew._growHelpTables = @_growHelpTables;
            return ptr_of_this_method;
        }
    }
}
