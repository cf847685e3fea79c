/*
 * Lets interpreted code call static methods and use fields of the Fish.Config personal method and
 * title configuration types through direct CLR delegates. Each Register looks up a MethodBase or
 * FieldInfo by name and parameter types, then registers it with the AppDomain: a method
 * redirection, an object-based getter and setter, and a stack-level copy/assign pair. Method
 * redirections read their arguments from the interpreter stack below __esp, call the real method
 * and push any result at __ret. Static-field handlers ignore the o argument, while the
 * DecMethodTable handlers cast o to the instance they act on.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using AppDomain = ILRuntime.Runtime.Enviorment.AppDomain;
using AutoList = ILRuntime.Other.UncheckedList<object>;

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class Fish_Config_Binding_CfgPersonalMethod_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // Only static members match these flags, and an explicit empty args array makes
            // GetMethod pick the parameterless overload.
            BindingFlags flag = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static;
            MethodBase method;
            FieldInfo field;
            Type[] args;
            Type type = typeof(global::Fish.Config.CfgPersonalMethod);
            args = new Type[]{};
            // GetMethod returns null if no method matches, and that null is passed on to the
            // registration as is.
            method = type.GetMethod("LoadData", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, LoadData_0);

            args = new Type[]{typeof(System.Int64)};
            method = type.GetMethod("GetDecMethodTable", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetDecMethodTable_1);


            field = type.GetField("_decorationPathDic", flag);

            app.RegisterCLRFieldGetter(field, get__decorationPathDic_0);

            app.RegisterCLRFieldSetter(field, set__decorationPathDic_0);

            // The field binding lets the interpreter move the value between this field and its
            // evaluation stack, alongside the object-based getter and setter registered above.
            app.RegisterCLRFieldBinding(field, CopyToStack__decorationPathDic_0, AssignFromStack__decorationPathDic_0);
        }

        static StackObject* LoadData_0(ILIntepreter __intp, StackObject* __esp, AutoList __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain __domain = __intp.AppDomain;
            // There are no arguments, so the return slot is __esp itself; LoadData returns void,
            // so nothing is pushed and that slot is returned as the stack top.
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);


            global::Fish.Config.CfgPersonalMethod.LoadData();

            return __ret;
        }
        /// <summary>
        /// o is unused because the field is static.
        /// </summary>
        static object get__decorationPathDic_0(ref object o)
        {
            return global::Fish.Config.CfgPersonalMethod._decorationPathDic;
        }

        static StackObject* CopyToStack__decorationPathDic_0(ref object o, ILIntepreter __intp, StackObject* __ret, AutoList __mStack)
        {
             var result_of_this_method = global::Fish.Config.CfgPersonalMethod._decorationPathDic;
             // PushObject writes the dictionary into the slot at __ret and returns the stack top
             // after it.
             return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set__decorationPathDic_0(ref object o, object v)
        {
            // A direct cast, so a value of any other type throws InvalidCastException.
            global::Fish.Config.CfgPersonalMethod._decorationPathDic = (System.Collections.Generic.Dictionary<System.Int64, global::Fish.Config.CfgPersonalMethod.DecMethodTable>)v;
        }

        static StackObject* AssignFromStack__decorationPathDic_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, AutoList __mStack)
        {
            AppDomain __domain = __intp.AppDomain;
            // CheckCLRTypes adjusts the object read from the stack to the requested CLR type
            // before the cast; the returned pointer is ptr_of_this_method unchanged.
            global::Fish.Config.CfgPersonalMethod._decorationPathDic = (System.Collections.Generic.Dictionary<System.Int64, global::Fish.Config.CfgPersonalMethod.DecMethodTable>)typeof(System.Collections.Generic.Dictionary<System.Int64, global::Fish.Config.CfgPersonalMethod.DecMethodTable>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            return ptr_of_this_method;
        }
    }


    unsafe class Fish_Config_Binding_CfgPersonalMethod_Binding_DecMethodTable_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // Instance is added because MethodDesc is an instance field of DecMethodTable.
            BindingFlags flag = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
            FieldInfo field;
            field = typeof(global::Fish.Config.CfgPersonalMethod.DecMethodTable).GetField("MethodDesc", flag);

            app.RegisterCLRFieldGetter(field, get_MethodDesc_0);

            app.RegisterCLRFieldSetter(field, set_MethodDesc_0);

            app.RegisterCLRFieldBinding(field, CopyToStack_MethodDesc_0, AssignFromStack_MethodDesc_0);
        }

        static object get_MethodDesc_0(ref object o)
        {
            // o is the DecMethodTable being read, and a null o throws here.
            return ((global::Fish.Config.CfgPersonalMethod.DecMethodTable)o).MethodDesc;
        }

        static StackObject* CopyToStack_MethodDesc_0(ref object o, ILIntepreter __intp, StackObject* __ret, AutoList __mStack)
        {
             var result_of_this_method = ((global::Fish.Config.CfgPersonalMethod.DecMethodTable)o).MethodDesc;
             return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_MethodDesc_0(ref object o, object v)
        {
            ((global::Fish.Config.CfgPersonalMethod.DecMethodTable)o).MethodDesc = (System.String)v;
        }

        static StackObject* AssignFromStack_MethodDesc_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, AutoList __mStack)
        {
            AppDomain __domain = __intp.AppDomain;
            // The string is read from the stack slot and converted the same way as the dictionary
            // assignment above, then stored on the instance o.
            var result_of_this_method = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
                        ((global::Fish.Config.CfgPersonalMethod.DecMethodTable)o).MethodDesc = result_of_this_method;
        // The stack pointer is handed back without moving it.
        return ptr_of_this_method;
        }
    }


    unsafe class Fish_Config_Binding_CfgPersonalTitle_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static;
            MethodBase method;
            FieldInfo field;
            Type[] args;
            Type type = typeof(global::Fish.Config.CfgPersonalTitle);
            args = new Type[]{};
            method = type.GetMethod("LoadData", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, LoadData_0);

            // Selects the GetTable overload that takes a single Int32.
            args = new Type[]{typeof(System.Int32)};
            method = type.GetMethod("GetTable", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetTable_1);


            field = type.GetField("_titleTables", flag);

            app.RegisterCLRFieldGetter(field, get__titleTables_0);

            app.RegisterCLRFieldSetter(field, set__titleTables_0);

            app.RegisterCLRFieldBinding(field, CopyToStack__titleTables_0, AssignFromStack__titleTables_0);
        }

        static StackObject* LoadData_0(ILIntepreter __intp, StackObject* __esp, AutoList __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain __domain = __intp.AppDomain;
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);


            global::Fish.Config.CfgPersonalTitle.LoadData();

            return __ret;
        }

        static StackObject* GetTable_1(ILIntepreter __intp, StackObject* __esp, AutoList __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // With one argument, __ret is __esp minus one, so the result overwrites the argument's
            // slot. For example, if id sits just below __esp, the table returned by GetTable is
            // pushed into that same slot.
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // The Int32 argument is read straight from the Value field of its stack object.
            System.Int32 @id = ptr_of_this_method->Value;


            var result_of_this_method = global::Fish.Config.CfgPersonalTitle.GetTable(@id);

            // Whatever GetTable returns, including null, is pushed as an object at __ret.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static object get__titleTables_0(ref object o)
        {
            return global::Fish.Config.CfgPersonalTitle._titleTables;
        }

        static StackObject* CopyToStack__titleTables_0(ref object o, ILIntepreter __intp, StackObject* __ret, AutoList __mStack)
        {
             var result_of_this_method = global::Fish.Config.CfgPersonalTitle._titleTables;
             return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set__titleTables_0(ref object o, object v)
        {
            // A direct cast; any value that is not a List of Table throws InvalidCastException.
            global::Fish.Config.CfgPersonalTitle._titleTables = (System.Collections.Generic.List<global::Fish.Config.CfgPersonalTitle.Table>)v;
        }

        static StackObject* AssignFromStack__titleTables_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, AutoList __mStack)
        {
            AppDomain __domain = __intp.AppDomain;
            // The list is converted through CheckCLRTypes as for the dictionary above, and the
            // stack pointer is returned unmoved.
            global::Fish.Config.CfgPersonalTitle._titleTables = (System.Collections.Generic.List<global::Fish.Config.CfgPersonalTitle.Table>)typeof(System.Collections.Generic.List<global::Fish.Config.CfgPersonalTitle.Table>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            return ptr_of_this_method;
        }
    }
}
