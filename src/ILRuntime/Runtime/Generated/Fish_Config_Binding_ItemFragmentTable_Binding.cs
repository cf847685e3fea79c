/*
 * Binds the single int field targetItemID of Fish.Config.ItemFragmentTable for ILRuntime. Register
 * finds the field and registers a boxed getter and setter, plus a copy and assign pair that move
 * the value inline as an Integer StackObject.
 */
using System;
using System.Reflection;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using ILRuntime.CLR.Utils;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Fish_Config_Binding_ItemFragmentTable_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public;
            FieldInfo field;
            Type type = typeof(Fish.Config.ItemFragmentTable);

            field = type.GetField("targetItemID", flag);
            app.RegisterCLRFieldGetter(field, get_targetItemID_0);
            app.RegisterCLRFieldSetter(field, set_targetItemID_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_targetItemID_0, AssignFromStack_targetItemID_0);
        }

        static object get_targetItemID_0(ref object o)
        {
            return ((Fish.Config.ItemFragmentTable)o).targetItemID;
        }

        /// <summary>
        /// For a targetItemID of 12, the slot at __ret is marked Integer with Value 12, and __ret +
        /// 1 comes back as the next free slot.
        /// </summary>
        static unsafe StackObject* CopyToStack_targetItemID_0(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.ItemFragmentTable)o).targetItemID;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        /// <summary>
        /// This is an unboxing cast, so v must hold a boxed int or InvalidCastException is thrown.
        /// </summary>
        static void set_targetItemID_0(ref object o, object v)
        {
            ((Fish.Config.ItemFragmentTable)o).targetItemID = (System.Int32)v;
        }

        static unsafe StackObject* AssignFromStack_targetItemID_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Takes the slot's Value without checking its ObjectType; the pointer returned below
            // is the one passed in, not advanced.
            System.Int32 @targetItemID = ptr_of_this_method->Value;

            ((Fish.Config.ItemFragmentTable)o).targetItemID = @targetItemID;
            return ptr_of_this_method;
        }
    }
}
