/*
 * Binds six fields of Serialize.LoopFlash for interpreted script code: two AnimationCurve fields,
 * an Image array, two ints and a float. Register pairs each field with a boxed getter/setter and
 * registers a stack binding for it. The ints are copied inline into interpreter stack slots as
 * ObjectTypes.Integer. Curve and image values travel as object references through the managed list
 * __mStack. The numeric suffix on each handler name matches the position of its field in Register,
 * from 0 to 5.
 */
using System;
using System.Reflection;
using ILRuntime.Runtime;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Other;
using ILRuntime.Runtime.Generated;

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class Serialize_LoopFlash_Binding
    {
        /// <summary>
        /// Each block fetches the field with the same flags. It then registers the reflection-style
        /// getter and setter, and after them the stack pair the interpreter uses for direct field
        /// access.
        /// </summary>
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            FieldInfo field;
            Type type = typeof(global::Serialize.LoopFlash);

            // Handler names tie each field to its own delegates. If a field is renamed in
            // LoopFlash, the string given to GetField must change to match it.
            field = type.GetField("curve1", flag);
            app.RegisterCLRFieldGetter(field, get_curve1_0);
            app.RegisterCLRFieldSetter(field, set_curve1_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_curve1_0, AssignFromStack_curve1_0);

            field = type.GetField("loop", flag);
            app.RegisterCLRFieldGetter(field, get_loop_1);
            app.RegisterCLRFieldSetter(field, set_loop_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_loop_1, AssignFromStack_loop_1);

            field = type.GetField("seconds", flag);
            app.RegisterCLRFieldGetter(field, get_seconds_2);
            app.RegisterCLRFieldSetter(field, set_seconds_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_seconds_2, AssignFromStack_seconds_2);

            field = type.GetField("imgs", flag);
            app.RegisterCLRFieldGetter(field, get_imgs_3);
            app.RegisterCLRFieldSetter(field, set_imgs_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_imgs_3, AssignFromStack_imgs_3);

            field = type.GetField("curve2", flag);
            app.RegisterCLRFieldGetter(field, get_curve2_4);
            app.RegisterCLRFieldSetter(field, set_curve2_4);
            app.RegisterCLRFieldBinding(field, CopyToStack_curve2_4, AssignFromStack_curve2_4);

            field = type.GetField("length", flag);
            app.RegisterCLRFieldGetter(field, get_length_5);
            app.RegisterCLRFieldSetter(field, set_length_5);
            app.RegisterCLRFieldBinding(field, CopyToStack_length_5, AssignFromStack_length_5);


        }

        static object get_curve1_0(ref object o)
        {
            return ((global::Serialize.LoopFlash)o).curve1;
        }

        /// <summary>
        /// The curve object is pushed into __mStack by reference, not copied. Script code and
        /// native code then share the same AnimationCurve instance.
        /// </summary>
        static StackObject* CopyToStack_curve1_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Serialize.LoopFlash)o).curve1;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// A cast to AnimationCurve accepts null but throws InvalidCastException for any other
        /// object type.
        /// </summary>
        static void set_curve1_0(ref object o, object v)
        {
            ((global::Serialize.LoopFlash)o).curve1 = (UnityEngine.AnimationCurve)v;
        }

        /// <summary>
        /// The object read from the slot passes through CheckCLRTypes for AnimationCurve before the
        /// cast. The pointer is returned unchanged because no slot is consumed.
        /// </summary>
        static StackObject* AssignFromStack_curve1_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            UnityEngine.AnimationCurve @curve1 = (UnityEngine.AnimationCurve)typeof(UnityEngine.AnimationCurve).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Serialize.LoopFlash)o).curve1 = curve1;
            return ptr_of_this_method;
        }

        static object get_loop_1(ref object o)
        {
            return ((global::Serialize.LoopFlash)o).loop;
        }

        /// <summary>
        /// The loop int is stored inline: the slot is tagged Integer and holds the value itself,
        /// and the next slot, __ret + 1, is returned.
        /// </summary>
        static StackObject* CopyToStack_loop_1(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Serialize.LoopFlash)o).loop;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        /// <summary>
        /// Unboxing requires a boxed int exactly, so a boxed float or long throws rather than
        /// converting.
        /// </summary>
        static void set_loop_1(ref object o, object v)
        {
            ((global::Serialize.LoopFlash)o).loop = (System.Int32)v;
        }

        /// <summary>
        /// The value is taken from the slot's Value with no tag check, on the assumption that the
        /// interpreter placed an int there.
        /// </summary>
        static StackObject* AssignFromStack_loop_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @loop = ptr_of_this_method->Value;
            ((global::Serialize.LoopFlash)o).loop = loop;
            return ptr_of_this_method;
        }

        static object get_seconds_2(ref object o)
        {
            return ((global::Serialize.LoopFlash)o).seconds;
        }

        /// <summary>
        /// Unboxing to float needs a boxed float exactly. A boxed double such as 1.5 throws
        /// InvalidCastException; it is not narrowed.
        /// </summary>
        static void set_seconds_2(ref object o, object v)
        {
            ((global::Serialize.LoopFlash)o).seconds = (System.Single)v;
        }

        static object get_imgs_3(ref object o)
        {
            return ((global::Serialize.LoopFlash)o).imgs;
        }

        /// <summary>
        /// The Image array reference goes into __mStack, so script code that changes an element
        /// changes the array the component holds.
        /// </summary>
        static StackObject* CopyToStack_imgs_3(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Serialize.LoopFlash)o).imgs;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// A null array is accepted; any object that is not an Image array throws
        /// InvalidCastException.
        /// </summary>
        static void set_imgs_3(ref object o, object v)
        {
            ((global::Serialize.LoopFlash)o).imgs = (UnityEngine.UI.Image[])v;
        }

        /// <summary>
        /// The array passes through CheckCLRTypes for Image[] before the cast and is assigned by
        /// reference, so no elements are copied.
        /// </summary>
        static StackObject* AssignFromStack_imgs_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            UnityEngine.UI.Image[] @imgs = (UnityEngine.UI.Image[])typeof(UnityEngine.UI.Image[]).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Serialize.LoopFlash)o).imgs = imgs;
            return ptr_of_this_method;
        }

        static object get_curve2_4(ref object o)
        {
            return ((global::Serialize.LoopFlash)o).curve2;
        }

        /// <summary>
        /// curve2 is handled exactly like curve1, by reference through PushObject, and is
        /// independent of it.
        /// </summary>
        static StackObject* CopyToStack_curve2_4(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Serialize.LoopFlash)o).curve2;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_curve2_4(ref object o, object v)
        {
            ((global::Serialize.LoopFlash)o).curve2 = (UnityEngine.AnimationCurve)v;
        }

        /// <summary>
        /// The same CheckCLRTypes-then-cast step as curve1 applies, and the unchanged pointer is
        /// returned.
        /// </summary>
        static StackObject* AssignFromStack_curve2_4(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            UnityEngine.AnimationCurve @curve2 = (UnityEngine.AnimationCurve)typeof(UnityEngine.AnimationCurve).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Serialize.LoopFlash)o).curve2 = curve2;
            return ptr_of_this_method;
        }

        static object get_length_5(ref object o)
        {
            return ((global::Serialize.LoopFlash)o).length;
        }

        /// <summary>
        /// length is written inline as an Integer slot, and the method advances by one slot.
        /// </summary>
        static StackObject* CopyToStack_length_5(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Serialize.LoopFlash)o).length;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        /// <summary>
        /// Unboxing requires a boxed int. null or another numeric box throws.
        /// </summary>
        static void set_length_5(ref object o, object v)
        {
            ((global::Serialize.LoopFlash)o).length = (System.Int32)v;
        }

        /// <summary>
        /// The slot's Value is stored into length directly, so a Value of 7 sets length to 7.
        /// </summary>
        static StackObject* AssignFromStack_length_5(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @length = ptr_of_this_method->Value;
            ((global::Serialize.LoopFlash)o).length = length;
            return ptr_of_this_method;
        }


    }
}
