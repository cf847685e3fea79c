/*
 * Gives interpreted scripts native access to the two int fields of Fish.Config.UserLvel, total_exp
 * and exp. Register looks each field up by name and registers a boxed getter and setter together
 * with a stack copy/assign pair. Because both fields are Int32, the stack pair never touches
 * __mStack: values are tagged Integer and held directly in the slot's Value.
 */
using System;
using System.Reflection;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
namespace ILRuntime.Runtime.Generated
{
    unsafe class Fish_Config_Binding_UserLvel_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly means only fields declared on UserLvel itself can be found by these
            // names.
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            FieldInfo field;
            Type type = typeof(global::Fish.Config.UserLvel);
            field = type.GetField("total_exp", flag);
            app.RegisterCLRFieldGetter(field, get_total_exp_0);
            app.RegisterCLRFieldSetter(field, set_total_exp_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_total_exp_0, AssignFromStack_total_exp_0);
            field = type.GetField("exp", flag);
            app.RegisterCLRFieldGetter(field, get_exp_1);
            app.RegisterCLRFieldSetter(field, set_exp_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_exp_1, AssignFromStack_exp_1);
        }


        static object get_total_exp_0(ref object o)
        {
            return ((global::Fish.Config.UserLvel)o).total_exp;
        }
        /// <summary>
        /// Writes the int inline: total_exp 250 becomes the slot {Integer, 250}, and __ret + 1 is
        /// returned as the next free slot.
        /// </summary>
        static StackObject* CopyToStack_total_exp_0(ref object o, ILIntepreter __intp, StackObject* __ret, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.UserLvel)o).total_exp;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
        /// <summary>
        /// Unboxing needs an exact boxed Int32; a boxed long throws InvalidCastException.
        /// </summary>
        static void set_total_exp_0(ref object o, object v)
        {
            ((global::Fish.Config.UserLvel)o).total_exp = (System.Int32)v;
        }
        /// <summary>
        /// Reads Value straight from the slot with no type check and leaves the pointer where it
        /// was for the caller to pop.
        /// </summary>
        static StackObject* AssignFromStack_total_exp_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var @total_exp = ptr_of_this_method->Value;
            ((global::Fish.Config.UserLvel)o).total_exp = @total_exp;
            return ptr_of_this_method;
        }


        /// <summary>
        /// exp uses the same inline int handling as total_exp.
        /// </summary>
        static object get_exp_1(ref object o)
        {
            return ((global::Fish.Config.UserLvel)o).exp;
        }
        static StackObject* CopyToStack_exp_1(ref object o, ILIntepreter __intp, StackObject* __ret, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.UserLvel)o).exp;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
        static void set_exp_1(ref object o, object v)
        {
            ((global::Fish.Config.UserLvel)o).exp = (System.Int32)v;
        }
        static StackObject* AssignFromStack_exp_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var @exp = ptr_of_this_method->Value;
            ((global::Fish.Config.UserLvel)o).exp = @exp;
            return ptr_of_this_method;
        }



    }
}
