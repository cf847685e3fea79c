/*
 * Exposes the single int field active_value of Fish.Config.DailyQuestReward to the ILRuntime
 * interpreter. It registers boxed get/set delegates and a stack binding that moves the value as a
 * raw integer slot.
 */
using System;
using System.Reflection;
using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using ILRuntime.CLR.Utils;
using ILRuntime.Other;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Fish_Config_Binding_DailyQuestReward_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // Because of DeclaredOnly, active_value must be declared on DailyQuestReward itself,
            // not inherited from a base type.
            BindingFlags flag = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            Type type = typeof(Fish.Config.DailyQuestReward);
            FieldInfo field;
            field = type.GetField("active_value", flag);
            app.RegisterCLRFieldGetter(field, get_active_value_0);
            app.RegisterCLRFieldSetter(field, set_active_value_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_active_value_0, AssignFromStack_active_value_0);


        }



        static object get_active_value_0(ref object o)
        {
            return ((Fish.Config.DailyQuestReward)o).active_value;
        }
        /// <summary>
        /// Writes the int into the slot at __ret, tagged Integer, and returns __ret + 1. For
        /// example, an active_value of 30 leaves (Integer, 30) in that slot.
        /// </summary>
        static StackObject* CopyToStack_active_value_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.DailyQuestReward)o).active_value;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
        /// <summary>
        /// v must be a boxed int; any other boxed numeric type throws InvalidCastException.
        /// </summary>
        static void set_active_value_0(ref object o, object v)
        {
            ((Fish.Config.DailyQuestReward)o).active_value = (System.Int32)v;
        }
        static StackObject* AssignFromStack_active_value_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Reads Value directly without checking the slot's ObjectType, and returns the pointer
            // unchanged.
            System.Int32 @active_value = ptr_of_this_method->Value;
            ((Fish.Config.DailyQuestReward)o).active_value = @active_value;
            return ptr_of_this_method;
        }



    }
}
