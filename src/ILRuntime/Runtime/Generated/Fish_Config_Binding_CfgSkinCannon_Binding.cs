/*
 * Binds the static config class CfgSkinCannon so interpreted scripts call its compiled members
 * directly. Register looks up three static methods: a parameterless LoadData and two lookups that
 * each take an Int32 id. It registers a stack-level delegate for each method, then registers
 * getter, setter and stack delegates for the static _tables list of Table rows. Each method
 * delegate reads its arguments from the interpreter stack, calls the real method, and writes the
 * result into the slot the first argument occupied. Find returns a bool, which the interpreter
 * stack stores as an integer, while GetTable returns an object reference.
 */
namespace ILRuntime.Runtime.Generated
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using ILRuntime;
    using ILRuntime.Other;
    using ILRuntime.CLR.Utils;
    using ILRuntime.Runtime.Enviorment;
    using ILRuntime.Runtime.Intepreter;
    using ILRuntime.Runtime.Stack;
    using ILRuntime.CLR.TypeSystem;
    using ILRuntime.CLR.Method;

    /// <summary>
    /// Fish.Config.CfgSkinCannon Binding
    /// </summary>
    unsafe class Fish_Config_Binding_CfgSkinCannon_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly means only members declared on CfgSkinCannon itself are matched.
            BindingFlags flag = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public;
            MethodBase method;
            FieldInfo field;
            Type[] args;
            Type type = typeof(Fish.Config.CfgSkinCannon);
            args = new Type[]{};
            method = type.GetMethod("LoadData", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, LoadData_0);
            args = new Type[]{typeof(System.Int32)};
            method = type.GetMethod("GetTable", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetTable_1);
            // GetTable and Find have the same signature, so only the name tells the two lookups
            // apart.
            args = new Type[]{typeof(System.Int32)};
            method = type.GetMethod("Find", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Find_2);

            field = type.GetField("_tables", flag);
            app.RegisterCLRFieldGetter(field, get__tables_0);
            app.RegisterCLRFieldSetter(field, set__tables_0);
            app.RegisterCLRFieldBinding(field, CopyToStack__tables_0, AssignFromStack__tables_0);
        }


        static StackObject* LoadData_0(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Without arguments the return pointer is the current top, and returning it unchanged
            // pushes nothing for this void call.
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);


            Fish.Config.CfgSkinCannon.LoadData();
            return __ret;
        }

        static StackObject* GetTable_1(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // The id is read as the raw integer value of the slot just below the top, and that
            // slot later receives the result.
            System.Int32 @id = ptr_of_this_method->Value;


            var result_of_this_method = Fish.Config.CfgSkinCannon.GetTable(@id);

            // The returned reference is stored in the managed object list, and the pointer after
            // the result slot becomes the new top.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static StackObject* Find_2(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // Find reads its id the same way as GetTable, from the single argument slot below the
            // top.
            System.Int32 @id = ptr_of_this_method->Value;


            var result_of_this_method = Fish.Config.CfgSkinCannon.Find(@id);

            // A bool needs no entry in the managed object list: the slot is marked Integer and
            // holds 1 for true or 0 for false, and __ret + 1 is returned as the new top.
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method ? 1 : 0;
            return __ret + 1;
        }


        /// <summary>
        /// The object parameter is unused because _tables is static.
        /// </summary>
        static object get__tables_0(ref object o)
        {
            return Fish.Config.CfgSkinCannon._tables;
        }
        static StackObject* CopyToStack__tables_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = Fish.Config.CfgSkinCannon._tables;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set__tables_0(ref object o, object v)
        {
            // The setter casts without conversion, so the value must already be a List of Table or
            // null.
            Fish.Config.CfgSkinCannon._tables = (System.Collections.Generic.List<Fish.Config.CfgSkinCannon.Table>)v;
        }
        static StackObject* AssignFromStack__tables_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The value is converted by CheckCLRTypes before the cast, and the converted list
            // replaces the static field shared by every caller.
            Fish.Config.CfgSkinCannon._tables = (System.Collections.Generic.List<Fish.Config.CfgSkinCannon.Table>)typeof(System.Collections.Generic.List<Fish.Config.CfgSkinCannon.Table>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            // The pointer is returned unchanged, so the interpreter's stack position stays the
            // same.
            return ptr_of_this_method;
        }
    }
}
