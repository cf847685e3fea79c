/*
 * Gives ILRuntime-interpreted code access to eleven fields of
 * Serialize.GameEffectBossPanelRoundGain. Register looks up each field by name and gives the
 * AppDomain four delegates per field: a boxed getter and setter, plus a CopyToStack and
 * AssignFromStack pair that moves the value between the field and an interpreter stack slot. The
 * Int32 and Boolean fields are written into and read from the slot's Value directly. The Unity
 * object fields are pushed and read with the managed object list __mStack. Register has to run on
 * the AppDomain before interpreted code uses these fields through the bindings.
 */
using System;
using System.Reflection;

using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Serialize_GameEffectBossPanelRoundGain_Binding
    {
        /// <summary>
        /// Every field goes through the same three calls: getter, setter, then the stack binding
        /// pair. The numeric suffix on each delegate name ties it to one field, from 0 for bossId
        /// to 10 for goShowEffectNumber.
        /// </summary>
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // The flags match public fields, instance or static. DeclaredOnly leaves out anything
            // inherited from a base class. If no declared field matches, GetField returns null,
            // and that null is what gets passed to the Register calls.
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static| BindingFlags.DeclaredOnly;
            FieldInfo field;
            Type type = typeof(global::Serialize.GameEffectBossPanelRoundGain);

            // GetField matches the name exactly and is case-sensitive. If a field on the CLR type
            // is renamed, the string here and in the matching cast expressions below must change
            // with it.
            field = type.GetField("bossId", flag);
            app.RegisterCLRFieldGetter(field, get_bossId_0);
            app.RegisterCLRFieldSetter(field, set_bossId_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_bossId_0, AssignFromStack_bossId_0);

            field = type.GetField("text", flag);
            app.RegisterCLRFieldGetter(field, get_text_1);
            app.RegisterCLRFieldSetter(field, set_text_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_text_1, AssignFromStack_text_1);

            field = type.GetField("textRoot", flag);
            app.RegisterCLRFieldGetter(field, get_textRoot_2);
            app.RegisterCLRFieldSetter(field, set_textRoot_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_textRoot_2, AssignFromStack_textRoot_2);

            field = type.GetField("backgroundPanel", flag);
            app.RegisterCLRFieldGetter(field, get_backgroundPanel_3);
            app.RegisterCLRFieldSetter(field, set_backgroundPanel_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_backgroundPanel_3, AssignFromStack_backgroundPanel_3);

            field = type.GetField("isSetTailZero", flag);
            app.RegisterCLRFieldGetter(field, get_isSetTailZero_4);
            app.RegisterCLRFieldSetter(field, set_isSetTailZero_4);
            app.RegisterCLRFieldBinding(field, CopyToStack_isSetTailZero_4, AssignFromStack_isSetTailZero_4);

            // The name string must match the field as spelled on the CLR type, including its
            // capital M.
            field = type.GetField("MaxTailLenth", flag);
            app.RegisterCLRFieldGetter(field, get_MaxTailLenth_5);
            app.RegisterCLRFieldSetter(field, set_MaxTailLenth_5);
            app.RegisterCLRFieldBinding(field, CopyToStack_MaxTailLenth_5, AssignFromStack_MaxTailLenth_5);

            field = type.GetField("flashTextGo", flag);
            app.RegisterCLRFieldGetter(field, get_flashTextGo_6);
            app.RegisterCLRFieldSetter(field, set_flashTextGo_6);
            app.RegisterCLRFieldBinding(field, CopyToStack_flashTextGo_6, AssignFromStack_flashTextGo_6);

            field = type.GetField("root", flag);
            app.RegisterCLRFieldGetter(field, get_root_7);
            app.RegisterCLRFieldSetter(field, set_root_7);
            app.RegisterCLRFieldBinding(field, CopyToStack_root_7, AssignFromStack_root_7);

            field = type.GetField("isAscend", flag);
            app.RegisterCLRFieldGetter(field, get_isAscend_8);
            app.RegisterCLRFieldSetter(field, set_isAscend_8);
            app.RegisterCLRFieldBinding(field, CopyToStack_isAscend_8, AssignFromStack_isAscend_8);

            field = type.GetField("isRollingEndScale", flag);
            app.RegisterCLRFieldGetter(field, get_isRollingEndScale_9);
            app.RegisterCLRFieldSetter(field, set_isRollingEndScale_9);
            app.RegisterCLRFieldBinding(field, CopyToStack_isRollingEndScale_9, AssignFromStack_isRollingEndScale_9);

            field = type.GetField("goShowEffectNumber", flag);
            app.RegisterCLRFieldGetter(field, get_goShowEffectNumber_10);
            app.RegisterCLRFieldSetter(field, set_goShowEffectNumber_10);
            app.RegisterCLRFieldBinding(field, CopyToStack_goShowEffectNumber_10, AssignFromStack_goShowEffectNumber_10);


        }



        /// <summary>
        /// Returns bossId boxed as an Int32 object, for callers that work through plain object
        /// values.
        /// </summary>
        static object get_bossId_0(ref object o)
        {
            return ((global::Serialize.GameEffectBossPanelRoundGain)o).bossId;
        }

        /// <summary>
        /// Int32 values need no managed storage, so they are written inline into the slot instead
        /// of going through PushObject.
        /// </summary>
        static StackObject* CopyToStack_bossId_0(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Serialize.GameEffectBossPanelRoundGain)o).bossId;
            // The slot is tagged Integer and the number stored in Value. For example, bossId 42
            // becomes a slot of type Integer with Value 42.
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            // Returns the slot just past the one written, one position further up the stack.
            return __ret + 1;
        }

        /// <summary>
        /// The unboxing cast requires v to be a boxed Int32 exactly. A boxed long or short throws
        /// InvalidCastException even when its number would fit.
        /// </summary>
        static void set_bossId_0(ref object o, object v)
        {
            ((global::Serialize.GameEffectBossPanelRoundGain)o).bossId = (System.Int32)v;
        }

        /// <summary>
        /// Reads an Int32 from the slot and stores it in bossId.
        /// </summary>
        static StackObject* AssignFromStack_bossId_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Value is taken as the Int32 without looking at ObjectType, so the caller must have
            // put an integer in this slot.
            System.Int32 @bossId = ptr_of_this_method->Value;
            ((global::Serialize.GameEffectBossPanelRoundGain)o).bossId = @bossId;
            // Returns the pointer it was given. Popping or moving the stack is left to the caller.
            return ptr_of_this_method;
        }

        static object get_text_1(ref object o)
        {
            return ((global::Serialize.GameEffectBossPanelRoundGain)o).text;
        }

        /// <summary>
        /// A TextMesh is a reference, so it is pushed with PushObject and __mStack instead of being
        /// stored in Value like the integers.
        /// </summary>
        static StackObject* CopyToStack_text_1(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Serialize.GameEffectBossPanelRoundGain)o).text;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method, false);
        }

        /// <summary>
        /// The cast accepts null or a TextMesh. Any other object throws InvalidCastException.
        /// </summary>
        static void set_text_1(ref object o, object v)
        {
            ((global::Serialize.GameEffectBossPanelRoundGain)o).text = (UnityEngine.TextMesh)v;
        }

        static StackObject* AssignFromStack_text_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // ToObject rebuilds the object from the slot using the domain and __mStack.
            // CheckCLRTypes then adapts it to TextMesh before the cast.
            UnityEngine.TextMesh @text = (UnityEngine.TextMesh)typeof(UnityEngine.TextMesh).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Serialize.GameEffectBossPanelRoundGain)o).text = @text;
            return ptr_of_this_method;
        }

        static object get_textRoot_2(ref object o)
        {
            return ((global::Serialize.GameEffectBossPanelRoundGain)o).textRoot;
        }

        /// <summary>
        /// Same PushObject path as text, for a GameObject.
        /// </summary>
        static StackObject* CopyToStack_textRoot_2(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Serialize.GameEffectBossPanelRoundGain)o).textRoot;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method, false);
        }

        static void set_textRoot_2(ref object o, object v)
        {
            ((global::Serialize.GameEffectBossPanelRoundGain)o).textRoot = (UnityEngine.GameObject)v;
        }

        static StackObject* AssignFromStack_textRoot_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Same conversion as text, with GameObject as the target type. backgroundPanel,
            // flashTextGo and goShowEffectNumber repeat this exact shape.
            UnityEngine.GameObject @textRoot = (UnityEngine.GameObject)typeof(UnityEngine.GameObject).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Serialize.GameEffectBossPanelRoundGain)o).textRoot = @textRoot;
            return ptr_of_this_method;
        }

        static object get_backgroundPanel_3(ref object o)
        {
            return ((global::Serialize.GameEffectBossPanelRoundGain)o).backgroundPanel;
        }

        static StackObject* CopyToStack_backgroundPanel_3(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Serialize.GameEffectBossPanelRoundGain)o).backgroundPanel;
            // Pushed the same way as textRoot.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method, false);
        }

        static void set_backgroundPanel_3(ref object o, object v)
        {
            ((global::Serialize.GameEffectBossPanelRoundGain)o).backgroundPanel = (UnityEngine.GameObject)v;
        }

        static StackObject* AssignFromStack_backgroundPanel_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Same slot-to-GameObject conversion as textRoot.
            UnityEngine.GameObject @backgroundPanel = (UnityEngine.GameObject)typeof(UnityEngine.GameObject).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Serialize.GameEffectBossPanelRoundGain)o).backgroundPanel = @backgroundPanel;
            return ptr_of_this_method;
        }

        static object get_isSetTailZero_4(ref object o)
        {
            return ((global::Serialize.GameEffectBossPanelRoundGain)o).isSetTailZero;
        }

        /// <summary>
        /// A Boolean has no separate slot kind here; it is stored as an Integer slot.
        /// </summary>
        static StackObject* CopyToStack_isSetTailZero_4(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Serialize.GameEffectBossPanelRoundGain)o).isSetTailZero;
            __ret->ObjectType = ObjectTypes.Integer;
            // true is written as 1 and false as 0, the only two values this method ever puts in
            // Value.
            __ret->Value = result_of_this_method ? 1 : 0;
            return __ret + 1;
        }

        /// <summary>
        /// Needs a boxed bool; a boxed Int32 1 or 0 throws InvalidCastException rather than
        /// converting.
        /// </summary>
        static void set_isSetTailZero_4(ref object o, object v)
        {
            ((global::Serialize.GameEffectBossPanelRoundGain)o).isSetTailZero = (System.Boolean)v;
        }

        static StackObject* AssignFromStack_isSetTailZero_4(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Only a Value of exactly 1 reads as true. 0, 2 or -1 all give false, which agrees
            // with the 1/0 encoding CopyToStack writes.
            System.Boolean @isSetTailZero = ptr_of_this_method->Value == 1;
            ((global::Serialize.GameEffectBossPanelRoundGain)o).isSetTailZero = @isSetTailZero;
            return ptr_of_this_method;
        }

        static object get_MaxTailLenth_5(ref object o)
        {
            return ((global::Serialize.GameEffectBossPanelRoundGain)o).MaxTailLenth;
        }

        static StackObject* CopyToStack_MaxTailLenth_5(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            // Same inline Integer encoding as bossId. For example, MaxTailLenth 5 becomes Integer,
            // Value 5.
            var result_of_this_method = ((global::Serialize.GameEffectBossPanelRoundGain)o).MaxTailLenth;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        /// <summary>
        /// Like bossId, v must be a boxed Int32 exactly.
        /// </summary>
        static void set_MaxTailLenth_5(ref object o, object v)
        {
            ((global::Serialize.GameEffectBossPanelRoundGain)o).MaxTailLenth = (System.Int32)v;
        }

        static StackObject* AssignFromStack_MaxTailLenth_5(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Read straight from Value without a type check, as with bossId.
            System.Int32 @MaxTailLenth = ptr_of_this_method->Value;
            ((global::Serialize.GameEffectBossPanelRoundGain)o).MaxTailLenth = @MaxTailLenth;
            return ptr_of_this_method;
        }

        static object get_flashTextGo_6(ref object o)
        {
            return ((global::Serialize.GameEffectBossPanelRoundGain)o).flashTextGo;
        }

        static StackObject* CopyToStack_flashTextGo_6(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Serialize.GameEffectBossPanelRoundGain)o).flashTextGo;
            // Pushed through PushObject like the other GameObject fields.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method, false);
        }

        static void set_flashTextGo_6(ref object o, object v)
        {
            ((global::Serialize.GameEffectBossPanelRoundGain)o).flashTextGo = (UnityEngine.GameObject)v;
        }

        static StackObject* AssignFromStack_flashTextGo_6(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Converted to GameObject the same way as textRoot.
            UnityEngine.GameObject @flashTextGo = (UnityEngine.GameObject)typeof(UnityEngine.GameObject).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Serialize.GameEffectBossPanelRoundGain)o).flashTextGo = @flashTextGo;
            return ptr_of_this_method;
        }

        static object get_root_7(ref object o)
        {
            return ((global::Serialize.GameEffectBossPanelRoundGain)o).root;
        }

        static StackObject* CopyToStack_root_7(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Serialize.GameEffectBossPanelRoundGain)o).root;
            // A Transform is a reference, so it is pushed with PushObject as well.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method, false);
        }

        /// <summary>
        /// The cast accepts null or a Transform; any other object throws InvalidCastException.
        /// </summary>
        static void set_root_7(ref object o, object v)
        {
            ((global::Serialize.GameEffectBossPanelRoundGain)o).root = (UnityEngine.Transform)v;
        }

        static StackObject* AssignFromStack_root_7(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The target type here is Transform, not GameObject. The object from the slot must
            // adapt to a Transform, or be null, for the cast to succeed.
            UnityEngine.Transform @root = (UnityEngine.Transform)typeof(UnityEngine.Transform).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Serialize.GameEffectBossPanelRoundGain)o).root = @root;
            return ptr_of_this_method;
        }

        static object get_isAscend_8(ref object o)
        {
            return ((global::Serialize.GameEffectBossPanelRoundGain)o).isAscend;
        }

        static StackObject* CopyToStack_isAscend_8(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Serialize.GameEffectBossPanelRoundGain)o).isAscend;
            __ret->ObjectType = ObjectTypes.Integer;
            // Same 1/0 Integer encoding as isSetTailZero.
            __ret->Value = result_of_this_method ? 1 : 0;
            return __ret + 1;
        }

        static void set_isAscend_8(ref object o, object v)
        {
            ((global::Serialize.GameEffectBossPanelRoundGain)o).isAscend = (System.Boolean)v;
        }

        static StackObject* AssignFromStack_isAscend_8(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // As with isSetTailZero, only a Value of exactly 1 means true.
            System.Boolean @isAscend = ptr_of_this_method->Value == 1;
            ((global::Serialize.GameEffectBossPanelRoundGain)o).isAscend = @isAscend;
            return ptr_of_this_method;
        }

        static object get_isRollingEndScale_9(ref object o)
        {
            return ((global::Serialize.GameEffectBossPanelRoundGain)o).isRollingEndScale;
        }

        static StackObject* CopyToStack_isRollingEndScale_9(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Serialize.GameEffectBossPanelRoundGain)o).isRollingEndScale;
            __ret->ObjectType = ObjectTypes.Integer;
            // Written as 1 or 0 in an Integer slot, matching the other Boolean fields.
            __ret->Value = result_of_this_method ? 1 : 0;
            return __ret + 1;
        }

        static void set_isRollingEndScale_9(ref object o, object v)
        {
            ((global::Serialize.GameEffectBossPanelRoundGain)o).isRollingEndScale = (System.Boolean)v;
        }

        static StackObject* AssignFromStack_isRollingEndScale_9(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Any Value other than 1 sets isRollingEndScale to false.
            System.Boolean @isRollingEndScale = ptr_of_this_method->Value == 1;
            ((global::Serialize.GameEffectBossPanelRoundGain)o).isRollingEndScale = @isRollingEndScale;
            return ptr_of_this_method;
        }

        static object get_goShowEffectNumber_10(ref object o)
        {
            return ((global::Serialize.GameEffectBossPanelRoundGain)o).goShowEffectNumber;
        }

        static StackObject* CopyToStack_goShowEffectNumber_10(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Serialize.GameEffectBossPanelRoundGain)o).goShowEffectNumber;
            // Pushed through PushObject like the other GameObject fields.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method, false);
        }

        /// <summary>
        /// The cast accepts null or a GameObject; any other object throws InvalidCastException.
        /// </summary>
        static void set_goShowEffectNumber_10(ref object o, object v)
        {
            ((global::Serialize.GameEffectBossPanelRoundGain)o).goShowEffectNumber = (UnityEngine.GameObject)v;
        }

        static StackObject* AssignFromStack_goShowEffectNumber_10(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Same conversion as textRoot, targeting GameObject.
            UnityEngine.GameObject @goShowEffectNumber = (UnityEngine.GameObject)typeof(UnityEngine.GameObject).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Serialize.GameEffectBossPanelRoundGain)o).goShowEffectNumber = @goShowEffectNumber;
            // Like every AssignFromStack here, this hands back the same slot pointer it received.
            return ptr_of_this_method;
        }


    }
}
