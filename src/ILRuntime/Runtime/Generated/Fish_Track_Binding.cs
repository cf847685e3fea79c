/*
 * Redirects the static Fish.Track.GetWaves(string) for ILRuntime. GetWaves_0 takes the map string
 * from the top stack slot, frees that slot, calls the CLR method and pushes whatever the method
 * returns.
 */
using System;
using System.Reflection;
using UnityEngine;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Other;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using Spine;
using Animation= Spine.Animation;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Fish_Track_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance | BindingFlags.DeclaredOnly;
            MethodBase method;
            Type[] args;
            Type type = typeof(global::Fish.Track);
            args = new Type[]{typeof(System.String)};
            method = type.GetMethod("GetWaves", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetWaves_0);



        }


        static StackObject* GetWaves_0(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // With one argument, __ret is the argument's slot at __esp - 1. The returned object
            // therefore replaces the map string in place, and the stack depth stays the same.
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // A string is a reference type, so it is fetched through the object list and converted
            // like any other object, not read from Value.
            System.String @map = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);


            var result_of_this_method = global::Fish.Track.GetWaves(@map);

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }



    }
}
