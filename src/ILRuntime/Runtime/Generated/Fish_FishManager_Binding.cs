/*
 * Redirects calls from ILRuntime scripts to Fish.FishManager methods so they run directly on the
 * host object. Register matches each method by name and by exact parameter types, including closed
 * generic lists and an int[] parameter, and attaches a handler to it. The handlers shown pop the
 * instance and the arguments from the interpreter stack and call the method. They then either push
 * its result into the instance slot or, for void methods, drop every slot they used. Reference
 * arguments such as the int array are fetched through __mStack and their slots freed, while int
 * arguments are read from the slot value.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Stack;
using ILRuntime.Other;
using ILRuntime.Runtime;
using Fish;

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class Fish_FishManager_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance | BindingFlags.DeclaredOnly;
            MethodBase method;
            Type[] args;
            Type type = typeof(Fish.FishManager);
            // typeof(List<int>) must equal the parameter's closed generic type exactly, or
            // GetMethod will not match this Cache overload.
            args = new Type[]{typeof(System.String), typeof(System.Int32), typeof(System.Double), typeof(System.Collections.Generic.List<System.Int32>), typeof(System.Double)};
            method = type.GetMethod("Cache", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Cache_0);

            args = new Type[]{typeof(System.Int32)};
            method = type.GetMethod("GetByFishId", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetByFishId_1);

            args = new Type[]{typeof(System.Double)};
            method = type.GetMethod("Freeze", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Freeze_2);

            args = new Type[]{typeof(System.Double), typeof(System.Double)};
            method = type.GetMethod("Unfreeze", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Unfreeze_3);

            args = new Type[]{typeof(System.Int32)};
            method = type.GetMethod("DeleteByFishResId", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, DeleteByFishResId_4);

            args = new Type[]{typeof(System.Int32[])};
            method = type.GetMethod("DeleteByFishIds", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, DeleteByFishIds_5);

            args = new Type[]{};
            method = type.GetMethod("Clear", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Clear_6);

            // The list element type must be exactly Fish.FishGroup, the same type whose fields and
            // constructor are bound for scripts.
            args = new Type[]{typeof(System.Collections.Generic.List<Fish.FishGroup>), typeof(System.Double)};
            method = type.GetMethod("Init", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Init_7);

        }


        /// <summary>
        /// Takes the instance from esp-2 and fishId from esp-1.
        /// </summary>
        static StackObject* GetByFishId_1(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            System.Int32 @fishId = ptr_of_this_method->Value;

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            Fish.FishManager instance_of_this_method = (Fish.FishManager)typeof(Fish.FishManager).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.GetByFishId(@fishId);

            // The result is pushed as an object into the instance slot, so the instance and
            // argument slots are replaced by one result slot.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Same two-slot layout as GetByFishId_1, but void, so returning __ret pops both slots.
        /// </summary>
        static StackObject* DeleteByFishResId_4(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            System.Int32 @resId = ptr_of_this_method->Value;

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            Fish.FishManager instance_of_this_method = (Fish.FishManager)typeof(Fish.FishManager).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            instance_of_this_method.DeleteByFishResId(@resId);

            return __ret;
        }

        static StackObject* DeleteByFishIds_5(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // Unlike an int, the array is a reference, so it is resolved through __mStack and
            // converted with CheckCLRTypes.
            System.Int32[] @fishIds = (System.Int32[])typeof(System.Int32[]).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            // The argument slot is freed as well, because it refers to a managed object; int
            // arguments elsewhere skip this step.
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            Fish.FishManager instance_of_this_method = (Fish.FishManager)typeof(Fish.FishManager).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            // Both slots are freed before the call; the method receives the array object that was
            // read from the argument slot.
            instance_of_this_method.DeleteByFishIds(@fishIds);

            return __ret;
        }

        static StackObject* Clear_6(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // Clear takes no arguments, so only the instance at esp-1 is consumed, and returning
            // it leaves nothing pushed.
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            Fish.FishManager instance_of_this_method = (Fish.FishManager)typeof(Fish.FishManager).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            instance_of_this_method.Clear();

            return __ret;
        }



    }
}
