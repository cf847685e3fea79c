/*
 * Binds the two public instance fields of Fish.Config.CfgAchievementRewards.RewardsData for
 * interpreted code: the Int64 Total and the Int32 RewardId. Register hooks up a boxed getter and
 * setter for both fields and a stack binding pair for each. RewardId is copied inline through the
 * slot's Value.
 */
using System;
using System.Reflection;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class Fish_Config_Binding_CfgAchievementRewards_Binding_RewardsData_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            Type type = typeof(global::Fish.Config.CfgAchievementRewards.RewardsData);
            FieldInfo field;

            // Public plus DeclaredOnly limits the lookup to fields declared on RewardsData itself.
            field = type.GetField("Total", flag);
            app.RegisterCLRFieldGetter(field, get_Total_0);
            app.RegisterCLRFieldSetter(field, set_Total_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_Total_0, AssignFromStack_Total_0);




            field = type.GetField("RewardId", flag);
            app.RegisterCLRFieldGetter(field, get_RewardId_1);
            app.RegisterCLRFieldSetter(field, set_RewardId_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_RewardId_1, AssignFromStack_RewardId_1);


        }



        static object get_Total_0(ref object o)
        {
            // Returns Total boxed as an Int64.
            return ((global::Fish.Config.CfgAchievementRewards.RewardsData)o).Total;
        }
        /// <summary>
        /// v must be a boxed Int64; a boxed Int32 throws InvalidCastException on unboxing.
        /// </summary>
        static void set_Total_0(ref object o, object v)
        {
            ((global::Fish.Config.CfgAchievementRewards.RewardsData)o).Total = (System.Int64)v;
        }
        static object get_RewardId_1(ref object o)
        {
            return ((global::Fish.Config.CfgAchievementRewards.RewardsData)o).RewardId;
        }
        static StackObject* CopyToStack_RewardId_1(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgAchievementRewards.RewardsData)o).RewardId;
            // An Int32 fits in the slot, so the tag is set to Integer and the value is stored
            // directly. Returning __ret + 1 marks one slot as filled.
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
        /// <summary>
        /// The unboxing cast needs a boxed Int32 exactly.
        /// </summary>
        static void set_RewardId_1(ref object o, object v)
        {
            ((global::Fish.Config.CfgAchievementRewards.RewardsData)o).RewardId = (System.Int32)v;
        }
        static StackObject* AssignFromStack_RewardId_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Value already holds the Int32 in the form CopyToStack writes it; the pointer is
            // returned unchanged, so the stack does not move.
            System.Int32 @RewardId = (Int32)ptr_of_this_method->Value;
            ((global::Fish.Config.CfgAchievementRewards.RewardsData)o).RewardId = RewardId;
            return ptr_of_this_method;
        }



    }
}
