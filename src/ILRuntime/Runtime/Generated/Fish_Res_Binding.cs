/*
 * Lets interpreted scripts call static methods of Fish.Res as direct native calls instead of going
 * through reflection. Register finds each method by name and exact parameter-type list, then binds
 * it to a redirect. When a script calls one of these methods, the interpreter passes its
 * evaluation stack to the redirect. Each redirect reads its arguments from the top of the stack
 * downward, so the last parameter is read first, and frees each slot once it is read. It then
 * calls the real method and writes the integer result over the slot of the first argument.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Other;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class Fish_Res_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly keeps inherited members out of the lookup, and Instance together with
            // Static lets one set of flags match both kinds of member.
            BindingFlags flag = System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public;
            MethodBase method;
            Type[] args;
            Type type = typeof(global::Fish.Res);
            args = new Type[]{typeof(System.Collections.Generic.List<System.String>), typeof(System.String[])};
            // GetMethod matches the whole parameter-type array, so any change to the signature of
            // CheckGroups makes this lookup return null.
            method = type.GetMethod("CheckGroups", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, CheckGroups_0);
            args = new Type[]{typeof(System.Action<System.Single>), typeof(System.Action<System.Boolean>), typeof(System.String[]), typeof(System.String[])};
            method = type.GetMethod("SyncResources", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, SyncResources_1);
            args = new Type[]{typeof(System.Action<System.Single>), typeof(System.Action<System.Boolean>), typeof(System.String[])};
            method = type.GetMethod("SyncGroups", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, SyncGroups_2);
            args = new Type[]{typeof(System.Collections.Generic.List<System.String>), typeof(System.String[])};
            method = type.GetMethod("GetDownloadTotalSize", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetDownloadTotalSize_3);

        }


        /// <summary>
        /// Two arguments sit below __esp: the groups list at __esp-2 and the resources array at
        /// __esp-1. __ret points at the lower of the two, so the result takes the place of the
        /// arguments.
        /// </summary>
        static StackObject* CheckGroups_0(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            System.String[] @pResources = (System.String[])typeof(System.String[]).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            // Releases the slot after its value has been copied out; the result is later written
            // into these freed slots.
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            System.Collections.Generic.List<System.String> @pGroups = (System.Collections.Generic.List<System.String>)typeof(System.Collections.Generic.List<System.String>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = global::Fish.Res.CheckGroups(@pGroups, @pResources);

            // The int result is stored as an Integer stack value in the first argument's slot.
            // Returning __ret + 1 tells the interpreter that one value now stands where the two
            // arguments were.
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        /// <summary>
        /// Four arguments are on the stack. __esp-1 holds the last parameter (the resources array)
        /// and __esp-4 holds the first (the float progress callback), so the reads below go in
        /// reverse parameter order.
        /// </summary>
        static StackObject* SyncResources_1(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 4);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            System.String[] @pResources = (System.String[])typeof(System.String[]).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            System.String[] @pGroup = (System.String[])typeof(System.String[]).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 3);
            // The IsDelegate flag asks CheckCLRTypes to turn a delegate created by the script into
            // a CLR Action<bool> that native code can invoke.
            System.Action<System.Boolean> @pSyncGroup = (System.Action<System.Boolean>)typeof(System.Action<System.Boolean>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), ILRuntime.CLR.Utils.Extensions.TypeFlags.IsDelegate);
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 4);
            System.Action<System.Single> @pSyncRes = (System.Action<System.Single>)typeof(System.Action<System.Single>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), ILRuntime.CLR.Utils.Extensions.TypeFlags.IsDelegate);
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = global::Fish.Res.SyncResources(@pSyncRes, @pSyncGroup, @pGroup, @pResources);

            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        /// <summary>
        /// Same layout as SyncResources_1 without the resources array: three slots, with the group
        /// array on top at __esp-1 and the progress callback lowest at __esp-3.
        /// </summary>
        static StackObject* SyncGroups_2(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 3);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            System.String[] @pGroup = (System.String[])typeof(System.String[]).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            System.Action<System.Boolean> @pSyncGroup = (System.Action<System.Boolean>)typeof(System.Action<System.Boolean>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), ILRuntime.CLR.Utils.Extensions.TypeFlags.IsDelegate);
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 3);
            System.Action<System.Single> @pSyncRes = (System.Action<System.Single>)typeof(System.Action<System.Single>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), ILRuntime.CLR.Utils.Extensions.TypeFlags.IsDelegate);
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = global::Fish.Res.SyncGroups(@pSyncRes, @pSyncGroup, @pGroup);

            // As in the other redirects, the int result overwrites the lowest argument slot, and
            // one slot is reported as pushed.
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

    }
}
