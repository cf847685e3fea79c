/*
 * Binds the four public instance fields of Fish.Config.CfgAchievementStageReward.StageData for
 * interpreted code. GroupID and ItemId are Int32, and Total and Count are Int64. Register installs
 * a boxed getter and setter for every field and a stack binding pair for each, so the interpreter
 * can use either path. The Int32 handlers keep the value inline in a StackObject slot rather than
 * in __mStack. The Int64 setters depend on v being a boxed long.
 */
using System;
using System.Reflection;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class Fish_Config_Binding_CfgAchievementStageReward_Binding_StageData_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // Public plus DeclaredOnly limits the lookup to fields declared on StageData itself.
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            Type type = typeof(global::Fish.Config.CfgAchievementStageReward.StageData);
            FieldInfo field;

            // The numeric suffix, 0 to 3, ties each field to its own handlers; a name that
            // GetField cannot find yields a null field here.
            field = type.GetField("GroupID", flag);
            app.RegisterCLRFieldGetter(field, get_GroupID_0);
            app.RegisterCLRFieldSetter(field, set_GroupID_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_GroupID_0, AssignFromStack_GroupID_0);

            field = type.GetField("Total", flag);
            app.RegisterCLRFieldGetter(field, get_Total_1);
            app.RegisterCLRFieldSetter(field, set_Total_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_Total_1, AssignFromStack_Total_1);

            field = type.GetField("ItemId", flag);
            app.RegisterCLRFieldGetter(field, get_ItemId_2);
            app.RegisterCLRFieldSetter(field, set_ItemId_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_ItemId_2, AssignFromStack_ItemId_2);

            field = type.GetField("Count", flag);
            app.RegisterCLRFieldGetter(field, get_Count_3);
            app.RegisterCLRFieldSetter(field, set_Count_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_Count_3, AssignFromStack_Count_3);


        }



        static object get_GroupID_0(ref object o)
        {
            return ((global::Fish.Config.CfgAchievementStageReward.StageData)o).GroupID;
        }
        /// <summary>
        /// Tags the slot Integer, stores GroupID in Value and returns the next slot, so slot 3 in
        /// gives slot 4 out.
        /// </summary>
        static StackObject* CopyToStack_GroupID_0(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgAchievementStageReward.StageData)o).GroupID;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
        /// <summary>
        /// Unboxing needs a boxed Int32 exactly; a boxed Int64 or Int16 throws
        /// InvalidCastException.
        /// </summary>
        static void set_GroupID_0(ref object o, object v)
        {
            ((global::Fish.Config.CfgAchievementStageReward.StageData)o).GroupID = (System.Int32)v;
        }
        static StackObject* AssignFromStack_GroupID_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Reads the inline Int32 that the interpreter placed in Value; the pointer is returned
            // unchanged, so the stack position does not move.
            System.Int32 @GroupID = (Int32)ptr_of_this_method->Value;
            ((global::Fish.Config.CfgAchievementStageReward.StageData)o).GroupID = GroupID;
            return ptr_of_this_method;
        }
        static object get_Total_1(ref object o)
        {
            // Boxes the Int64 Total, allocating a new object on each call.
            return ((global::Fish.Config.CfgAchievementStageReward.StageData)o).Total;
        }
        /// <summary>
        /// v must be a boxed Int64; passing a boxed 10 instead of 10L throws InvalidCastException.
        /// </summary>
        static void set_Total_1(ref object o, object v)
        {
            ((global::Fish.Config.CfgAchievementStageReward.StageData)o).Total = (System.Int64)v;
        }
        static object get_ItemId_2(ref object o)
        {
            return ((global::Fish.Config.CfgAchievementStageReward.StageData)o).ItemId;
        }
        /// <summary>
        /// Same inline path as GroupID: Integer tag, the value in Value, and the next slot
        /// returned.
        /// </summary>
        static StackObject* CopyToStack_ItemId_2(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgAchievementStageReward.StageData)o).ItemId;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
        /// <summary>
        /// As with GroupID, only a boxed Int32 unboxes here.
        /// </summary>
        static void set_ItemId_2(ref object o, object v)
        {
            ((global::Fish.Config.CfgAchievementStageReward.StageData)o).ItemId = (System.Int32)v;
        }
        /// <summary>
        /// Mirrors the GroupID handler for ItemId: it reads the inline Int32 and leaves the pointer
        /// where it was.
        /// </summary>
        static StackObject* AssignFromStack_ItemId_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @ItemId = (Int32)ptr_of_this_method->Value;
            ((global::Fish.Config.CfgAchievementStageReward.StageData)o).ItemId = ItemId;
            return ptr_of_this_method;
        }
        static object get_Count_3(ref object o)
        {
            // Boxes the Int64 Count.
            return ((global::Fish.Config.CfgAchievementStageReward.StageData)o).Count;
        }
        /// <summary>
        /// Count, like Total, accepts only a boxed Int64.
        /// </summary>
        static void set_Count_3(ref object o, object v)
        {
            ((global::Fish.Config.CfgAchievementStageReward.StageData)o).Count = (System.Int64)v;
        }



    }
}
