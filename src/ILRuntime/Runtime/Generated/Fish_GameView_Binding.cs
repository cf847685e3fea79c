/*
 * Lets interpreted scripts read and write the three Transform fields of Fish.GameView. Register
 * looks up each field by reflection and gives the AppDomain four delegates for it. The getter and
 * setter pass the value as a boxed object. The stack pair moves the value directly between the
 * field and the interpreter's evaluation stack. Every delegate casts the target instance `o` to
 * Fish.GameView, so a target of another type throws InvalidCastException.
 */
using System;
using System.Reflection;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using AutoList = ILRuntime.Other.UncheckedList<object>;

namespace ILRuntime.Runtime.Generated
{
    class Fish_GameView_Binding
    {
        public static unsafe void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly limits the lookup to fields declared on Fish.GameView itself, so a
            // field inherited from a base class would not be found and GetField would return null.
            // Instance is the flag that matches these instance fields.
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            FieldInfo field;
            var type = typeof(Fish.GameView);
            // The one `field` variable is reused, so each group of three registrations belongs to
            // the GetField call just above it.
            field = type.GetField("fishRoot", flag);
            app.RegisterCLRFieldGetter(field, get_fishRoot_0);
            app.RegisterCLRFieldSetter(field, set_fishRoot_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_fishRoot_0, AssignFromStack_fishRoot_0);
            field = type.GetField("bulletRoot", flag);
            app.RegisterCLRFieldGetter(field, get_bulletRoot_1);
            app.RegisterCLRFieldSetter(field, set_bulletRoot_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_bulletRoot_1, AssignFromStack_bulletRoot_1);
            field = type.GetField("lockRoot", flag);
            app.RegisterCLRFieldGetter(field, get_lockRoot_2);
            app.RegisterCLRFieldSetter(field, set_lockRoot_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_lockRoot_2, AssignFromStack_lockRoot_2);
        }

        /// <summary>
        /// Object-based read: returns the Transform reference held by the cast instance.
        /// </summary>
        static object get_fishRoot_0(ref object o)
        {
            return ((Fish.GameView)o).fishRoot;
        }

        /// <summary>
        /// Stack read: PushObject writes the Transform reference at `__ret`, keeping the object
        /// itself in `__mStack`, and its returned pointer becomes the new stack top handed back to
        /// the interpreter.
        /// </summary>
        static unsafe StackObject* CopyToStack_fishRoot_0(ref object o, ILIntepreter __intp, StackObject* __ret, AutoList __mStack)
        {
            var result_of_this_method = ((Fish.GameView)o).fishRoot;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// A null `v` passes the reference cast and clears the field. Any `v` that is not a
        /// Transform throws InvalidCastException.
        /// </summary>
        static void set_fishRoot_0(ref object o, object v)
        {
            ((Fish.GameView)o).fishRoot = (UnityEngine.Transform)v;
        }

        /// <summary>
        /// Stack write: StackObject.ToObject resolves the slot into an object, using `__mStack` for
        /// reference values. CheckCLRTypes then adapts it to Transform before the cast.
        /// </summary>
        static unsafe StackObject* AssignFromStack_fishRoot_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, AutoList __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            UnityEngine.Transform @fishRoot = (UnityEngine.Transform)typeof(UnityEngine.Transform).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.GameView)o).fishRoot = @fishRoot;
            // The pointer comes back unchanged, so this method does not move the stack top itself.
            return ptr_of_this_method;
        }

        /// <summary>
        /// Same pattern as fishRoot, applied to bulletRoot.
        /// </summary>
        static object get_bulletRoot_1(ref object o)
        {
            return ((Fish.GameView)o).bulletRoot;
        }

        /// <summary>
        /// Pushes the bulletRoot reference through `__mStack` and returns the new top from
        /// PushObject.
        /// </summary>
        static unsafe StackObject* CopyToStack_bulletRoot_1(ref object o, ILIntepreter __intp, StackObject* __ret, AutoList __mStack)
        {
            var result_of_this_method = ((Fish.GameView)o).bulletRoot;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Null clears bulletRoot, and a non-Transform value throws on the cast.
        /// </summary>
        static void set_bulletRoot_1(ref object o, object v)
        {
            ((Fish.GameView)o).bulletRoot = (UnityEngine.Transform)v;
        }

        /// <summary>
        /// Converts the slot to a Transform the same way as the fishRoot version and returns the
        /// pointer untouched.
        /// </summary>
        static unsafe StackObject* AssignFromStack_bulletRoot_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, AutoList __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            UnityEngine.Transform @bulletRoot = (UnityEngine.Transform)typeof(UnityEngine.Transform).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.GameView)o).bulletRoot = @bulletRoot;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Same pattern again for lockRoot, the third registered field.
        /// </summary>
        static object get_lockRoot_2(ref object o)
        {
            return ((Fish.GameView)o).lockRoot;
        }

        /// <summary>
        /// Pushes the lockRoot reference and returns PushObject's new stack top.
        /// </summary>
        static unsafe StackObject* CopyToStack_lockRoot_2(ref object o, ILIntepreter __intp, StackObject* __ret, AutoList __mStack)
        {
            var result_of_this_method = ((Fish.GameView)o).lockRoot;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Null clears lockRoot, and a non-Transform value throws on the cast.
        /// </summary>
        static void set_lockRoot_2(ref object o, object v)
        {
            ((Fish.GameView)o).lockRoot = (UnityEngine.Transform)v;
        }

        /// <summary>
        /// Resolves and checks the slot value as a Transform, stores it in lockRoot, and leaves the
        /// stack pointer as it was.
        /// </summary>
        static unsafe StackObject* AssignFromStack_lockRoot_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, AutoList __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            UnityEngine.Transform @lockRoot = (UnityEngine.Transform)typeof(UnityEngine.Transform).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.GameView)o).lockRoot = @lockRoot;
            return ptr_of_this_method;
        }


    }
}
