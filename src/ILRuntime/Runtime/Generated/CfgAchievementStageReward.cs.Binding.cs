/*
 * Lets interpreted script code call three static methods of the CLR config type
 * CfgAchievementStageReward and read or write its two static dictionary fields without reflection.
 * Register must run on the AppDomain before script code uses these members. It looks up each
 * member by name and exact parameter types, then attaches a stub to it. Each method stub reads its
 * arguments from the interpreter's evaluation stack, calls the real method and writes the result
 * back where the arguments began. Each field gets a boxed getter and setter plus a stack copy
 * pair, and because the fields are static, the instance reference o is never read.
 */
using System.Collections.Generic;
using System;
using System.Reflection;
using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.CLR.Utils;
using ILRuntime.Other;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Fish_Config_Binding_CfgAchievementStageReward_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // Instance is included alongside Static, but DeclaredOnly limits every lookup to
            // members declared on this type itself, so inherited members are not matched.
            BindingFlags flag = BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance | BindingFlags.DeclaredOnly;
            MethodBase method;
            FieldInfo field;
            Type[] args;
            Type type = typeof(global::Fish.Config.CfgAchievementStageReward);
            // An empty type array selects the parameterless LoadData overload; GetMethod matches
            // the exact parameter list, so each args array here must mirror the target signature.
            args = new Type[]{};
            method = type.GetMethod("LoadData", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, LoadData_0);
            args = new Type[]{typeof(System.Int32)};
            method = type.GetMethod("GetStageInfo", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetStageInfo_1);
            args = new Type[]{typeof(System.Int32)};
            method = type.GetMethod("GetGroupInfo", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetGroupInfo_2);

            // Each field gets four callbacks: the getter and setter work on boxed values, while
            // the binding pair moves the value straight between the field and an interpreter stack
            // slot.
            field = type.GetField("_stageInfoDic", flag);
            app.RegisterCLRFieldGetter(field, get__stageInfoDic_0);
            app.RegisterCLRFieldSetter(field, set__stageInfoDic_0);
            app.RegisterCLRFieldBinding(field, CopyToStack__stageInfoDic_0, AssignFromStack__stageInfoDic_0);
            field = type.GetField("_groups", flag);
            app.RegisterCLRFieldGetter(field, get__groups_1);
            app.RegisterCLRFieldSetter(field, set__groups_1);
            app.RegisterCLRFieldBinding(field, CopyToStack__groups_1, AssignFromStack__groups_1);


        }


        static StackObject* LoadData_0(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // LoadData takes no arguments and returns nothing, so the return pointer equals __esp
            // and the stack height is unchanged.
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);

            global::Fish.Config.CfgAchievementStageReward.LoadData();
            return __ret;
        }

        static StackObject* GetStageInfo_1(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // With one argument, the slot below __esp holds index and also becomes the return
            // slot; for example, if the argument sits in slot 5, __esp is slot 6, __ret is slot 5,
            // and PushObject leaves the new top at slot 6.
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // An Int32 is stored inline in the slot's Value, so no managed-stack lookup or Free is
            // needed.
            System.Int32 @index = ptr_of_this_method->Value;
            var result_of_this_method = global::Fish.Config.CfgAchievementStageReward.GetStageInfo(@index);

            // PushObject overwrites the argument slot with the returned object and returns the
            // pointer just above it.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static StackObject* GetGroupInfo_2(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            // Same layout as GetStageInfo_1: the id argument is read from the slot that then
            // receives the result.
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            System.Int32 @id = ptr_of_this_method->Value;
            var result_of_this_method = global::Fish.Config.CfgAchievementStageReward.GetGroupInfo(@id);

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }


        /// <summary>
        /// The ref object o parameter is ignored for this static field; the getter returns the
        /// dictionary reference itself.
        /// </summary>
        static object get__stageInfoDic_0(ref object o)
        {
            return global::Fish.Config.CfgAchievementStageReward._stageInfoDic;
        }

        static StackObject* CopyToStack__stageInfoDic_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var result_of_this_method = global::Fish.Config.CfgAchievementStageReward._stageInfoDic;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set__stageInfoDic_0(ref object o, object v)
        {
            // A direct cast: null passes through, while an object of an incompatible type throws
            // InvalidCastException.
            global::Fish.Config.CfgAchievementStageReward._stageInfoDic = (System.Collections.Generic.Dictionary<System.Int32, global::Fish.Config.CfgAchievementStageReward.StageData>)v;
        }

        static StackObject* AssignFromStack__stageInfoDic_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // ToObject fetches the slot's value and CheckCLRTypes converts it to the field's CLR
            // type before the cast; the same pointer is returned as received.
            global::Fish.Config.CfgAchievementStageReward._stageInfoDic = (System.Collections.Generic.Dictionary<System.Int32, global::Fish.Config.CfgAchievementStageReward.StageData>)typeof(System.Collections.Generic.Dictionary<System.Int32, global::Fish.Config.CfgAchievementStageReward.StageData>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            return ptr_of_this_method;
        }

        static object get__groups_1(ref object o)
        {
            return global::Fish.Config.CfgAchievementStageReward._groups;
        }

        static StackObject* CopyToStack__groups_1(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var result_of_this_method = global::Fish.Config.CfgAchievementStageReward._groups;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set__groups_1(ref object o, object v)
        {
            global::Fish.Config.CfgAchievementStageReward._groups = (System.Collections.Generic.Dictionary<System.Int32, System.Collections.Generic.List<System.Int32>>)v;
        }

        static StackObject* AssignFromStack__groups_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Same pattern as _stageInfoDic, for a field mapping int keys to lists of ints.
            global::Fish.Config.CfgAchievementStageReward._groups = (System.Collections.Generic.Dictionary<System.Int32, System.Collections.Generic.List<System.Int32>>)typeof(System.Collections.Generic.Dictionary<System.Int32, System.Collections.Generic.List<System.Int32>>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            return ptr_of_this_method;
        }



    }
}
