/*
 * Maps the static YooAssets.GetPackage and TryGetPackage, each taking a package name, to handlers
 * that the ILRuntime interpreter calls directly. Each handler takes the name from the top of the
 * stack, calls the real method and pushes the returned package into the slot the name held.
 */
using System;
using System.Reflection;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using ILRuntime.CLR.Utils;
using ILRuntime.Other;

namespace ILRuntime.Runtime.Generated
{
    unsafe class YooAsset_YooAssets_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;
            MethodBase method;
            Type[] args;
            Type type = typeof(global::YooAsset.YooAssets);
            args = new Type[]{typeof(System.String)};
            method = type.GetMethod("GetPackage", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetPackage_0);
            args = new Type[]{typeof(System.String)};
            method = type.GetMethod("TryGetPackage", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, TryGetPackage_1);

        }

        static StackObject* GetPackage_0(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // A static method with one argument returns into that argument's own slot, one below
            // the top, so the call consumes one slot and produces one.
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // CheckCLRTypes converts the stored object to the CLR string type that the real method
            // expects.
            System.String packageName = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);


            var result_of_this_method = global::YooAsset.YooAssets.GetPackage(packageName);

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static StackObject* TryGetPackage_1(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            System.String packageName = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);


            // Whatever TryGetPackage returns, including no package, is pushed unchanged; this
            // handler adds no check of its own.
            var result_of_this_method = global::YooAsset.YooAssets.TryGetPackage(packageName);

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }



    }
}
