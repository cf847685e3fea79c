/*
 * Gives ILRuntime-interpreted code read and write access to the public fields of
 * Fish.Config.ConfigGuideInfo through delegates registered once on the AppDomain. Register
 * resolves each field's FieldInfo and attaches a boxed getter and setter that work on object
 * values. Eleven of the fields also get a CopyToStack/AssignFromStack pair that moves the value
 * directly between the instance and an interpreter StackObject slot. Int32 fields travel inside
 * the slot as ObjectType Integer with the number in Value, while string fields are stored in the
 * managed object list __mStack. None of these delegates is in place until Register has run on the
 * AppDomain in use.
 */
using System;
using System.Reflection;
using ILRuntime.CLR.Utils;
using ILRuntime.Other;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class Fish_Config_Binding_ConfigGuideInfo_Binding
    {
        /// <summary>
        /// Registers the delegates for twelve fields, in the same three-call pattern for each
        /// field: getter, setter, then the stack binding pair where one is registered. The numeric
        /// suffix on each delegate name only keeps the names distinct per field.
        /// </summary>
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly limits the lookup to fields declared on ConfigGuideInfo itself, so
            // public fields inherited from a base type are not found here; only public fields
            // match, whether instance or static.
            BindingFlags flag = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public;
            Type type = typeof(global::Fish.Config.ConfigGuideInfo);
            // A single FieldInfo variable is reused. It is assigned inside the getter call, so
            // that call must stay first in each group for the setter and binding calls to receive
            // the same field.
            FieldInfo field;
            app.RegisterCLRFieldGetter(field = type.GetField("guideId", flag), get_guideId_0);
            app.RegisterCLRFieldSetter(field, set_guideId_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_guideId_0, AssignFromStack_guideId_0);
            app.RegisterCLRFieldGetter(field = type.GetField("guideText", flag), get_guideText_1);
            app.RegisterCLRFieldSetter(field, set_guideText_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_guideText_1, AssignFromStack_guideText_1);
            app.RegisterCLRFieldGetter(field = type.GetField("startEvent", flag), get_startEvent_2);
            app.RegisterCLRFieldSetter(field, set_startEvent_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_startEvent_2, AssignFromStack_startEvent_2);
            app.RegisterCLRFieldGetter(field = type.GetField("clickEvent", flag), get_clickEvent_3);
            app.RegisterCLRFieldSetter(field, set_clickEvent_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_clickEvent_3, AssignFromStack_clickEvent_3);
            app.RegisterCLRFieldGetter(field = type.GetField("showType", flag), get_showType_4);
            app.RegisterCLRFieldSetter(field, set_showType_4);
            app.RegisterCLRFieldBinding(field, CopyToStack_showType_4, AssignFromStack_showType_4);
            app.RegisterCLRFieldGetter(field = type.GetField("clickType", flag), get_clickType_5);
            app.RegisterCLRFieldSetter(field, set_clickType_5);
            app.RegisterCLRFieldBinding(field, CopyToStack_clickType_5, AssignFromStack_clickType_5);
            app.RegisterCLRFieldGetter(field = type.GetField("isShowBG", flag), get_isShowBG_6);
            app.RegisterCLRFieldSetter(field, set_isShowBG_6);
            app.RegisterCLRFieldBinding(field, CopyToStack_isShowBG_6, AssignFromStack_isShowBG_6);
            app.RegisterCLRFieldGetter(field = type.GetField("nextId", flag), get_nextId_7);
            app.RegisterCLRFieldSetter(field, set_nextId_7);
            app.RegisterCLRFieldBinding(field, CopyToStack_nextId_7, AssignFromStack_nextId_7);
            app.RegisterCLRFieldGetter(field = type.GetField("dialogDir", flag), get_dialogDir_8);
            app.RegisterCLRFieldSetter(field, set_dialogDir_8);
            app.RegisterCLRFieldBinding(field, CopyToStack_dialogDir_8, AssignFromStack_dialogDir_8);
            // delayTime is the only System.Single field here. Its boxed setter unboxes to float,
            // so a v holding a boxed double or int throws InvalidCastException.
            app.RegisterCLRFieldGetter(field = type.GetField("delayTime", flag), get_delayTime_9);
            app.RegisterCLRFieldSetter(field, set_delayTime_9);
            app.RegisterCLRFieldBinding(field, CopyToStack_delayTime_9, AssignFromStack_delayTime_9);
            app.RegisterCLRFieldGetter(field = type.GetField("showFinger", flag), get_showFinger_10);
            app.RegisterCLRFieldSetter(field, set_showFinger_10);
            app.RegisterCLRFieldBinding(field, CopyToStack_showFinger_10, AssignFromStack_showFinger_10);
            app.RegisterCLRFieldGetter(field = type.GetField("isShowText", flag), get_isShowText_11);
            app.RegisterCLRFieldSetter(field, set_isShowText_11);
            app.RegisterCLRFieldBinding(field, CopyToStack_isShowText_11, AssignFromStack_isShowText_11);

        }


        /// <summary>
        /// Boxes the Int32 field into an object for the reflection-style getter path. The cast of o
        /// throws InvalidCastException if o is a different type.
        /// </summary>
        static object get_guideId_0(ref object o)
        {
            return ((global::Fish.Config.ConfigGuideInfo)o).guideId;
        }

        /// <summary>
        /// Writes the field straight into the slot at __ret without boxing. For example, with
        /// guideId 5 the slot becomes ObjectType Integer, Value 5, and the pointer to the next slot
        /// is returned.
        /// </summary>
        static unsafe StackObject* CopyToStack_guideId_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.ConfigGuideInfo)o).guideId;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            // Advancing by one slot tells the interpreter where the next value may be written;
            // returning __ret unchanged would let the next push overwrite this value.
            return __ret + 1;
        }

        /// <summary>
        /// Unboxing with (System.Int32) needs v to be exactly a boxed int. A boxed long or short,
        /// or null, throws instead of converting.
        /// </summary>
        static void set_guideId_0(ref object o, object v)
        {
            ((global::Fish.Config.ConfigGuideInfo)o).guideId = (System.Int32)v;
        }

        /// <summary>
        /// Reads the new value from the slot at ptr_of_this_method and stores it on the instance.
        /// The same pointer is returned rather than a moved one.
        /// </summary>
        static StackObject* AssignFromStack_guideId_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Value is read as a raw Int32 without checking ObjectType, so the slot is expected to
            // already hold an integer.
            System.Int32 @guideId = ptr_of_this_method->Value;
            ((global::Fish.Config.ConfigGuideInfo)o).guideId = guideId;
            return ptr_of_this_method;
        }

        static object get_guideText_1(ref object o)
        {
            return ((global::Fish.Config.ConfigGuideInfo)o).guideText;
        }

        /// <summary>
        /// Strings are reference values, so instead of filling Value this hands the string to
        /// PushObject. PushObject keeps the reference in __mStack and returns the stack pointer it
        /// produces.
        /// </summary>
        static unsafe StackObject* CopyToStack_guideText_1(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.ConfigGuideInfo)o).guideText;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_guideText_1(ref object o, object v)
        {
            ((global::Fish.Config.ConfigGuideInfo)o).guideText = (System.String)v;
        }

        static unsafe StackObject* AssignFromStack_guideText_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // StackObject.ToObject turns the slot back into an object using the domain and
            // __mStack. The result goes through CheckCLRTypes for String before the cast. A null
            // reference stays null, but a non-string object makes the cast throw.
            System.String @guideText = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.ConfigGuideInfo)o).guideText = guideText;
            return ptr_of_this_method;
        }

        static object get_startEvent_2(ref object o)
        {
            return ((global::Fish.Config.ConfigGuideInfo)o).startEvent;
        }

        /// <summary>
        /// Same string path as guideText: the reference is placed in __mStack through PushObject.
        /// </summary>
        static unsafe StackObject* CopyToStack_startEvent_2(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.ConfigGuideInfo)o).startEvent;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_startEvent_2(ref object o, object v)
        {
            ((global::Fish.Config.ConfigGuideInfo)o).startEvent = (System.String)v;
        }

        static unsafe StackObject* AssignFromStack_startEvent_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Reads the string back through ToObject and CheckCLRTypes exactly as guideText does,
            // so the same null and cast behaviour applies.
            System.String @startEvent = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.ConfigGuideInfo)o).startEvent = startEvent;
            return ptr_of_this_method;
        }

        static object get_clickEvent_3(ref object o)
        {
            return ((global::Fish.Config.ConfigGuideInfo)o).clickEvent;
        }

        /// <summary>
        /// clickEvent uses the same object-list path as the other string fields.
        /// </summary>
        static unsafe StackObject* CopyToStack_clickEvent_3(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.ConfigGuideInfo)o).clickEvent;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_clickEvent_3(ref object o, object v)
        {
            ((global::Fish.Config.ConfigGuideInfo)o).clickEvent = (System.String)v;
        }

        static unsafe StackObject* AssignFromStack_clickEvent_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Assigns whatever string reference the slot resolves to, including null.
            System.String @clickEvent = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.ConfigGuideInfo)o).clickEvent = clickEvent;
            return ptr_of_this_method;
        }

        static object get_showType_4(ref object o)
        {
            return ((global::Fish.Config.ConfigGuideInfo)o).showType;
        }

        /// <summary>
        /// showType is Int32 and is copied into the slot as a plain Integer value.
        /// </summary>
        static unsafe StackObject* CopyToStack_showType_4(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.ConfigGuideInfo)o).showType;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        static void set_showType_4(ref object o, object v)
        {
            ((global::Fish.Config.ConfigGuideInfo)o).showType = (System.Int32)v;
        }

        /// <summary>
        /// Stores the slot's raw Value into showType. No range is checked, so any Int32 is
        /// accepted.
        /// </summary>
        static unsafe StackObject* AssignFromStack_showType_4(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @showType = ptr_of_this_method->Value;
            ((global::Fish.Config.ConfigGuideInfo)o).showType = showType;
            return ptr_of_this_method;
        }

        static object get_clickType_5(ref object o)
        {
            return ((global::Fish.Config.ConfigGuideInfo)o).clickType;
        }

        /// <summary>
        /// clickType follows the same Integer slot layout as showType.
        /// </summary>
        static unsafe StackObject* CopyToStack_clickType_5(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.ConfigGuideInfo)o).clickType;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        static void set_clickType_5(ref object o, object v)
        {
            ((global::Fish.Config.ConfigGuideInfo)o).clickType = (System.Int32)v;
        }

        /// <summary>
        /// Any Int32 in the slot is written to clickType without validation.
        /// </summary>
        static unsafe StackObject* AssignFromStack_clickType_5(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @clickType = ptr_of_this_method->Value;
            ((global::Fish.Config.ConfigGuideInfo)o).clickType = clickType;
            return ptr_of_this_method;
        }

        static object get_isShowBG_6(ref object o)
        {
            return ((global::Fish.Config.ConfigGuideInfo)o).isShowBG;
        }

        /// <summary>
        /// isShowBG is declared Int32, not bool, so it uses the Integer slot layout like the other
        /// int fields.
        /// </summary>
        static unsafe StackObject* CopyToStack_isShowBG_6(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.ConfigGuideInfo)o).isShowBG;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        /// <summary>
        /// Because the field is Int32, a boxed bool passed as v fails the unbox.
        /// </summary>
        static void set_isShowBG_6(ref object o, object v)
        {
            ((global::Fish.Config.ConfigGuideInfo)o).isShowBG = (System.Int32)v;
        }

        static unsafe StackObject* AssignFromStack_isShowBG_6(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Whatever integer is in the slot is stored unchanged; values other than 0 and 1 are
            // not rejected.
            System.Int32 @isShowBG = ptr_of_this_method->Value;
            ((global::Fish.Config.ConfigGuideInfo)o).isShowBG = isShowBG;
            return ptr_of_this_method;
        }

        static object get_nextId_7(ref object o)
        {
            return ((global::Fish.Config.ConfigGuideInfo)o).nextId;
        }

        /// <summary>
        /// nextId is copied as an Integer slot in the same way as guideId.
        /// </summary>
        static unsafe StackObject* CopyToStack_nextId_7(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.ConfigGuideInfo)o).nextId;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        static void set_nextId_7(ref object o, object v)
        {
            ((global::Fish.Config.ConfigGuideInfo)o).nextId = (System.Int32)v;
        }

        static unsafe StackObject* AssignFromStack_nextId_7(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The slot value is stored into nextId as is; nothing here checks it against guideId.
            System.Int32 @nextId = ptr_of_this_method->Value;
            ((global::Fish.Config.ConfigGuideInfo)o).nextId = nextId;
            return ptr_of_this_method;
        }

        static object get_dialogDir_8(ref object o)
        {
            return ((global::Fish.Config.ConfigGuideInfo)o).dialogDir;
        }

        /// <summary>
        /// dialogDir is Int32 and uses the Integer slot layout.
        /// </summary>
        static unsafe StackObject* CopyToStack_dialogDir_8(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.ConfigGuideInfo)o).dialogDir;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        static void set_dialogDir_8(ref object o, object v)
        {
            ((global::Fish.Config.ConfigGuideInfo)o).dialogDir = (System.Int32)v;
        }

        static unsafe StackObject* AssignFromStack_dialogDir_8(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Any Int32 from the slot is assigned to dialogDir without a range check.
            System.Int32 @dialogDir = ptr_of_this_method->Value;
            ((global::Fish.Config.ConfigGuideInfo)o).dialogDir = dialogDir;
            return ptr_of_this_method;
        }

        static object get_delayTime_9(ref object o)
        {
            // Boxes the float field for the object getter path.
            return ((global::Fish.Config.ConfigGuideInfo)o).delayTime;
        }

        static void set_delayTime_9(ref object o, object v)
        {
            ((global::Fish.Config.ConfigGuideInfo)o).delayTime = (System.Single)v;
        }

        static object get_showFinger_10(ref object o)
        {
            return ((global::Fish.Config.ConfigGuideInfo)o).showFinger;
        }

        /// <summary>
        /// showFinger is Int32, copied into the slot as ObjectType Integer.
        /// </summary>
        static unsafe StackObject* CopyToStack_showFinger_10(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.ConfigGuideInfo)o).showFinger;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        /// <summary>
        /// Unboxing needs a boxed int; other numeric types throw InvalidCastException.
        /// </summary>
        static void set_showFinger_10(ref object o, object v)
        {
            ((global::Fish.Config.ConfigGuideInfo)o).showFinger = (System.Int32)v;
        }

        static unsafe StackObject* AssignFromStack_showFinger_10(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The slot's Value is stored directly into showFinger.
            System.Int32 @showFinger = ptr_of_this_method->Value;
            ((global::Fish.Config.ConfigGuideInfo)o).showFinger = showFinger;
            return ptr_of_this_method;
        }

        static object get_isShowText_11(ref object o)
        {
            return ((global::Fish.Config.ConfigGuideInfo)o).isShowText;
        }

        /// <summary>
        /// isShowText is Int32 like isShowBG and uses the same Integer slot layout.
        /// </summary>
        static unsafe StackObject* CopyToStack_isShowText_11(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.ConfigGuideInfo)o).isShowText;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        /// <summary>
        /// As with isShowBG, a boxed bool would fail the Int32 unbox.
        /// </summary>
        static void set_isShowText_11(ref object o, object v)
        {
            ((global::Fish.Config.ConfigGuideInfo)o).isShowText = (System.Int32)v;
        }

        static unsafe StackObject* AssignFromStack_isShowText_11(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The raw slot integer is assigned to isShowText; nonzero values other than 1 pass
            // through as they are.
            System.Int32 @isShowText = ptr_of_this_method->Value;
            ((global::Fish.Config.ConfigGuideInfo)o).isShowText = isShowText;
            return ptr_of_this_method;
        }



    }
}
