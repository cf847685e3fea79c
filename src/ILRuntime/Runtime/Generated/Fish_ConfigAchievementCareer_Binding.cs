/*
 * Binds members of Fish.ConfigAchievementCareer into the ILRuntime interpreter, so that script
 * calls to them run through static handlers instead of reflection. Register has to be called on
 * the app domain first. Each handler unpacks its inputs from the evaluation stack, releases those
 * slots, and invokes the CLR member. It then pushes the return value back at the position the
 * arguments began.
 */
using System;
using System.Reflection;
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class Fish_ConfigAchievementCareer_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | BindingFlags.DeclaredOnly;
            Type type = typeof(global::Fish.ConfigAchievementCareer);
            MethodBase method;
            Type[] args;
            // An empty Type array selects the parameterless get_Instance accessor; the next two
            // arrays tell the long and string overloads of GetAchievementsInfo apart.
            args = new Type[]{};
            method = type.GetMethod("get_Instance", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_Instance_0);
            args = new Type[]{typeof(System.Int64)};
            method = type.GetMethod("GetAchievementsInfo", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetAchievementsInfo_1);
            args = new Type[]{typeof(System.String)};
            method = type.GetMethod("GetAchievementsInfo", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetAchievementsInfo_2);


        }


        static StackObject* get_Instance_0(ILIntepreter __intp, StackObject* __esp, Other.UncheckedList<object> __mStack, ILRuntime.CLR.Method.CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;

            // With nothing to pop, the return slot is the current top, so the offset is zero.
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);


            var result_of_this_method = global::Fish.ConfigAchievementCareer.Instance;

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static StackObject* GetAchievementsInfo_2(ILIntepreter __intp, StackObject* __esp, Other.UncheckedList<object> __mStack, ILRuntime.CLR.Method.CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // Two slots are consumed, the instance and the name, and the return value replaces the
            // instance slot at esp-2.
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);


            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            System.String name = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            // The name slot is freed before the instance is read, and both slots are released
            // before the real call is made.
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            global::Fish.ConfigAchievementCareer instance_of_this_method = (global::Fish.ConfigAchievementCareer)typeof(global::Fish.ConfigAchievementCareer).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.GetAchievementsInfo(name);

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }


    }
}
