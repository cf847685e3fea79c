/*
 * Makes members of Fish.ConfigAchievementFish callable from interpreted script code by registering
 * redirection handlers with the ILRuntime app domain. Once Register has run, script calls to these
 * members go to the handlers below. Each handler pulls its arguments from the interpreter stack,
 * frees the slots it used, and calls the CLR member. It then leaves the result at the spot where
 * the arguments started.
 */
using System;
using System.Reflection;
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class Fish_ConfigAchievementFish_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | BindingFlags.DeclaredOnly;
            Type type = typeof(global::Fish.ConfigAchievementFish);
            MethodBase method;
            Type[] args;
            args = new Type[]{};
            method = type.GetMethod("get_Instance", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_Instance_0);
            // The long and string overloads of GetAchievementsInfo are told apart by these
            // argument arrays and get separate handlers.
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

            // get_Instance pops nothing, so the result lands at the current stack top.
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);


            var result_of_this_method = global::Fish.ConfigAchievementFish.Instance;

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static StackObject* GetAchievementsInfo_2(ILIntepreter __intp, StackObject* __esp, Other.UncheckedList<object> __mStack, ILRuntime.CLR.Method.CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // For example, with the instance at esp-2 and name at esp-1, the result is written at
            // esp-2, so the stack ends one slot lower than before the call.
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);


            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            System.String name = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            // The instance was pushed before the name, so it is read second, from the lower slot.
            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            global::Fish.ConfigAchievementFish instance_of_this_method = (global::Fish.ConfigAchievementFish)typeof(global::Fish.ConfigAchievementFish).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.GetAchievementsInfo(name);

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }


    }
}
