/*
 * Binds the public AnimationCurve field curve of Serialize.Curve for interpreted code. Register
 * pairs that field with a getter and a setter that take plain objects, and with a
 * CopyToStack/AssignFromStack pair that works on the interpreter's stack.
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
    /// Stateless; every accessor casts o to Serialize.Curve, so any other object throws
    /// InvalidCastException.
    /// </summary>
    unsafe class Serialize_Curve_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            Type type = typeof(global::Serialize.Curve);
            FieldInfo field;
            // The FieldInfo assigned here is reused by the two registrations that follow.
            app.RegisterCLRFieldGetter(field = type.GetField("curve", flag), get_curve_0);
            app.RegisterCLRFieldSetter(field, set_curve_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_curve_0, AssignFromStack_curve_0);
        }
        static object get_curve_0(ref object o)
        {
            return ((global::Serialize.Curve)o).curve;
        }

        /// <summary>
        /// Pushes the curve reference onto the interpreter stack through PushObject and returns the
        /// resulting pointer.
        /// </summary>
        static StackObject* CopyToStack_curve_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Serialize.Curve)o).curve;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// AnimationCurve is a class, so this stores the same curve instance the caller holds and
        /// does not copy it.
        /// </summary>
        static void set_curve_0(ref object o, object v)
        {
            ((global::Serialize.Curve)o).curve = (UnityEngine.AnimationCurve)v;
        }
        static StackObject* AssignFromStack_curve_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Converts the value at ptr_of_this_method with the AppDomain, checks it against
            // AnimationCurve and casts it.
            UnityEngine.AnimationCurve @curve = (UnityEngine.AnimationCurve)typeof(UnityEngine.AnimationCurve).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            ((global::Serialize.Curve)o).curve = curve;
            // The pointer comes back unchanged.
            return ptr_of_this_method;
        }
    }
}
