/*
 * Lets ILRuntime-interpreted scripts call SubAssetsOperationHandle.Release and the Sprite form of
 * GetSubAssetObject through direct handlers. Register finds each CLR method by reflection and maps
 * it to a static handler. At call time the interpreter passes its evaluation stack, and the
 * handler reads the instance and arguments, invokes the real method and writes any result back.
 * Register has to run on the AppDomain for these handlers to be used.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using ILRuntime.CLR.Utils;
using ILRuntime.Other;

namespace ILRuntime.Runtime.Generated
{
    unsafe class YooAsset_SubAssetsOperationHandle_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly limits lookups to members declared on the handle type itself, leaving
            // out inherited ones.
            BindingFlags flag = BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;
            MethodBase method;
            Type[] args;
            Type type = typeof(global::YooAsset.SubAssetsOperationHandle);
            args = new Type[]{};
            method = type.GetMethod("Release", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Release_0);
            // Generic definitions cannot be found by GetMethod with argument types, so every one
            // of them is grouped by name here for a later match against closed type arguments.
            Dictionary<string, List<MethodInfo>> genericMethods = new Dictionary<string, List<MethodInfo>>();
            List<MethodInfo> lst = null;                    
            foreach(var m in type.GetMethods())
            {
                if(m.IsGenericMethodDefinition)
                {
                    if (!genericMethods.TryGetValue(m.Name, out lst))
                    {
                        lst = new List<MethodInfo>();
                        genericMethods[m.Name] = lst;
                    }
                    lst.Add(m);
                }
            }
            args = new Type[]{typeof(global::UnityEngine.Sprite)};
            if (genericMethods.TryGetValue("GetSubAssetObject", out lst))
            {
                foreach(var m in lst)
                {
                    // Accepts a definition that, with Sprite as its type argument, returns Sprite
                    // and takes one String; MakeGenericMethod then closes it so it can be
                    // registered.
                    if(m.MatchGenericParameters(args, typeof(global::UnityEngine.Sprite), typeof(System.String)))
                    {
                        method = m.MakeGenericMethod(args);
                        app.RegisterCLRMethodRedirection(method, GetSubAssetObject_1);
                        // Stops at the first match; this is the last registration, so nothing
                        // after it is skipped.
                        return;
                    }
                }
            }
        }

        static StackObject* Release_0(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // With no arguments the instance is the top slot, and the return pointer is that same
            // slot, so the void call leaves the stack one slot lower.
            StackObject* ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            global::YooAsset.SubAssetsOperationHandle instance_of_this_method = (global::YooAsset.SubAssetsOperationHandle)typeof(global::YooAsset.SubAssetsOperationHandle).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            instance_of_this_method.Release();

            return __ret;
        }

        static StackObject* GetSubAssetObject_1(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // The instance sits below the single argument, so the result goes two below the top,
            // into the instance slot, replacing both inputs.
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            // Arguments are read from the top down: the last parameter first, then the instance.
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            System.String subAssetName = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            // Free releases the slot's object reference before the slot is reused for the result.
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            global::YooAsset.SubAssetsOperationHandle instance_of_this_method = (global::YooAsset.SubAssetsOperationHandle)typeof(global::YooAsset.SubAssetsOperationHandle).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.GetSubAssetObject<global::UnityEngine.Sprite>(subAssetName);

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }



    }
}
