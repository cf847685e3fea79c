/*
 * Lets interpreted script code reach members of two host-side types through ILRuntime's AppDomain.
 * MonoBehaviourEvent_Binding covers ten delegate fields on MonoBehaviourEvent, each handled by
 * four static helpers: a boxed getter and setter, and a pair that reads or writes the field
 * directly on the interpreter's evaluation stack. Newtonsoft_Json_JsonConvert_Binding redirects
 * calls to the one-argument JsonConvert.SerializeObject overload to a stack-level handler. Each
 * class's Register must run against an AppDomain before script code touches these members. The
 * helpers keep no state of their own: each call works only on the object, stack pointers and
 * managed stack list it is handed.
 */
using System;
using System.Reflection;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Other;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    /// <summary>
    /// Holds the field accessors for MonoBehaviourEvent. The class is unsafe because the stack
    /// helpers take and return raw StackObject pointers. Each helper name ends in the index of its
    /// field (0 to 9), so fields with the same shape still get distinct method names.
    /// </summary>
    unsafe class MonoBehaviourEvent_Binding
    {
        /// <summary>
        /// Looks up each of the ten fields by name and registers four accessors for it with the
        /// AppDomain. The getter and setter take and return boxed objects, while the binding pair
        /// moves values straight between the field and interpreter stack slots.
        /// </summary>
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly limits the lookups to fields declared on MonoBehaviourEvent itself, not
            // inherited ones. Public means a non-public field of the same name is not found.
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            Type type = typeof(global::MonoBehaviourEvent);
            FieldInfo field;

            // Every block below repeats this pattern: one field name, then getter, setter, and a
            // CopyToStack/AssignFromStack pair, all with the same index suffix. Adding a field
            // means adding a block here plus its four helpers.
            field = type.GetField("OnPointerDownCallback", flag);
            app.RegisterCLRFieldGetter(field, get_OnPointerDownCallback_0);
            app.RegisterCLRFieldSetter(field, set_OnPointerDownCallback_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_OnPointerDownCallback_0, AssignFromStack_OnPointerDownCallback_0);

            field = type.GetField("OnPointerUpCallback", flag);
            app.RegisterCLRFieldGetter(field, get_OnPointerUpCallback_1);
            app.RegisterCLRFieldSetter(field, set_OnPointerUpCallback_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_OnPointerUpCallback_1, AssignFromStack_OnPointerUpCallback_1);

            field = type.GetField("OnDragCallback", flag);
            app.RegisterCLRFieldGetter(field, get_OnDragCallback_2);
            app.RegisterCLRFieldSetter(field, set_OnDragCallback_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_OnDragCallback_2, AssignFromStack_OnDragCallback_2);

            field = type.GetField("OnPointerExitCallback", flag);
            app.RegisterCLRFieldGetter(field, get_OnPointerExitCallback_3);
            app.RegisterCLRFieldSetter(field, set_OnPointerExitCallback_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_OnPointerExitCallback_3, AssignFromStack_OnPointerExitCallback_3);

            field = type.GetField("OnBeginDragCallback", flag);
            app.RegisterCLRFieldGetter(field, get_OnBeginDragCallback_4);
            app.RegisterCLRFieldSetter(field, set_OnBeginDragCallback_4);
            app.RegisterCLRFieldBinding(field, CopyToStack_OnBeginDragCallback_4, AssignFromStack_OnBeginDragCallback_4);

            field = type.GetField("OnEndDragCallback", flag);
            app.RegisterCLRFieldGetter(field, get_OnEndDragCallback_5);
            app.RegisterCLRFieldSetter(field, set_OnEndDragCallback_5);
            app.RegisterCLRFieldBinding(field, CopyToStack_OnEndDragCallback_5, AssignFromStack_OnEndDragCallback_5);

            field = type.GetField("OnPointerClickCallback", flag);
            app.RegisterCLRFieldGetter(field, get_OnPointerClickCallback_6);
            app.RegisterCLRFieldSetter(field, set_OnPointerClickCallback_6);
            app.RegisterCLRFieldBinding(field, CopyToStack_OnPointerClickCallback_6, AssignFromStack_OnPointerClickCallback_6);

            // This field and the two that follow hold different delegate types (Collision2D,
            // Collider, Collider2D), unlike the seven PointerEventData callbacks above. Their
            // setters and stack assigners therefore cast to those types instead.
            field = type.GetField("OnCollisionEnter2DCallback", flag);
            app.RegisterCLRFieldGetter(field, get_OnCollisionEnter2DCallback_7);
            app.RegisterCLRFieldSetter(field, set_OnCollisionEnter2DCallback_7);
            app.RegisterCLRFieldBinding(field, CopyToStack_OnCollisionEnter2DCallback_7, AssignFromStack_OnCollisionEnter2DCallback_7);

            // Collider-based, the 3D counterpart of the Collider2D field registered next.
            field = type.GetField("OnTriggerEnterCallback", flag);
            app.RegisterCLRFieldGetter(field, get_OnTriggerEnterCallback_8);
            app.RegisterCLRFieldSetter(field, set_OnTriggerEnterCallback_8);
            app.RegisterCLRFieldBinding(field, CopyToStack_OnTriggerEnterCallback_8, AssignFromStack_OnTriggerEnterCallback_8);

            field = type.GetField("OnTriggerEnter2DCallback", flag);
            app.RegisterCLRFieldGetter(field, get_OnTriggerEnter2DCallback_9);
            app.RegisterCLRFieldSetter(field, set_OnTriggerEnter2DCallback_9);
            app.RegisterCLRFieldBinding(field, CopyToStack_OnTriggerEnter2DCallback_9, AssignFromStack_OnTriggerEnter2DCallback_9);

        }

        /// <summary>
        /// Boxed read. The cast throws InvalidCastException if o is not a MonoBehaviourEvent. A
        /// field that was never assigned comes back as null.
        /// </summary>
        static object get_OnPointerDownCallback_0(ref object o)
        {
            return ((global::MonoBehaviourEvent)o).OnPointerDownCallback;
        }

        /// <summary>
        /// Stack-level read. Instead of returning a boxed value, it writes the field's current
        /// delegate into the slot at __ret.
        /// </summary>
        static StackObject* CopyToStack_OnPointerDownCallback_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::MonoBehaviourEvent)o).OnPointerDownCallback;
            // Reference values go through __mStack, the managed list that holds objects for the
            // stack. The pointer PushObject returns is handed straight back to the interpreter.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Boxed write. The direct cast accepts null, which clears the callback, and throws if v is
        /// some other delegate type. Unlike the stack assigner, no CheckCLRTypes conversion runs
        /// here.
        /// </summary>
        static void set_OnPointerDownCallback_0(ref object o, object v)
        {
            ((global::MonoBehaviourEvent)o).OnPointerDownCallback = (System.Action<UnityEngine.EventSystems.PointerEventData>)v;
        }

        /// <summary>
        /// Stack-level write. It reads the value in the slot at ptr_of_this_method, converts it to
        /// the field's delegate type and stores it on o.
        /// </summary>
        static StackObject* AssignFromStack_OnPointerDownCallback_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // StackObject.ToObject resolves the slot with help from the domain and __mStack. The
            // IsDelegate flag tells CheckCLRTypes that the target is a delegate type before the
            // result is cast to Action<PointerEventData>. If the converted value is not that type,
            // the cast throws and the field is left unchanged.
            System.Action<UnityEngine.EventSystems.PointerEventData> @OnPointerDownCallback = (System.Action<UnityEngine.EventSystems.PointerEventData>)typeof(System.Action<UnityEngine.EventSystems.PointerEventData>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), ILRuntime.CLR.Utils.Extensions.TypeFlags.IsDelegate);
            ((global::MonoBehaviourEvent)o).OnPointerDownCallback = @OnPointerDownCallback;
            // Hands back the same pointer it received, and nothing is freed here, so the caller
            // decides how the stack is unwound.
            return ptr_of_this_method;
        }

        /// <summary>
        /// Same boxed read as index 0, for the pointer-up field.
        /// </summary>
        static object get_OnPointerUpCallback_1(ref object o)
        {
            return ((global::MonoBehaviourEvent)o).OnPointerUpCallback;
        }

        /// <summary>
        /// Pushes the pointer-up delegate the same way CopyToStack_OnPointerDownCallback_0 does.
        /// </summary>
        static StackObject* CopyToStack_OnPointerUpCallback_1(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::MonoBehaviourEvent)o).OnPointerUpCallback;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Null clears the field. A value that is not an Action&lt;PointerEventData&gt; throws
        /// InvalidCastException.
        /// </summary>
        static void set_OnPointerUpCallback_1(ref object o, object v)
        {
            ((global::MonoBehaviourEvent)o).OnPointerUpCallback = (System.Action<UnityEngine.EventSystems.PointerEventData>)v;
        }

        /// <summary>
        /// Same convert-then-store sequence as index 0. The incoming pointer is returned untouched.
        /// </summary>
        static StackObject* AssignFromStack_OnPointerUpCallback_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Action<UnityEngine.EventSystems.PointerEventData> @OnPointerUpCallback = (System.Action<UnityEngine.EventSystems.PointerEventData>)typeof(System.Action<UnityEngine.EventSystems.PointerEventData>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), ILRuntime.CLR.Utils.Extensions.TypeFlags.IsDelegate);
            ((global::MonoBehaviourEvent)o).OnPointerUpCallback = @OnPointerUpCallback;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Indices 2 through 6 repeat the index 0 helpers exactly, differing only in the field they
        /// touch.
        /// </summary>
        static object get_OnDragCallback_2(ref object o)
        {
            return ((global::MonoBehaviourEvent)o).OnDragCallback;
        }

        static StackObject* CopyToStack_OnDragCallback_2(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::MonoBehaviourEvent)o).OnDragCallback;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_OnDragCallback_2(ref object o, object v)
        {
            ((global::MonoBehaviourEvent)o).OnDragCallback = (System.Action<UnityEngine.EventSystems.PointerEventData>)v;
        }

        /// <summary>
        /// The drag callback is converted with the IsDelegate flag and stored, and
        /// ptr_of_this_method is returned as is.
        /// </summary>
        static StackObject* AssignFromStack_OnDragCallback_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Action<UnityEngine.EventSystems.PointerEventData> @OnDragCallback = (System.Action<UnityEngine.EventSystems.PointerEventData>)typeof(System.Action<UnityEngine.EventSystems.PointerEventData>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), ILRuntime.CLR.Utils.Extensions.TypeFlags.IsDelegate);
            ((global::MonoBehaviourEvent)o).OnDragCallback = @OnDragCallback;
            return ptr_of_this_method;
        }

        static object get_OnPointerExitCallback_3(ref object o)
        {
            return ((global::MonoBehaviourEvent)o).OnPointerExitCallback;
        }

        static StackObject* CopyToStack_OnPointerExitCallback_3(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::MonoBehaviourEvent)o).OnPointerExitCallback;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_OnPointerExitCallback_3(ref object o, object v)
        {
            ((global::MonoBehaviourEvent)o).OnPointerExitCallback = (System.Action<UnityEngine.EventSystems.PointerEventData>)v;
        }

        static StackObject* AssignFromStack_OnPointerExitCallback_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Action<UnityEngine.EventSystems.PointerEventData> @OnPointerExitCallback = (System.Action<UnityEngine.EventSystems.PointerEventData>)typeof(System.Action<UnityEngine.EventSystems.PointerEventData>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), ILRuntime.CLR.Utils.Extensions.TypeFlags.IsDelegate);
            ((global::MonoBehaviourEvent)o).OnPointerExitCallback = @OnPointerExitCallback;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Begin-drag field. Its helpers and those for end-drag (5) and click (6) behave like index
        /// 0.
        /// </summary>
        static object get_OnBeginDragCallback_4(ref object o)
        {
            return ((global::MonoBehaviourEvent)o).OnBeginDragCallback;
        }

        static StackObject* CopyToStack_OnBeginDragCallback_4(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::MonoBehaviourEvent)o).OnBeginDragCallback;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_OnBeginDragCallback_4(ref object o, object v)
        {
            ((global::MonoBehaviourEvent)o).OnBeginDragCallback = (System.Action<UnityEngine.EventSystems.PointerEventData>)v;
        }

        static StackObject* AssignFromStack_OnBeginDragCallback_4(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Action<UnityEngine.EventSystems.PointerEventData> @OnBeginDragCallback = (System.Action<UnityEngine.EventSystems.PointerEventData>)typeof(System.Action<UnityEngine.EventSystems.PointerEventData>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), ILRuntime.CLR.Utils.Extensions.TypeFlags.IsDelegate);
            ((global::MonoBehaviourEvent)o).OnBeginDragCallback = @OnBeginDragCallback;
            return ptr_of_this_method;
        }

        static object get_OnEndDragCallback_5(ref object o)
        {
            return ((global::MonoBehaviourEvent)o).OnEndDragCallback;
        }

        static StackObject* CopyToStack_OnEndDragCallback_5(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::MonoBehaviourEvent)o).OnEndDragCallback;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_OnEndDragCallback_5(ref object o, object v)
        {
            ((global::MonoBehaviourEvent)o).OnEndDragCallback = (System.Action<UnityEngine.EventSystems.PointerEventData>)v;
        }

        static StackObject* AssignFromStack_OnEndDragCallback_5(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Action<UnityEngine.EventSystems.PointerEventData> @OnEndDragCallback = (System.Action<UnityEngine.EventSystems.PointerEventData>)typeof(System.Action<UnityEngine.EventSystems.PointerEventData>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), ILRuntime.CLR.Utils.Extensions.TypeFlags.IsDelegate);
            ((global::MonoBehaviourEvent)o).OnEndDragCallback = @OnEndDragCallback;
            return ptr_of_this_method;
        }

        static object get_OnPointerClickCallback_6(ref object o)
        {
            return ((global::MonoBehaviourEvent)o).OnPointerClickCallback;
        }

        static StackObject* CopyToStack_OnPointerClickCallback_6(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::MonoBehaviourEvent)o).OnPointerClickCallback;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_OnPointerClickCallback_6(ref object o, object v)
        {
            ((global::MonoBehaviourEvent)o).OnPointerClickCallback = (System.Action<UnityEngine.EventSystems.PointerEventData>)v;
        }

        /// <summary>
        /// Last of the PointerEventData assigners. After this point the delegate parameter types
        /// change.
        /// </summary>
        static StackObject* AssignFromStack_OnPointerClickCallback_6(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Action<UnityEngine.EventSystems.PointerEventData> @OnPointerClickCallback = (System.Action<UnityEngine.EventSystems.PointerEventData>)typeof(System.Action<UnityEngine.EventSystems.PointerEventData>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), ILRuntime.CLR.Utils.Extensions.TypeFlags.IsDelegate);
            ((global::MonoBehaviourEvent)o).OnPointerClickCallback = @OnPointerClickCallback;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Index 7 returns an Action&lt;Collision2D&gt;, not a PointerEventData callback.
        /// </summary>
        static object get_OnCollisionEnter2DCallback_7(ref object o)
        {
            return ((global::MonoBehaviourEvent)o).OnCollisionEnter2DCallback;
        }

        static StackObject* CopyToStack_OnCollisionEnter2DCallback_7(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::MonoBehaviourEvent)o).OnCollisionEnter2DCallback;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Casts to Action&lt;Collision2D&gt;. Passing one of the PointerEventData callbacks here
        /// would throw.
        /// </summary>
        static void set_OnCollisionEnter2DCallback_7(ref object o, object v)
        {
            ((global::MonoBehaviourEvent)o).OnCollisionEnter2DCallback = (System.Action<UnityEngine.Collision2D>)v;
        }

        /// <summary>
        /// CheckCLRTypes targets Action&lt;Collision2D&gt; here, so the conversion is keyed to the
        /// Collision2D parameter type.
        /// </summary>
        static StackObject* AssignFromStack_OnCollisionEnter2DCallback_7(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Action<UnityEngine.Collision2D> @OnCollisionEnter2DCallback = (System.Action<UnityEngine.Collision2D>)typeof(System.Action<UnityEngine.Collision2D>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), ILRuntime.CLR.Utils.Extensions.TypeFlags.IsDelegate);
            ((global::MonoBehaviourEvent)o).OnCollisionEnter2DCallback = @OnCollisionEnter2DCallback;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Index 8 works with Action&lt;Collider&gt;, the 3D collider type.
        /// </summary>
        static object get_OnTriggerEnterCallback_8(ref object o)
        {
            return ((global::MonoBehaviourEvent)o).OnTriggerEnterCallback;
        }

        static StackObject* CopyToStack_OnTriggerEnterCallback_8(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::MonoBehaviourEvent)o).OnTriggerEnterCallback;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Casts to Action&lt;Collider&gt;. Null clears the field.
        /// </summary>
        static void set_OnTriggerEnterCallback_8(ref object o, object v)
        {
            ((global::MonoBehaviourEvent)o).OnTriggerEnterCallback = (System.Action<UnityEngine.Collider>)v;
        }

        /// <summary>
        /// Converts the slot value to Action&lt;Collider&gt; before storing it, and returns the
        /// pointer unchanged.
        /// </summary>
        static StackObject* AssignFromStack_OnTriggerEnterCallback_8(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Action<UnityEngine.Collider> @OnTriggerEnterCallback = (System.Action<UnityEngine.Collider>)typeof(System.Action<UnityEngine.Collider>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), ILRuntime.CLR.Utils.Extensions.TypeFlags.IsDelegate);
            ((global::MonoBehaviourEvent)o).OnTriggerEnterCallback = @OnTriggerEnterCallback;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Index 9, the last field, holds an Action&lt;Collider2D&gt;.
        /// </summary>
        static object get_OnTriggerEnter2DCallback_9(ref object o)
        {
            return ((global::MonoBehaviourEvent)o).OnTriggerEnter2DCallback;
        }

        static StackObject* CopyToStack_OnTriggerEnter2DCallback_9(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::MonoBehaviourEvent)o).OnTriggerEnter2DCallback;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Casts to Action&lt;Collider2D&gt;. An Action&lt;Collider&gt; would not pass this cast.
        /// </summary>
        static void set_OnTriggerEnter2DCallback_9(ref object o, object v)
        {
            ((global::MonoBehaviourEvent)o).OnTriggerEnter2DCallback = (System.Action<UnityEngine.Collider2D>)v;
        }

        /// <summary>
        /// Same pattern as index 8, but with Collider2D as the delegate parameter type.
        /// </summary>
        static StackObject* AssignFromStack_OnTriggerEnter2DCallback_9(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Action<UnityEngine.Collider2D> @OnTriggerEnter2DCallback = (System.Action<UnityEngine.Collider2D>)typeof(System.Action<UnityEngine.Collider2D>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), ILRuntime.CLR.Utils.Extensions.TypeFlags.IsDelegate);
            ((global::MonoBehaviourEvent)o).OnTriggerEnter2DCallback = @OnTriggerEnter2DCallback;
            return ptr_of_this_method;
        }


    }
}
namespace ILRuntime.Runtime.Generated
{
    /// <summary>
    /// Holds a single method redirection for Newtonsoft.Json.JsonConvert. When script code calls
    /// the one-argument SerializeObject, the host library runs directly on the value taken from the
    /// interpreter stack.
    /// </summary>
    unsafe class Newtonsoft_Json_JsonConvert_Binding
    {
        /// <summary>
        /// Finds one exact overload and registers SerializeObject_0 as its replacement. Other
        /// SerializeObject overloads are not registered here.
        /// </summary>
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;

            MethodBase method;
            Type[] args;
            Type type = typeof(Newtonsoft.Json.JsonConvert);

            // The single-element type array selects the overload whose only parameter is
            // System.Object. Overloads that also take settings or a Formatting value are excluded.
            args = new Type[] { typeof(System.Object) };
            // With a null binder and null modifiers, GetMethod requires an exact parameter match.
            // It returns null if no such public static overload is declared on JsonConvert.
            method = type.GetMethod("SerializeObject", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, SerializeObject_0);

        }


        /// <summary>
        /// Stands in for JsonConvert.SerializeObject(object). On entry __esp points just past the
        /// one argument; on exit the serialized string sits in that argument's slot.
        /// </summary>
        static StackObject* SerializeObject_0(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // The method is static and takes one argument, so the result goes into the slot the
            // argument used. For example, with the argument at esp-1, the returned string also
            // ends up at esp-1.
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            // The only argument is the topmost slot, one below __esp.
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // Object is the parameter type, so no flags are passed to CheckCLRTypes. The resolved
            // value is copied into a local before the slot is released.
            System.Object value = typeof(System.Object).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            // The slot is freed before the push so its old contents do not linger once the result
            // string overwrites it. This is only safe because value was already read out.
            __intp.Free(ptr_of_this_method);

            // The real library call runs on the host side with the resolved value.
            var result_of_this_method = Newtonsoft.Json.JsonConvert.SerializeObject(value);
            // Writes the string into the old argument slot, through __mStack because it is a
            // reference, and returns the pointer PushObject gives back.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }


    }
}
