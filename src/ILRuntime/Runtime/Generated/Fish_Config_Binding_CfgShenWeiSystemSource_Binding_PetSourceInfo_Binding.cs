/*
 * Gives interpreted scripts read and write access to two instance fields of the nested
 * PetSourceInfo type, PetSourceType and PetSourceDescKey, both lists of strings. Register must run
 * once on the AppDomain. For each field it registers two access paths: a getter and setter pair
 * that exchanges boxed objects, and a copy and assign pair that works directly on interpreter
 * stack slots. Every delegate receives the owning instance as the object parameter and casts it to
 * PetSourceInfo before touching the field, so an object of any other type throws
 * InvalidCastException. The two fields use identical code that differs only in the field name and
 * the numeric suffix of the delegate names.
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
    /// Fish.Config.CfgShenWeiSystemSource.PetSourceInfo Binding
    /// </summary>
    unsafe class Fish_Config_Binding_CfgShenWeiSystemSource_Binding_PetSourceInfo_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // Instance is included because both fields belong to each PetSourceInfo object rather
            // than to the type.
            BindingFlags flag = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public;
            Type type = typeof(Fish.Config.CfgShenWeiSystemSource.PetSourceInfo);
            FieldInfo field;
            field = type.GetField("PetSourceType", flag);
            app.RegisterCLRFieldGetter(field, get_PetSourceType_0);
            app.RegisterCLRFieldSetter(field, set_PetSourceType_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_PetSourceType_0, AssignFromStack_PetSourceType_0);
            // The same four registrations are repeated for the second field, with the suffix 1 in
            // place of 0.
            field = type.GetField("PetSourceDescKey", flag);
            app.RegisterCLRFieldGetter(field, get_PetSourceDescKey_1);
            app.RegisterCLRFieldSetter(field, set_PetSourceDescKey_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_PetSourceDescKey_1, AssignFromStack_PetSourceDescKey_1);


        }



        static object get_PetSourceType_0(ref object o)
        {
            // The getter returns the list reference held by the instance, so the caller and the
            // instance share the same list.
            return ((Fish.Config.CfgShenWeiSystemSource.PetSourceInfo)o).PetSourceType;
        }
        static StackObject* CopyToStack_PetSourceType_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgShenWeiSystemSource.PetSourceInfo)o).PetSourceType;
            // The list reference goes into the managed object list, and the returned pointer is
            // the slot after the result.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// The setter casts directly without CheckCLRTypes, so the value must already be a List of
        /// String or null.
        /// </summary>
        static void set_PetSourceType_0(ref object o, object v)
        {
            ((Fish.Config.CfgShenWeiSystemSource.PetSourceInfo)o).PetSourceType = (System.Collections.Generic.List<System.String>)v;
        }
        static StackObject* AssignFromStack_PetSourceType_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The stack value is converted by CheckCLRTypes before the cast, and the converted
            // list then replaces the field on the instance.
            System.Collections.Generic.List<System.String> @PetSourceType = (System.Collections.Generic.List<System.String>)typeof(System.Collections.Generic.List<System.String>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            ((Fish.Config.CfgShenWeiSystemSource.PetSourceInfo)o).PetSourceType = @PetSourceType;
            // Returning the same pointer leaves the stack position as the interpreter handed it
            // over.
            return ptr_of_this_method;
        }

        static object get_PetSourceDescKey_1(ref object o)
        {
            // This getter mirrors the PetSourceType getter and returns the shared list reference.
            return ((Fish.Config.CfgShenWeiSystemSource.PetSourceInfo)o).PetSourceDescKey;
        }
        static StackObject* CopyToStack_PetSourceDescKey_1(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgShenWeiSystemSource.PetSourceInfo)o).PetSourceDescKey;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// This setter has the same direct cast rule as the PetSourceType setter.
        /// </summary>
        static void set_PetSourceDescKey_1(ref object o, object v)
        {
            ((Fish.Config.CfgShenWeiSystemSource.PetSourceInfo)o).PetSourceDescKey = (System.Collections.Generic.List<System.String>)v;
        }
        static StackObject* AssignFromStack_PetSourceDescKey_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Here too the conversion happens before the cast, and the result replaces
            // PetSourceDescKey on the instance.
            System.Collections.Generic.List<System.String> @PetSourceDescKey = (System.Collections.Generic.List<System.String>)typeof(System.Collections.Generic.List<System.String>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            ((Fish.Config.CfgShenWeiSystemSource.PetSourceInfo)o).PetSourceDescKey = @PetSourceDescKey;
            return ptr_of_this_method;
        }

    }
}
