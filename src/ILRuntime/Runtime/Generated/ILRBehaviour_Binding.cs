/*
 * Lets scripts run by the ILRuntime interpreter call into the CLR type ILRBehaviour through direct
 * handlers instead of reflection. Register looks up AwakeBehaviour, the String and Int32 overloads
 * of GetCacheObject, and the fields CacheObjects, ClassName and CacheParam, then gives the
 * AppDomain one static handler per method and four per field. Method handlers take the arguments
 * and the instance off the interpreter's evaluation stack, call the real member, and push any
 * result into the slot the instance held. For fields, get/set work on boxed objects, while
 * CopyToStack/AssignFromStack move the value straight between the field and a stack slot.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using ILRuntime.CLR.Method;
using ILRuntime.Runtime;
using ILRuntime.Other;
using UnityEngine;
using ILRuntime.CLR.Utils;
using TypeFlags = ILRuntime.CLR.Utils.Extensions.TypeFlags;
namespace ILRuntime.Runtime.Generated
{
    /// <summary>
    /// unsafe is required because every handler works on raw StackObject pointers into the
    /// interpreter stack.
    /// </summary>
    unsafe class ILRBehaviour_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly limits each lookup to members declared on ILRBehaviour itself, and
            // listing both Static and Instance lets one flag set serve any member kind.
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            FieldInfo field;
            Type[] args;
            Type type = typeof(global::ILRBehaviour);
            args = new Type[]{typeof(System.String)};
            method = type.GetMethod("AwakeBehaviour", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, AwakeBehaviour_1_00);
            args = new Type[]{typeof(System.String)};
            method = type.GetMethod("GetCacheObject", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetCacheObject_1_01);
            // The Int32 signature selects the second GetCacheObject overload, which gets its own
            // handler because an int argument sits in the stack slot differently from a string.
            args = new Type[]{typeof(System.Int32)};
            method = type.GetMethod("GetCacheObject", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetCacheObject_1_02);

            field = type.GetField("CacheObjects", flag);
            app.RegisterCLRFieldGetter(field, get_CacheObjects_0);
            app.RegisterCLRFieldSetter(field, set_CacheObjects_0);
            // This adds the stack-level copy and assign pair next to the boxed getter and setter
            // registered on the two lines above.
            app.RegisterCLRFieldBinding(field, CopyToStack_CacheObjects_0, AssignFromStack_CacheObjects_0);

            field = type.GetField("ClassName", flag);
            app.RegisterCLRFieldGetter(field, get_ClassName_1);
            app.RegisterCLRFieldSetter(field, set_ClassName_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_ClassName_1, AssignFromStack_ClassName_1);

            field = type.GetField("CacheParam", flag);
            app.RegisterCLRFieldGetter(field, get_CacheParam_2);
            app.RegisterCLRFieldSetter(field, set_CacheParam_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_CacheParam_2, AssignFromStack_CacheParam_2);


        }

        /// <summary>
        /// For an instance call with one argument, esp-2 holds the instance and esp-1 the string,
        /// so __ret at esp-2 is the stack top once both are consumed; returning it with nothing
        /// pushed matches the void result.
        /// </summary>
        static StackObject* AwakeBehaviour_1_00(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // ToObject fetches the object the slot refers to in __mStack, CheckCLRTypes with
            // TypeFlags.Null converts it to String, and Free then releases the slot.
            System.String @param = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), TypeFlags.Null);
            __intp.Free(ptr_of_this_method);

            // The instance is read last, walking down from the top of the stack to the lowest slot
            // of this call.
            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            global::ILRBehaviour instance_of_this_method = (global::ILRBehaviour)typeof(global::ILRBehaviour).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), TypeFlags.Null);
            __intp.Free(ptr_of_this_method);

            // A null instance throws NullReferenceException here, after both slots have already
            // been freed.
            instance_of_this_method.AwakeBehaviour(@param);
            return __ret;
        }
        static StackObject* GetCacheObject_1_01(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            System.String @name = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), TypeFlags.Null);
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            global::ILRBehaviour instance_of_this_method = (global::ILRBehaviour)typeof(global::ILRBehaviour).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), TypeFlags.Null);
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.GetCacheObject(@name);

            // The returned object is written at __ret, replacing the instance slot, and PushObject
            // returns the new stack top just past it.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static StackObject* GetCacheObject_1_02(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // The Int32 argument is read straight from the slot's Value, and no Free call is made
            // for it.
            System.Int32 @idx = ptr_of_this_method->Value;

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            global::ILRBehaviour instance_of_this_method = (global::ILRBehaviour)typeof(global::ILRBehaviour).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), TypeFlags.Null);
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.GetCacheObject(@idx);

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }


        /// <summary>
        /// The boxed getter casts o, so anything that is not an ILRBehaviour throws
        /// InvalidCastException.
        /// </summary>
        static object get_CacheObjects_0(ref object o)
        {
            return ((global::ILRBehaviour)o).CacheObjects;
        }
        /// <summary>
        /// Unlike the getter, this pushes the list onto the interpreter stack at __ret and returns
        /// the pointer past the new value.
        /// </summary>
        static StackObject* CopyToStack_CacheObjects_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::ILRBehaviour)o).CacheObjects;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// The cast accepts null and throws InvalidCastException for any object that is not a
        /// List&lt;GameObject&gt;.
        /// </summary>
        static void set_CacheObjects_0(ref object o, object v)
        {
            ((global::ILRBehaviour)o).CacheObjects = (System.Collections.Generic.List<UnityEngine.GameObject>)v;
        }
        static StackObject* AssignFromStack_CacheObjects_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The slot's object is fetched and converted to List<GameObject> the same way method
            // arguments are.
            System.Collections.Generic.List<UnityEngine.GameObject> @CacheObjects = (System.Collections.Generic.List<UnityEngine.GameObject>)typeof(System.Collections.Generic.List<UnityEngine.GameObject>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), TypeFlags.Null);
            ((global::ILRBehaviour)o).CacheObjects = @CacheObjects;
            // The slot is read but not freed, and the same pointer is returned unchanged.
            return ptr_of_this_method;
        }

        /// <summary>
        /// ClassName and CacheParam below repeat the CacheObjects pattern for String fields, with
        /// the same casts and stack handling.
        /// </summary>
        static object get_ClassName_1(ref object o)
        {
            return ((global::ILRBehaviour)o).ClassName;
        }
        static StackObject* CopyToStack_ClassName_1(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::ILRBehaviour)o).ClassName;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_ClassName_1(ref object o, object v)
        {
            ((global::ILRBehaviour)o).ClassName = (System.String)v;
        }
        /// <summary>
        /// The value is taken from the slot at ptr_of_this_method and stored without freeing it.
        /// </summary>
        static StackObject* AssignFromStack_ClassName_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @ClassName = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), TypeFlags.Null);
            ((global::ILRBehaviour)o).ClassName = @ClassName;
            return ptr_of_this_method;
        }

        static object get_CacheParam_2(ref object o)
        {
            return ((global::ILRBehaviour)o).CacheParam;
        }
        static StackObject* CopyToStack_CacheParam_2(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::ILRBehaviour)o).CacheParam;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_CacheParam_2(ref object o, object v)
        {
            ((global::ILRBehaviour)o).CacheParam = (System.String)v;
        }
        /// <summary>
        /// Same conversion and store as ClassName, applied to CacheParam.
        /// </summary>
        static StackObject* AssignFromStack_CacheParam_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @CacheParam = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), TypeFlags.Null);
            ((global::ILRBehaviour)o).CacheParam = @CacheParam;
            return ptr_of_this_method;
        }


    }
}
