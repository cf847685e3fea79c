/*
 * Routes interpreted script calls on the static config class CfgShenWeiSystemSource straight to
 * its compiled members, so calls do not go through reflection each time. Register must run once
 * against the AppDomain before scripts touch the class. It looks up two static methods and one
 * static field by name and gives the interpreter a delegate for each. The method delegates read
 * their arguments from the interpreter stack, call the real method, and write any result back over
 * the argument slots. The field delegates read and write the shared static list of PetSourceInfo
 * entries.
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
    /// Fish.Config.CfgShenWeiSystemSource Binding
    /// </summary>
    unsafe class Fish_Config_Binding_CfgShenWeiSystemSource_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly limits lookups to members defined on this type itself, so an inherited
            // member with the same name would not match.
            BindingFlags flag = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public;
            MethodBase method;
            FieldInfo field;
            Type[] args;
            Type type = typeof(Fish.Config.CfgShenWeiSystemSource);
            args = new Type[]{};
            // The empty parameter array selects the parameterless overload of LoadData.
            method = type.GetMethod("LoadData", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, LoadData_0);
            args = new Type[]{typeof(System.Int32)};
            // Matching on exactly one Int32 parameter selects that overload and no other.
            method = type.GetMethod("GetShenWeiSystemSourceTable", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetShenWeiSystemSourceTable_1);

            field = type.GetField("_ShenWeiSourceTables", flag);
            app.RegisterCLRFieldGetter(field, get__ShenWeiSourceTables_0);
            app.RegisterCLRFieldSetter(field, set__ShenWeiSourceTables_0);
            app.RegisterCLRFieldBinding(field, CopyToStack__ShenWeiSourceTables_0, AssignFromStack__ShenWeiSourceTables_0);
        }


        static StackObject* LoadData_0(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // With no arguments the return pointer equals the stack top, and returning it
            // unchanged means the void call pushes nothing.
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);


            Fish.Config.CfgShenWeiSystemSource.LoadData();
            return __ret;
        }

        static StackObject* GetShenWeiSystemSourceTable_1(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            // The single argument sits one slot below the top, and that same slot receives the
            // result, so the return value replaces the argument.
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            System.Int32 @sourceType = ptr_of_this_method->Value;


            var result_of_this_method = Fish.Config.CfgShenWeiSystemSource.GetShenWeiSystemSourceTable(@sourceType);

            // PushObject stores the returned reference in the managed object list and returns the
            // next slot as the new top: with the argument at slot k and the top at k+1, the result
            // lands at k and k+1 is returned.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }


        /// <summary>
        /// The object parameter is ignored because the field is static.
        /// </summary>
        static object get__ShenWeiSourceTables_0(ref object o)
        {
            return Fish.Config.CfgShenWeiSystemSource._ShenWeiSourceTables;
        }
        static StackObject* CopyToStack__ShenWeiSourceTables_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = Fish.Config.CfgShenWeiSystemSource._ShenWeiSourceTables;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set__ShenWeiSourceTables_0(ref object o, object v)
        {
            // The value is cast without conversion, so it must already be this list type or null.
            Fish.Config.CfgShenWeiSystemSource._ShenWeiSourceTables = (System.Collections.Generic.List<Fish.Config.CfgShenWeiSystemSource.PetSourceInfo>)v;
        }
        static StackObject* AssignFromStack__ShenWeiSourceTables_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // CheckCLRTypes converts the stack value to its CLR form before the cast. A non-null
            // value of another type throws InvalidCastException.
            Fish.Config.CfgShenWeiSystemSource._ShenWeiSourceTables = (System.Collections.Generic.List<Fish.Config.CfgShenWeiSystemSource.PetSourceInfo>)typeof(System.Collections.Generic.List<Fish.Config.CfgShenWeiSystemSource.PetSourceInfo>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            return ptr_of_this_method;
        }
    }
}
