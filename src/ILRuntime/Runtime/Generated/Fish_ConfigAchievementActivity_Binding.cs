/*
 * Lets interpreted script code call members of Fish.ConfigAchievementActivity by registering
 * redirection handlers for them with the ILRuntime app domain. After Register runs, matching calls
 * made inside the interpreter go to the static handlers here rather than through reflection. Each
 * handler reads its arguments off the interpreter's evaluation stack and frees those slots. It
 * then calls the real CLR member and pushes the result where the arguments began.
 */
using System;
using System.Reflection;
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class Fish_ConfigAchievementActivity_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | BindingFlags.DeclaredOnly;
            Type type = typeof(global::Fish.ConfigAchievementActivity);
            MethodBase method;
            Type[] args;
            // Each overload is looked up by its exact parameter list, so the long and string
            // versions of GetAchievementsInfo get separate handlers.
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

            // The getter takes no arguments, so the result goes onto the current stack top and the
            // offset is zero.
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);


            var result_of_this_method = global::Fish.ConfigAchievementActivity.Instance;

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static StackObject* GetAchievementsInfo_2(ILIntepreter __intp, StackObject* __esp, Other.UncheckedList<object> __mStack, ILRuntime.CLR.Method.CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // The result overwrites the lowest argument slot, where the instance sits, so the two
            // inputs become one output value.
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);


            // Arguments sit in push order, with name on top at esp-1 and the instance below it at
            // esp-2.
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            System.String name = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            global::Fish.ConfigAchievementActivity instance_of_this_method = (global::Fish.ConfigAchievementActivity)typeof(global::Fish.ConfigAchievementActivity).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.GetAchievementsInfo(name);

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }


    }
}
