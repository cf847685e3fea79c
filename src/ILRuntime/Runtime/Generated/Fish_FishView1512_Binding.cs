/*
 * Lets script code run by the ILRuntime interpreter read and write twelve fields of
 * Fish.FishView1512 through direct, typed accessors. Register looks each field up by name. For
 * each field it registers a getter/setter pair that passes boxed object values, plus a
 * CopyToStack/AssignFromStack pair that works on the interpreter's StackObject slots. The three
 * int fields (value, maxValue, level) are written straight into a slot's Value with the Integer
 * tag. The reference and array fields go through PushObject and StackObject.ToObject, which use
 * the managed object list __mStack. Nothing here takes effect until Register is called with an
 * AppDomain.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using ILRuntime.CLR.Utils;

namespace ILRuntime.Runtime.Generated
{
    /// <summary>
    /// Holds one group of static accessors per bound field, and the numeric suffix on each method
    /// name follows the order of registration in Register. The class is unsafe because the
    /// stack-level accessors take and return raw StackObject pointers.
    /// </summary>
    unsafe class Fish_FishView1512_Binding
    {
        /// <summary>
        /// For each field, the same FieldInfo is the key for its getter, its setter and its stack
        /// binding, registered in that order. To bind another field, add the same three calls and
        /// four accessors with a new name and suffix.
        /// </summary>
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // Public restricts lookups to public fields, and DeclaredOnly means fields inherited
            // from a base class are not found. Instance and Static are both set, so either kind of
            // field matches.
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            FieldInfo field;
            // Every GetField call below uses this type, and GetField returns null when the type
            // itself declares no public field with the given name.
            Type type = typeof(global::Fish.FishView1512);

            // value is one of the three int fields, and its stack accessors store the number
            // inline in the slot instead of in __mStack.
            field = type.GetField("value", flag);
            app.RegisterCLRFieldGetter(field, get_value_0);
            app.RegisterCLRFieldSetter(field, set_value_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_value_0, AssignFromStack_value_0);
            // maxValue follows exactly the same int pattern as value.
            field = type.GetField("maxValue", flag);
            app.RegisterCLRFieldGetter(field, get_maxValue_1);
            app.RegisterCLRFieldSetter(field, set_maxValue_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_maxValue_1, AssignFromStack_maxValue_1);
            // From here on, most bound fields are Unity object references, whose stack accessors
            // go through __mStack.
            field = type.GetField("panelRenderer", flag);
            app.RegisterCLRFieldGetter(field, get_panelRenderer_2);
            app.RegisterCLRFieldSetter(field, set_panelRenderer_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_panelRenderer_2, AssignFromStack_panelRenderer_2);
            // sprites is an array field, and arrays take the same object path as single
            // references.
            field = type.GetField("sprites", flag);
            app.RegisterCLRFieldGetter(field, get_sprites_3);
            app.RegisterCLRFieldSetter(field, set_sprites_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_sprites_3, AssignFromStack_sprites_3);
            // level is the last of the three int fields.
            field = type.GetField("level", flag);
            app.RegisterCLRFieldGetter(field, get_level_4);
            app.RegisterCLRFieldSetter(field, set_level_4);
            app.RegisterCLRFieldBinding(field, CopyToStack_level_4, AssignFromStack_level_4);
            field = type.GetField("yuanbaoGo", flag);
            app.RegisterCLRFieldGetter(field, get_yuanbaoGo_5);
            app.RegisterCLRFieldSetter(field, set_yuanbaoGo_5);
            app.RegisterCLRFieldBinding(field, CopyToStack_yuanbaoGo_5, AssignFromStack_yuanbaoGo_5);
            field = type.GetField("yuruyiGo", flag);
            app.RegisterCLRFieldGetter(field, get_yuruyiGo_6);
            app.RegisterCLRFieldSetter(field, set_yuruyiGo_6);
            app.RegisterCLRFieldBinding(field, CopyToStack_yuruyiGo_6, AssignFromStack_yuruyiGo_6);
            field = type.GetField("caishendaoGo", flag);
            app.RegisterCLRFieldGetter(field, get_caishendaoGo_7);
            app.RegisterCLRFieldSetter(field, set_caishendaoGo_7);
            app.RegisterCLRFieldBinding(field, CopyToStack_caishendaoGo_7, AssignFromStack_caishendaoGo_7);
            // caishendaoAnimator is bound as an Animator, so its setters cast to that type.
            field = type.GetField("caishendaoAnimator", flag);
            app.RegisterCLRFieldGetter(field, get_caishendaoAnimator_8);
            app.RegisterCLRFieldSetter(field, set_caishendaoAnimator_8);
            app.RegisterCLRFieldBinding(field, CopyToStack_caishendaoAnimator_8, AssignFromStack_caishendaoAnimator_8);
            // panelText is bound as a TextMesh.
            field = type.GetField("panelText", flag);
            app.RegisterCLRFieldGetter(field, get_panelText_9);
            app.RegisterCLRFieldSetter(field, set_panelText_9);
            app.RegisterCLRFieldBinding(field, CopyToStack_panelText_9, AssignFromStack_panelText_9);
            // bodyEffects is a GameObject array, bound like sprites.
            field = type.GetField("bodyEffects", flag);
            app.RegisterCLRFieldGetter(field, get_bodyEffects_10);
            app.RegisterCLRFieldSetter(field, set_bodyEffects_10);
            app.RegisterCLRFieldBinding(field, CopyToStack_bodyEffects_10, AssignFromStack_bodyEffects_10);
            // hurtEffect is a single GameObject and the last field registered.
            field = type.GetField("hurtEffect", flag);
            app.RegisterCLRFieldGetter(field, get_hurtEffect_11);
            app.RegisterCLRFieldSetter(field, set_hurtEffect_11);
            app.RegisterCLRFieldBinding(field, CopyToStack_hurtEffect_11, AssignFromStack_hurtEffect_11);


        }



        /// <summary>
        /// Returns the int boxed as an object. The cast throws InvalidCastException if o is not a
        /// FishView1512, and reading the field throws NullReferenceException if o is null. Although
        /// o is passed by ref, it is only read here.
        /// </summary>
        static object get_value_0(ref object o)
        {
            return ((global::Fish.FishView1512)o).value;
        }
        /// <summary>
        /// Fills exactly one slot and returns the pointer just past it. For example, a value of 7
        /// gives ObjectType Integer and Value 7 at __ret, and the method returns __ret + 1. Because
        /// an int fits in the slot, __mStack is not touched.
        /// </summary>
        static StackObject* CopyToStack_value_0(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.FishView1512)o).value;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
        /// <summary>
        /// The unboxing cast needs v to be a boxed Int32 exactly. A boxed long or short throws
        /// InvalidCastException rather than being converted.
        /// </summary>
        static void set_value_0(ref object o, object v)
        {
            ((global::Fish.FishView1512)o).value = (System.Int32)v;
        }
        /// <summary>
        /// Writes the slot's number into the field and returns the same pointer it was given, so
        /// this method does not move the stack itself.
        /// </summary>
        static StackObject* AssignFromStack_value_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Reads Value without checking ObjectType, so the caller must pass a slot that holds
            // an Integer.
            System.Int32 @value = ptr_of_this_method->Value;
            ((global::Fish.FishView1512)o).value = @value;
            return ptr_of_this_method;
        }
        /// <summary>
        /// Boxed read of maxValue, with the same cast and null behavior as get_value_0.
        /// </summary>
        static object get_maxValue_1(ref object o)
        {
            return ((global::Fish.FishView1512)o).maxValue;
        }
        /// <summary>
        /// Same one-slot Integer write as CopyToStack_value_0, for maxValue.
        /// </summary>
        static StackObject* CopyToStack_maxValue_1(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.FishView1512)o).maxValue;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
        /// <summary>
        /// v must be a boxed Int32, or the unboxing throws.
        /// </summary>
        static void set_maxValue_1(ref object o, object v)
        {
            ((global::Fish.FishView1512)o).maxValue = (System.Int32)v;
        }
        /// <summary>
        /// Copies the slot's int into maxValue and leaves the stack pointer where it was.
        /// </summary>
        static StackObject* AssignFromStack_maxValue_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @maxValue = ptr_of_this_method->Value;
            ((global::Fish.FishView1512)o).maxValue = @maxValue;
            return ptr_of_this_method;
        }
        /// <summary>
        /// Returns the renderer reference as it is, which may be null.
        /// </summary>
        static object get_panelRenderer_2(ref object o)
        {
            return ((global::Fish.FishView1512)o).panelRenderer;
        }
        /// <summary>
        /// Passes the reference to ILIntepreter.PushObject, which writes it using __ret and
        /// __mStack and returns the pointer past what it wrote. Callers should use that returned
        /// pointer rather than assuming __ret + 1.
        /// </summary>
        static StackObject* CopyToStack_panelRenderer_2(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.FishView1512)o).panelRenderer;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// A null v is stored as null, while an object of another type throws InvalidCastException.
        /// </summary>
        static void set_panelRenderer_2(ref object o, object v)
        {
            ((global::Fish.FishView1512)o).panelRenderer = (UnityEngine.SpriteRenderer)v;
        }
        /// <summary>
        /// Turns the slot back into an object, passes it through CheckCLRTypes for SpriteRenderer,
        /// then casts and stores it. The returned pointer is the one passed in.
        /// </summary>
        static StackObject* AssignFromStack_panelRenderer_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The order matters, because ToObject needs __domain and __mStack to resolve the slot
            // before the type conversion and the cast can see a real object.
            UnityEngine.SpriteRenderer @panelRenderer = (UnityEngine.SpriteRenderer)typeof(UnityEngine.SpriteRenderer).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.FishView1512)o).panelRenderer = @panelRenderer;
            return ptr_of_this_method;
        }
        /// <summary>
        /// Returns the array reference itself, so changes to its elements are seen by the view.
        /// </summary>
        static object get_sprites_3(ref object o)
        {
            return ((global::Fish.FishView1512)o).sprites;
        }
        /// <summary>
        /// The array is pushed as a single object through __mStack.
        /// </summary>
        static StackObject* CopyToStack_sprites_3(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.FishView1512)o).sprites;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// Stores the given array reference directly, and null is allowed.
        /// </summary>
        static void set_sprites_3(ref object o, object v)
        {
            ((global::Fish.FishView1512)o).sprites = (UnityEngine.Sprite[])v;
        }
        /// <summary>
        /// Same resolve, CheckCLRTypes and cast steps as panelRenderer, with Sprite[] as the target
        /// type.
        /// </summary>
        static StackObject* AssignFromStack_sprites_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            UnityEngine.Sprite[] @sprites = (UnityEngine.Sprite[])typeof(UnityEngine.Sprite[]).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.FishView1512)o).sprites = @sprites;
            return ptr_of_this_method;
        }
        /// <summary>
        /// Boxed read of level.
        /// </summary>
        static object get_level_4(ref object o)
        {
            return ((global::Fish.FishView1512)o).level;
        }
        /// <summary>
        /// One-slot Integer write for level, returning __ret + 1.
        /// </summary>
        static StackObject* CopyToStack_level_4(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.FishView1512)o).level;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
        /// <summary>
        /// v must be a boxed Int32.
        /// </summary>
        static void set_level_4(ref object o, object v)
        {
            ((global::Fish.FishView1512)o).level = (System.Int32)v;
        }
        /// <summary>
        /// Stores the slot's int in level, assuming the slot holds an Integer.
        /// </summary>
        static StackObject* AssignFromStack_level_4(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @level = ptr_of_this_method->Value;
            ((global::Fish.FishView1512)o).level = @level;
            return ptr_of_this_method;
        }
        /// <summary>
        /// Returns the GameObject reference, which may be null.
        /// </summary>
        static object get_yuanbaoGo_5(ref object o)
        {
            return ((global::Fish.FishView1512)o).yuanbaoGo;
        }
        /// <summary>
        /// Pushed through PushObject like every reference field.
        /// </summary>
        static StackObject* CopyToStack_yuanbaoGo_5(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.FishView1512)o).yuanbaoGo;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// A null v is stored as null, and any other non-GameObject throws.
        /// </summary>
        static void set_yuanbaoGo_5(ref object o, object v)
        {
            ((global::Fish.FishView1512)o).yuanbaoGo = (UnityEngine.GameObject)v;
        }
        /// <summary>
        /// Resolves the slot through __mStack and converts it with CheckCLRTypes before the
        /// GameObject cast.
        /// </summary>
        static StackObject* AssignFromStack_yuanbaoGo_5(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            UnityEngine.GameObject @yuanbaoGo = (UnityEngine.GameObject)typeof(UnityEngine.GameObject).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.FishView1512)o).yuanbaoGo = @yuanbaoGo;
            return ptr_of_this_method;
        }
        /// <summary>
        /// Returns yuruyiGo as an object.
        /// </summary>
        static object get_yuruyiGo_6(ref object o)
        {
            return ((global::Fish.FishView1512)o).yuruyiGo;
        }
        /// <summary>
        /// Same object push as yuanbaoGo.
        /// </summary>
        static StackObject* CopyToStack_yuruyiGo_6(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.FishView1512)o).yuruyiGo;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// Same cast rules as set_yuanbaoGo_5.
        /// </summary>
        static void set_yuruyiGo_6(ref object o, object v)
        {
            ((global::Fish.FishView1512)o).yuruyiGo = (UnityEngine.GameObject)v;
        }
        /// <summary>
        /// Same slot-to-GameObject conversion, with the pointer returned unchanged.
        /// </summary>
        static StackObject* AssignFromStack_yuruyiGo_6(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            UnityEngine.GameObject @yuruyiGo = (UnityEngine.GameObject)typeof(UnityEngine.GameObject).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.FishView1512)o).yuruyiGo = @yuruyiGo;
            return ptr_of_this_method;
        }
        /// <summary>
        /// Returns caishendaoGo as an object.
        /// </summary>
        static object get_caishendaoGo_7(ref object o)
        {
            return ((global::Fish.FishView1512)o).caishendaoGo;
        }
        /// <summary>
        /// Pushes caishendaoGo through __mStack.
        /// </summary>
        static StackObject* CopyToStack_caishendaoGo_7(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.FishView1512)o).caishendaoGo;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// Stores the given GameObject or null.
        /// </summary>
        static void set_caishendaoGo_7(ref object o, object v)
        {
            ((global::Fish.FishView1512)o).caishendaoGo = (UnityEngine.GameObject)v;
        }
        /// <summary>
        /// Same conversion pattern, targeting GameObject.
        /// </summary>
        static StackObject* AssignFromStack_caishendaoGo_7(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            UnityEngine.GameObject @caishendaoGo = (UnityEngine.GameObject)typeof(UnityEngine.GameObject).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.FishView1512)o).caishendaoGo = @caishendaoGo;
            return ptr_of_this_method;
        }
        /// <summary>
        /// Returns the Animator reference.
        /// </summary>
        static object get_caishendaoAnimator_8(ref object o)
        {
            return ((global::Fish.FishView1512)o).caishendaoAnimator;
        }
        /// <summary>
        /// Pushes the Animator through PushObject.
        /// </summary>
        static StackObject* CopyToStack_caishendaoAnimator_8(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.FishView1512)o).caishendaoAnimator;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// The cast requires an Animator or null.
        /// </summary>
        static void set_caishendaoAnimator_8(ref object o, object v)
        {
            ((global::Fish.FishView1512)o).caishendaoAnimator = (UnityEngine.Animator)v;
        }
        /// <summary>
        /// CheckCLRTypes is given the Animator type, so the conversion targets Animator rather than
        /// GameObject.
        /// </summary>
        static StackObject* AssignFromStack_caishendaoAnimator_8(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            UnityEngine.Animator @caishendaoAnimator = (UnityEngine.Animator)typeof(UnityEngine.Animator).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.FishView1512)o).caishendaoAnimator = @caishendaoAnimator;
            return ptr_of_this_method;
        }
        /// <summary>
        /// Returns the TextMesh reference.
        /// </summary>
        static object get_panelText_9(ref object o)
        {
            return ((global::Fish.FishView1512)o).panelText;
        }
        /// <summary>
        /// Pushes the TextMesh through __mStack.
        /// </summary>
        static StackObject* CopyToStack_panelText_9(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.FishView1512)o).panelText;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// The cast requires a TextMesh or null.
        /// </summary>
        static void set_panelText_9(ref object o, object v)
        {
            ((global::Fish.FishView1512)o).panelText = (UnityEngine.TextMesh)v;
        }
        /// <summary>
        /// Converts the slot to a TextMesh and stores it, leaving the pointer unchanged.
        /// </summary>
        static StackObject* AssignFromStack_panelText_9(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            UnityEngine.TextMesh @panelText = (UnityEngine.TextMesh)typeof(UnityEngine.TextMesh).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.FishView1512)o).panelText = @panelText;
            return ptr_of_this_method;
        }
        /// <summary>
        /// Returns the array itself, not a copy made here.
        /// </summary>
        static object get_bodyEffects_10(ref object o)
        {
            return ((global::Fish.FishView1512)o).bodyEffects;
        }
        /// <summary>
        /// Pushes the array as one object.
        /// </summary>
        static StackObject* CopyToStack_bodyEffects_10(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.FishView1512)o).bodyEffects;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// Stores the array reference, and null is allowed.
        /// </summary>
        static void set_bodyEffects_10(ref object o, object v)
        {
            ((global::Fish.FishView1512)o).bodyEffects = (UnityEngine.GameObject[])v;
        }
        /// <summary>
        /// Converts the slot with CheckCLRTypes for GameObject[], then casts and stores it.
        /// </summary>
        static StackObject* AssignFromStack_bodyEffects_10(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            UnityEngine.GameObject[] @bodyEffects = (UnityEngine.GameObject[])typeof(UnityEngine.GameObject[]).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.FishView1512)o).bodyEffects = @bodyEffects;
            return ptr_of_this_method;
        }
        /// <summary>
        /// Returns the hurtEffect reference.
        /// </summary>
        static object get_hurtEffect_11(ref object o)
        {
            return ((global::Fish.FishView1512)o).hurtEffect;
        }
        /// <summary>
        /// Pushes hurtEffect through PushObject.
        /// </summary>
        static StackObject* CopyToStack_hurtEffect_11(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.FishView1512)o).hurtEffect;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// The cast requires a GameObject or null.
        /// </summary>
        static void set_hurtEffect_11(ref object o, object v)
        {
            ((global::Fish.FishView1512)o).hurtEffect = (UnityEngine.GameObject)v;
        }
        /// <summary>
        /// Last accessor: it resolves, converts and stores hurtEffect, and returns the pointer it
        /// received.
        /// </summary>
        static StackObject* AssignFromStack_hurtEffect_11(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            UnityEngine.GameObject @hurtEffect = (UnityEngine.GameObject)typeof(UnityEngine.GameObject).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.FishView1512)o).hurtEffect = @hurtEffect;
            return ptr_of_this_method;
        }


    }
}
