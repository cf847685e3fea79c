/*
 * Registers a redirection so that interpreted calls to the two-float
 * Fish.GActionCanvasGroupAlphaFadeTo constructor go to this class's Ctor_0 instead of the CLR
 * constructor.
 */
using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Fish;
namespace ILRuntime.Runtime.Generated
{
    unsafe partial class Fish_GActionCanvasGroupAlphaFadeTo_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            System.Type[] args;
            System.Type __type = typeof(global::Fish.GActionCanvasGroupAlphaFadeTo);
            // The lookup only matches a constructor whose parameters are exactly two Single
            // values, in this order.
            args = new Type[]{typeof(System.Single), typeof(System.Single)};
            method = __type.GetConstructor(flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Ctor_0);
        }
    }
}
