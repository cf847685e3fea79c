/*
 * Lets interpreted ILRuntime scripts read and write six static fields of Fish.UI: three floats
 * named leftSpace, rightSpace and topSpace, two Transforms and a Camera. Register looks up each
 * field by name and registers a getter and setter that work with plain objects. It also registers
 * a pair of stack routines that move the value directly between the field and an interpreter stack
 * slot. Every accessor ignores its ref object o argument, because the fields are static. The
 * reference-typed fields go through PushObject and CheckCLRTypes on the stack path.
 */
using System;
using System.Reflection;
using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using ILRuntime.Other;
using ILRuntime.CLR.Utils;

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class Fish_UI_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly restricts the lookup to fields declared on Fish.UI itself, so GetField
            // returns null for a field that only a base type declares.
            BindingFlags flag = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            FieldInfo field;
            Type type = typeof(Fish.UI);

            // Each field gets the same three registrations: a getter, a setter and the stack
            // copy/assign pair.
            field = type.GetField("leftSpace", flag);
            app.RegisterCLRFieldGetter(field, get_leftSpace_0);
            app.RegisterCLRFieldSetter(field, set_leftSpace_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_leftSpace_0, AssignFromStack_leftSpace_0);
            field = type.GetField("rightSpace", flag);
            app.RegisterCLRFieldGetter(field, get_rightSpace_1);
            app.RegisterCLRFieldSetter(field, set_rightSpace_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_rightSpace_1, AssignFromStack_rightSpace_1);
            field = type.GetField("canvas", flag);
            app.RegisterCLRFieldGetter(field, get_canvas_2);
            app.RegisterCLRFieldSetter(field, set_canvas_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_canvas_2, AssignFromStack_canvas_2);
            field = type.GetField("view", flag);
            app.RegisterCLRFieldGetter(field, get_view_3);
            app.RegisterCLRFieldSetter(field, set_view_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_view_3, AssignFromStack_view_3);
            field = type.GetField("topSpace", flag);
            app.RegisterCLRFieldGetter(field, get_topSpace_4);
            app.RegisterCLRFieldSetter(field, set_topSpace_4);
            app.RegisterCLRFieldBinding(field, CopyToStack_topSpace_4, AssignFromStack_topSpace_4);
            field = type.GetField("perspectiveCamera", flag);
            app.RegisterCLRFieldGetter(field, get_perspectiveCamera_5);
            app.RegisterCLRFieldSetter(field, set_perspectiveCamera_5);
            app.RegisterCLRFieldBinding(field, CopyToStack_perspectiveCamera_5, AssignFromStack_perspectiveCamera_5);


        }



        static object get_leftSpace_0(ref object o)
        {
            // Returning the float as object boxes it, so every read allocates a new box.
            return Fish.UI.leftSpace;
        }

        static void set_leftSpace_0(ref object o, object v)
        {
            // Unboxing with (float) needs v to be a boxed float exactly; a boxed double or int
            // throws InvalidCastException rather than converting.
            Fish.UI.leftSpace = (float)v;
        }

        static object get_rightSpace_1(ref object o)
        {
            return Fish.UI.rightSpace;
        }

        static void set_rightSpace_1(ref object o, object v)
        {
            // The same unboxing rule applies: v must be a boxed float.
            Fish.UI.rightSpace = (float)v;
        }

        static object get_canvas_2(ref object o)
        {
            return Fish.UI.canvas;
        }

        static StackObject* CopyToStack_canvas_2(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = Fish.UI.canvas;
            // PushObject writes the Transform reference into the slot at __ret through the shared
            // object list and returns the next free slot.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_canvas_2(ref object o, object v)
        {
            // A plain cast: null is stored as is, and an object of any other type throws
            // InvalidCastException.
            Fish.UI.canvas = (UnityEngine.Transform)v;
        }

        static StackObject* AssignFromStack_canvas_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The value comes from the slot the interpreter passes in; once it is converted
            // through CheckCLRTypes, it replaces the static field.
            Fish.UI.canvas = (UnityEngine.Transform)typeof(UnityEngine.Transform).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            // The pointer is handed back unchanged, because nothing is pushed or popped here.
            return ptr_of_this_method;
        }

        static object get_view_3(ref object o)
        {
            return Fish.UI.view;
        }

        static StackObject* CopyToStack_view_3(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = Fish.UI.view;
            // Same push path as canvas: the reference goes into the object list and the next slot
            // pointer is returned.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_view_3(ref object o, object v)
        {
            Fish.UI.view = (UnityEngine.Transform)v;
        }

        static StackObject* AssignFromStack_view_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The incoming slot is converted to a Transform and assigned, and the slot is left as
            // it was.
            Fish.UI.view = (UnityEngine.Transform)typeof(UnityEngine.Transform).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            return ptr_of_this_method;
        }

        static object get_topSpace_4(ref object o)
        {
            return Fish.UI.topSpace;
        }

        static void set_topSpace_4(ref object o, object v)
        {
            // Like leftSpace, topSpace accepts only a boxed float; other numeric boxes throw
            // InvalidCastException.
            Fish.UI.topSpace = (float)v;
        }

        static object get_perspectiveCamera_5(ref object o)
        {
            return Fish.UI.perspectiveCamera;
        }

        static StackObject* CopyToStack_perspectiveCamera_5(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = Fish.UI.perspectiveCamera;
            // The Camera reference is pushed at __ret, and the pointer returned is one slot
            // higher.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_perspectiveCamera_5(ref object o, object v)
        {
            // A null v clears the camera field, and an object that is not a Camera throws
            // InvalidCastException.
            Fish.UI.perspectiveCamera = (UnityEngine.Camera)v;
        }

        static StackObject* AssignFromStack_perspectiveCamera_5(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The stack value is resolved through __mStack and converted for UnityEngine.Camera
            // before it is cast and stored.
            Fish.UI.perspectiveCamera = (UnityEngine.Camera)typeof(UnityEngine.Camera).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            return ptr_of_this_method;
        }


    }
}
