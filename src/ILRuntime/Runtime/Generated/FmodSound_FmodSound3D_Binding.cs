/*
 * Redirects interpreted calls to FmodSound.FmodSound3D.AttachObj(GameObject) to a handler instead
 * of a reflective call. The handler takes the GameObject argument and the FmodSound3D instance off
 * the interpreter stack, frees both slots, and calls the real method on the instance.
 */
using System;
using System.Reflection;


using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;

namespace ILRuntime.Runtime.Generated
{
    unsafe class FmodSound_FmodSound3D_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance;
            MethodBase method;
            Type[] args;
            Type type = typeof(FmodSound.FmodSound3D);

            args = new Type[]{typeof(UnityEngine.GameObject)};
            method = type.GetMethod("AttachObj", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, AttachObj_0);


        }


        static StackObject* AttachObj_0(ILIntepreter __intp, StackObject* __esp, ILRuntime.Other.UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // Two slots are consumed: the instance at __esp-2 and the GameObject at __esp-1.
            // Returning __ret, the instance's slot, pushes nothing, because AttachObj returns
            // void.
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            UnityEngine.GameObject @obj = (UnityEngine.GameObject)typeof(UnityEngine.GameObject).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            // The argument slot is freed right after its value is read, and the instance slot is
            // freed the same way below, before the method is called.
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            FmodSound.FmodSound3D instance_of_this_method = (FmodSound.FmodSound3D)typeof(FmodSound.FmodSound3D).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            instance_of_this_method.AttachObj(@obj);

            return __ret;
        }



    }
}
