/*
 * Lets scripts running in the ILRuntime interpreter call methods of Fish.BulletManager on the host
 * object without going through reflection at call time. Register looks up each method by name and
 * by exact parameter type list, then attaches a static handler to it. The interpreter calls that
 * handler with a pointer to the top of its evaluation stack. Each handler reads its int arguments
 * from the slots just below the top, with the last parameter nearest the top, then reads and frees
 * the instance slot beneath them. It then calls the real method and, for an int result, writes it
 * into the instance slot. The pointer it returns becomes the new stack top, so the arguments and
 * the instance are removed in one step.
 */
using System;
using System.Reflection;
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
    unsafe partial class Fish_BulletManager_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // Public plus NonPublic with DeclaredOnly matches methods of any visibility written on
            // BulletManager itself; inherited methods are not matched.
            BindingFlags flag = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance | BindingFlags.DeclaredOnly;
            MethodBase method;
            Type[] args;
            Type type = typeof(Fish.BulletManager);
            args = new Type[]{typeof(System.Int32)};
            // The exact Type[] picks one overload, so Reset(int) here and the parameterless Reset
            // registered further down are told apart only by their argument arrays, and each gets
            // its own handler.
            method = type.GetMethod("Reset", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Reset_0);

            args = new Type[]{typeof(System.Int32)};
            method = type.GetMethod("GetReadyLengthTurret", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetReadyLengthTurret_1);

            // CacheTurret's parameter list is Cache's list plus one trailing Int32, so the two
            // lookups differ only in that last entry and must not be swapped.
            args = new Type[]{typeof(System.Int32), typeof(System.Int32), typeof(System.Boolean), typeof(System.Int32), typeof(System.Int64), typeof(System.Int64), typeof(System.Single), typeof(System.Int32), typeof(UnityEngine.Vector2), typeof(System.Int32)};
            method = type.GetMethod("CacheTurret", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, CacheTurret_2);

            args = new Type[]{typeof(System.Int32), typeof(System.Int32), typeof(System.Boolean), typeof(System.Int32), typeof(System.Int64), typeof(System.Int64), typeof(System.Single), typeof(System.Int32), typeof(UnityEngine.Vector2)};
            method = type.GetMethod("Cache", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Cache_3);

            args = new Type[]{typeof(System.Int32), typeof(System.Int32)};
            method = type.GetMethod("RemoveFired", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, RemoveFired_4);

            args = new Type[]{typeof(System.Int32)};
            method = type.GetMethod("GetReadyLength", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetReadyLength_5);

            args = new Type[]{typeof(System.Int32), typeof(System.Int32)};
            method = type.GetMethod("RemoveCache", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, RemoveCache_6);

            args = new Type[]{};
            method = type.GetMethod("Reset", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Reset_7);

            args = new Type[]{typeof(System.Int32)};
            method = type.GetMethod("GetFireLength", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetFireLength_8);


        }


        /// <summary>
        /// Handler for Reset(int). The stack holds the instance at esp-2 and poolId at esp-1.
        /// </summary>
        static StackObject* Reset_0(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // Because Reset returns nothing, the new top is the instance slot itself, which pops
            // both the instance and the argument.
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // An Int32 argument is stored inline in the slot's Value field, so it needs no object
            // lookup and its slot is not freed.
            System.Int32 @poolId = ptr_of_this_method->Value;

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            // ToObject resolves the slot to the object kept in __mStack, and CheckCLRTypes
            // converts it to the CLR type before the cast.
            Fish.BulletManager instance_of_this_method = (Fish.BulletManager)typeof(Fish.BulletManager).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            // Freed before the call so the slot can be reused for the return value.
            __intp.Free(ptr_of_this_method);

            instance_of_this_method.Reset(@poolId);

            return __ret;
        }

        /// <summary>
        /// Same stack layout as Reset(int), but this handler returns an int.
        /// </summary>
        static StackObject* GetReadyLengthTurret_1(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            System.Int32 @poolId = ptr_of_this_method->Value;

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            Fish.BulletManager instance_of_this_method = (Fish.BulletManager)typeof(Fish.BulletManager).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.GetReadyLengthTurret(@poolId);
            // The Integer tag makes the interpreter read the result from Value.
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            // The int result overwrites the instance slot, and returning the next slot leaves
            // exactly one value pushed. For example, with the top at slot 10 the instance is at 8,
            // the result goes into 8, and the new top is 9.
            return __ret + 1;
        }


        /// <summary>
        /// Three slots are used: the instance at esp-3, delFiredId at esp-2 and poolId at esp-1.
        /// </summary>
        static StackObject* RemoveFired_4(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 3);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // poolId is read first only because it is the last parameter and sits nearest the top.
            System.Int32 @poolId = ptr_of_this_method->Value;

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            System.Int32 @delFiredId = ptr_of_this_method->Value;

            ptr_of_this_method = ILIntepreter.Minus(__esp, 3);
            Fish.BulletManager instance_of_this_method = (Fish.BulletManager)typeof(Fish.BulletManager).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            // The arguments are passed in declared order (delFiredId, poolId), the reverse of the
            // order in which they were read.
            instance_of_this_method.RemoveFired(@delFiredId, @poolId);

            return __ret;
        }

        /// <summary>
        /// Same layout and int return path as GetReadyLengthTurret_1, but it calls GetReadyLength.
        /// </summary>
        static StackObject* GetReadyLength_5(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            System.Int32 @poolId = ptr_of_this_method->Value;

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            Fish.BulletManager instance_of_this_method = (Fish.BulletManager)typeof(Fish.BulletManager).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.GetReadyLength(@poolId);
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        /// <summary>
        /// Same three-slot layout as RemoveFired_4: the instance, then id, then poolId nearest the
        /// top.
        /// </summary>
        static StackObject* RemoveCache_6(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 3);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            System.Int32 @poolId = ptr_of_this_method->Value;

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            System.Int32 @id = ptr_of_this_method->Value;

            ptr_of_this_method = ILIntepreter.Minus(__esp, 3);
            Fish.BulletManager instance_of_this_method = (Fish.BulletManager)typeof(Fish.BulletManager).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            // id is passed first, matching the declared parameter order, even though it was read
            // second.
            instance_of_this_method.RemoveCache(@id, @poolId);

            return __ret;
        }

        /// <summary>
        /// Handler for the parameterless Reset overload.
        /// </summary>
        static StackObject* Reset_7(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // With no arguments, only the instance at esp-1 is consumed, so returning this pointer
            // pops it and pushes nothing.
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            Fish.BulletManager instance_of_this_method = (Fish.BulletManager)typeof(Fish.BulletManager).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            instance_of_this_method.Reset();

            return __ret;
        }

        /// <summary>
        /// Same int-return pattern as GetReadyLength_5, taking poolId from esp-1.
        /// </summary>
        static StackObject* GetFireLength_8(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            System.Int32 @poolId = ptr_of_this_method->Value;

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            Fish.BulletManager instance_of_this_method = (Fish.BulletManager)typeof(Fish.BulletManager).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.GetFireLength(@poolId);
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }



    }
}
