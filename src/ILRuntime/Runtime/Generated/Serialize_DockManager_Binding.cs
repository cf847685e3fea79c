/*
 * Exposes nine RectTransform[] fields of Serialize.DockManager to interpreted code: left and right
 * groups with Edge and Next variants, plus top, bottom and bottomBig. Register looks up each
 * public field declared on the type and gives the AppDomain four static accessors for it. Two of
 * them are a getter and a setter working on plain objects. The other two are a
 * CopyToStack/AssignFromStack pair that moves the array reference between the field and the
 * interpreter's stack. Every accessor casts o to DockManager, so passing any other object throws
 * InvalidCastException.
 */
using System;
using System.Reflection;
using ILRuntime.CLR.Utils;
using ILRuntime.Other;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    /// <summary>
    /// Holds no state of its own; each member works only on the object it is handed.
    /// </summary>
    unsafe class Serialize_DockManager_Binding
    {
        /// <summary>
        /// Makes 27 registrations in all, three per field, each keyed by that field's FieldInfo.
        /// </summary>
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // Only public fields declared directly on DockManager match; an inherited or private
            // field makes GetField return null.
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            Type type = typeof(global::Serialize.DockManager);
            FieldInfo field;
            // Assigning field inside the call lets the setter and binding lines below reuse the
            // same FieldInfo, so the three lines for one field must stay in this order.
            app.RegisterCLRFieldGetter(field = type.GetField("leftEdge", flag), get_leftEdge_0);
            app.RegisterCLRFieldSetter(field, set_leftEdge_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_leftEdge_0, AssignFromStack_leftEdge_0);
            app.RegisterCLRFieldGetter(field = type.GetField("left", flag), get_left_1);
            app.RegisterCLRFieldSetter(field, set_left_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_left_1, AssignFromStack_left_1);
            app.RegisterCLRFieldGetter(field = type.GetField("leftNext", flag), get_leftNext_2);
            app.RegisterCLRFieldSetter(field, set_leftNext_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_leftNext_2, AssignFromStack_leftNext_2);
            app.RegisterCLRFieldGetter(field = type.GetField("rightEdge", flag), get_rightEdge_3);
            app.RegisterCLRFieldSetter(field, set_rightEdge_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_rightEdge_3, AssignFromStack_rightEdge_3);
            app.RegisterCLRFieldGetter(field = type.GetField("right", flag), get_right_4);
            app.RegisterCLRFieldSetter(field, set_right_4);
            app.RegisterCLRFieldBinding(field, CopyToStack_right_4, AssignFromStack_right_4);
            app.RegisterCLRFieldGetter(field = type.GetField("rightNext", flag), get_rightNext_5);
            app.RegisterCLRFieldSetter(field, set_rightNext_5);
            app.RegisterCLRFieldBinding(field, CopyToStack_rightNext_5, AssignFromStack_rightNext_5);
            app.RegisterCLRFieldGetter(field = type.GetField("top", flag), get_top_6);
            app.RegisterCLRFieldSetter(field, set_top_6);
            app.RegisterCLRFieldBinding(field, CopyToStack_top_6, AssignFromStack_top_6);
            app.RegisterCLRFieldGetter(field = type.GetField("bottom", flag), get_bottom_7);
            app.RegisterCLRFieldSetter(field, set_bottom_7);
            app.RegisterCLRFieldBinding(field, CopyToStack_bottom_7, AssignFromStack_bottom_7);
            app.RegisterCLRFieldGetter(field = type.GetField("bottomBig", flag), get_bottomBig_8);
            app.RegisterCLRFieldSetter(field, set_bottomBig_8);
            app.RegisterCLRFieldBinding(field, CopyToStack_bottomBig_8, AssignFromStack_bottomBig_8);
        }
        /// <summary>
        /// Returns the stored array reference, or null when leftEdge holds none.
        /// </summary>
        static object get_leftEdge_0(ref object o)
        {
            return ((global::Serialize.DockManager)o).leftEdge;
        }
        /// <summary>
        /// Reads leftEdge and passes the reference to PushObject at __ret; the pointer PushObject
        /// returns goes straight back to the interpreter.
        /// </summary>
        static StackObject* CopyToStack_leftEdge_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Serialize.DockManager)o).leftEdge;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// Stores v as the array itself, not a copy. v must be a RectTransform[] or null; anything
        /// else throws InvalidCastException.
        /// </summary>
        static void set_leftEdge_0(ref object o, object v)
        {
            ((global::Serialize.DockManager)o).leftEdge = (UnityEngine.RectTransform[])v;
        }
        /// <summary>
        /// Takes the value in the slot at ptr_of_this_method, converts it with the interpreter's
        /// AppDomain and checks it with CheckCLRTypes for RectTransform[]. It then assigns it to
        /// leftEdge and returns the same slot pointer.
        /// </summary>
        static StackObject* AssignFromStack_leftEdge_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            UnityEngine.RectTransform[] @leftEdge = (UnityEngine.RectTransform[])typeof(UnityEngine.RectTransform[]).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            ((global::Serialize.DockManager)o).leftEdge = leftEdge;
            return ptr_of_this_method;
        }
        /// <summary>
        /// Same pattern as leftEdge: the array reference in left is returned as it is.
        /// </summary>
        static object get_left_1(ref object o)
        {
            return ((global::Serialize.DockManager)o).left;
        }
        /// <summary>
        /// Pushes left onto the interpreter stack through PushObject and returns the pointer from
        /// that call.
        /// </summary>
        static StackObject* CopyToStack_left_1(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Serialize.DockManager)o).left;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// Replaces the left reference; anyone still holding the old array keeps it, unaffected by
        /// this assignment.
        /// </summary>
        static void set_left_1(ref object o, object v)
        {
            ((global::Serialize.DockManager)o).left = (UnityEngine.RectTransform[])v;
        }
        /// <summary>
        /// Converts and checks the stack value as for leftEdge, then stores it in left.
        /// </summary>
        static StackObject* AssignFromStack_left_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            UnityEngine.RectTransform[] @left = (UnityEngine.RectTransform[])typeof(UnityEngine.RectTransform[]).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            ((global::Serialize.DockManager)o).left = left;
            return ptr_of_this_method;
        }
        /// <summary>
        /// Returns the leftNext reference, which may be null.
        /// </summary>
        static object get_leftNext_2(ref object o)
        {
            return ((global::Serialize.DockManager)o).leftNext;
        }
        /// <summary>
        /// Pushes leftNext at __ret and returns PushObject's pointer.
        /// </summary>
        static StackObject* CopyToStack_leftNext_2(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Serialize.DockManager)o).leftNext;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// A non-array v, or an array of another element type, throws InvalidCastException here.
        /// </summary>
        static void set_leftNext_2(ref object o, object v)
        {
            ((global::Serialize.DockManager)o).leftNext = (UnityEngine.RectTransform[])v;
        }
        /// <summary>
        /// Stores the checked stack value into leftNext and leaves the slot pointer unchanged.
        /// </summary>
        static StackObject* AssignFromStack_leftNext_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            UnityEngine.RectTransform[] @leftNext = (UnityEngine.RectTransform[])typeof(UnityEngine.RectTransform[]).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            ((global::Serialize.DockManager)o).leftNext = leftNext;
            return ptr_of_this_method;
        }
        /// <summary>
        /// Returns rightEdge without copying the array.
        /// </summary>
        static object get_rightEdge_3(ref object o)
        {
            return ((global::Serialize.DockManager)o).rightEdge;
        }
        /// <summary>
        /// Same push sequence as the left fields, applied to rightEdge.
        /// </summary>
        static StackObject* CopyToStack_rightEdge_3(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Serialize.DockManager)o).rightEdge;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// Assigns the same array instance; later edits to it are visible through rightEdge.
        /// </summary>
        static void set_rightEdge_3(ref object o, object v)
        {
            ((global::Serialize.DockManager)o).rightEdge = (UnityEngine.RectTransform[])v;
        }
        /// <summary>
        /// Writes the converted stack value to rightEdge and returns ptr_of_this_method as given.
        /// </summary>
        static StackObject* AssignFromStack_rightEdge_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            UnityEngine.RectTransform[] @rightEdge = (UnityEngine.RectTransform[])typeof(UnityEngine.RectTransform[]).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            ((global::Serialize.DockManager)o).rightEdge = rightEdge;
            return ptr_of_this_method;
        }
        /// <summary>
        /// Returns the right array reference.
        /// </summary>
        static object get_right_4(ref object o)
        {
            return ((global::Serialize.DockManager)o).right;
        }
        /// <summary>
        /// Pushes right onto the interpreter stack and returns the pointer PushObject yields.
        /// </summary>
        static StackObject* CopyToStack_right_4(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Serialize.DockManager)o).right;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// Casts v to RectTransform[]; a null v sets right to null.
        /// </summary>
        static void set_right_4(ref object o, object v)
        {
            ((global::Serialize.DockManager)o).right = (UnityEngine.RectTransform[])v;
        }
        /// <summary>
        /// Converts the slot with the AppDomain, checks it for RectTransform[] and assigns it to
        /// right.
        /// </summary>
        static StackObject* AssignFromStack_right_4(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            UnityEngine.RectTransform[] @right = (UnityEngine.RectTransform[])typeof(UnityEngine.RectTransform[]).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            ((global::Serialize.DockManager)o).right = right;
            return ptr_of_this_method;
        }
        /// <summary>
        /// Returns rightNext, or null when unset.
        /// </summary>
        static object get_rightNext_5(ref object o)
        {
            return ((global::Serialize.DockManager)o).rightNext;
        }
        /// <summary>
        /// Pushes the rightNext reference at __ret.
        /// </summary>
        static StackObject* CopyToStack_rightNext_5(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Serialize.DockManager)o).rightNext;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// Stores v into rightNext by reference.
        /// </summary>
        static void set_rightNext_5(ref object o, object v)
        {
            ((global::Serialize.DockManager)o).rightNext = (UnityEngine.RectTransform[])v;
        }
        /// <summary>
        /// Same conversion path as the other AssignFromStack methods, targeting rightNext.
        /// </summary>
        static StackObject* AssignFromStack_rightNext_5(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            UnityEngine.RectTransform[] @rightNext = (UnityEngine.RectTransform[])typeof(UnityEngine.RectTransform[]).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            ((global::Serialize.DockManager)o).rightNext = rightNext;
            return ptr_of_this_method;
        }
        /// <summary>
        /// Returns the top array reference.
        /// </summary>
        static object get_top_6(ref object o)
        {
            return ((global::Serialize.DockManager)o).top;
        }
        /// <summary>
        /// Pushes top through PushObject and returns the resulting pointer.
        /// </summary>
        static StackObject* CopyToStack_top_6(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Serialize.DockManager)o).top;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// Replaces top with the array in v, without copying it.
        /// </summary>
        static void set_top_6(ref object o, object v)
        {
            ((global::Serialize.DockManager)o).top = (UnityEngine.RectTransform[])v;
        }
        /// <summary>
        /// Assigns the checked stack value to top; the returned pointer is the one passed in.
        /// </summary>
        static StackObject* AssignFromStack_top_6(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            UnityEngine.RectTransform[] @top = (UnityEngine.RectTransform[])typeof(UnityEngine.RectTransform[]).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            ((global::Serialize.DockManager)o).top = top;
            return ptr_of_this_method;
        }
        /// <summary>
        /// Returns the bottom array reference.
        /// </summary>
        static object get_bottom_7(ref object o)
        {
            return ((global::Serialize.DockManager)o).bottom;
        }
        /// <summary>
        /// Pushes bottom onto the interpreter stack.
        /// </summary>
        static StackObject* CopyToStack_bottom_7(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Serialize.DockManager)o).bottom;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// Stores v into bottom; a wrong type throws InvalidCastException.
        /// </summary>
        static void set_bottom_7(ref object o, object v)
        {
            ((global::Serialize.DockManager)o).bottom = (UnityEngine.RectTransform[])v;
        }
        /// <summary>
        /// Converts the stack slot and writes it to bottom.
        /// </summary>
        static StackObject* AssignFromStack_bottom_7(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            UnityEngine.RectTransform[] @bottom = (UnityEngine.RectTransform[])typeof(UnityEngine.RectTransform[]).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            ((global::Serialize.DockManager)o).bottom = bottom;
            return ptr_of_this_method;
        }
        /// <summary>
        /// Returns bottomBig, the last of the nine bound fields.
        /// </summary>
        static object get_bottomBig_8(ref object o)
        {
            return ((global::Serialize.DockManager)o).bottomBig;
        }
        /// <summary>
        /// Pushes bottomBig at __ret and hands back PushObject's pointer.
        /// </summary>
        static StackObject* CopyToStack_bottomBig_8(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Serialize.DockManager)o).bottomBig;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// Stores the array reference from v into bottomBig.
        /// </summary>
        static void set_bottomBig_8(ref object o, object v)
        {
            ((global::Serialize.DockManager)o).bottomBig = (UnityEngine.RectTransform[])v;
        }
        /// <summary>
        /// Converts the value at ptr_of_this_method, checks it for RectTransform[] and assigns it
        /// to bottomBig, then returns the pointer unchanged.
        /// </summary>
        static StackObject* AssignFromStack_bottomBig_8(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            UnityEngine.RectTransform[] @bottomBig = (UnityEngine.RectTransform[])typeof(UnityEngine.RectTransform[]).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            ((global::Serialize.DockManager)o).bottomBig = bottomBig;
            return ptr_of_this_method;
        }
    }
}
