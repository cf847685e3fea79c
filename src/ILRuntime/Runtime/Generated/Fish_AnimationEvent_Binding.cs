/*
 * Lets interpreted ILRuntime code call Fish.AnimationEvent.playAnimator(string) and read and write
 * its int field cardIndex and its string field customAnimationOverName. Register binds a
 * redirection for the method, so an interpreted call lands in playAnimator_0. That redirect pulls
 * the target instance and the argument off the interpreter stack and calls the real method. Each
 * field gets boxed get and set delegates plus a pair that copies between the field and a stack
 * slot. An array factory is also registered for the type.
 */
using System;
using System.Reflection;

using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using AutoList = ILRuntime.Other.UncheckedList<object>;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Fish_AnimationEvent_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            MethodBase method;
            FieldInfo field;
            Type[] args;
            Type type = typeof(global::Fish.AnimationEvent);

            args = new Type[]{typeof(System.String)};
            // GetMethod matches only an overload of playAnimator that takes exactly one
            // System.String parameter.
            method = type.GetMethod("playAnimator", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, playAnimator_0);

            field = type.GetField("cardIndex", flag);
            app.RegisterCLRFieldGetter(field, get_cardIndex_0);
            app.RegisterCLRFieldSetter(field, set_cardIndex_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_cardIndex_0, AssignFromStack_cardIndex_0);
            field = type.GetField("customAnimationOverName", flag);
            app.RegisterCLRFieldGetter(field, get_customAnimationOverName_1);
            app.RegisterCLRFieldSetter(field, set_customAnimationOverName_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_customAnimationOverName_1, AssignFromStack_customAnimationOverName_1);

            app.RegisterCLRCreateArrayInstance(type, s => new global::Fish.AnimationEvent[s]);
        }


        /// <summary>
        /// On entry the instance sits two slots below __esp and the string argument one slot below
        /// it. So if the instance is at slot k and the argument at k+1, __esp is k+2.
        /// </summary>
        static StackObject* playAnimator_0(ILIntepreter __intp, StackObject* __esp, AutoList __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // The result slot is the instance's own slot. Because playAnimator returns nothing,
            // returning this slot drops both inputs and moves the stack top from k+2 back to k.
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            System.String @animName = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            // Each slot is freed as soon as its value has been read into a local. The argument is
            // freed first and then the instance, and both happen before the real playAnimator call
            // runs.
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            global::Fish.AnimationEvent instance_of_this_method = (global::Fish.AnimationEvent)typeof(global::Fish.AnimationEvent).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            instance_of_this_method.playAnimator(@animName);

            return __ret;
        }


        static object get_cardIndex_0(ref object o)
        {
            return ((global::Fish.AnimationEvent)o).cardIndex;
        }

        static StackObject* CopyToStack_cardIndex_0(ref object o, ILIntepreter __intp, StackObject* __ret, AutoList __mStack)
        {
            var result_of_this_method = ((global::Fish.AnimationEvent)o).cardIndex;
            // An int is stored inline in the slot: the slot is tagged Integer, its Value is set,
            // and __ret + 1 becomes the new stack top. No entry in __mStack is used for it.
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        static void set_cardIndex_0(ref object o, object v)
        {
            ((global::Fish.AnimationEvent)o).cardIndex = (System.Int32)v;
        }

        static StackObject* AssignFromStack_cardIndex_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, AutoList __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The int is read straight from the slot's Value field, mirroring
            // CopyToStack_cardIndex_0. Unlike the string fields, there is no ToObject or
            // CheckCLRTypes conversion here.
            System.Int32 @cardIndex = ptr_of_this_method->Value;
            ((global::Fish.AnimationEvent)o).cardIndex = @cardIndex;
            return ptr_of_this_method;
        }

        static object get_customAnimationOverName_1(ref object o)
        {
            return ((global::Fish.AnimationEvent)o).customAnimationOverName;
        }

        static StackObject* CopyToStack_customAnimationOverName_1(ref object o, ILIntepreter __intp, StackObject* __ret, AutoList __mStack)
        {
            var result_of_this_method = ((global::Fish.AnimationEvent)o).customAnimationOverName;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_customAnimationOverName_1(ref object o, object v)
        {
            ((global::Fish.AnimationEvent)o).customAnimationOverName = (System.String)v;
        }

        static StackObject* AssignFromStack_customAnimationOverName_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, AutoList __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // A string, by contrast, is rebuilt through ToObject and CheckCLRTypes before it is
            // assigned. Returning the same pointer leaves the stack slot where it was.
            System.String @customAnimationOverName = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.AnimationEvent)o).customAnimationOverName = @customAnimationOverName;
            return ptr_of_this_method;
        }



    }
}
