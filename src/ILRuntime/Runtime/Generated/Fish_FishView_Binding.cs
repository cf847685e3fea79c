/*
 * Lets interpreted scripts read and write the public fields of Fish.FishView through delegates
 * instead of reflecting on each access. Register looks up each field once with reflection and
 * gives the AppDomain two ways to reach it. The first is a boxed getter and setter that exchange
 * plain objects. The second is a stack pair that moves the value directly between a FishView and
 * an interpreter StackObject slot. Reference-typed fields go through the managed object list
 * `__mStack` that backs the stack, while int fields are written into the slot's Value inline. The
 * accessor methods are only referenced from Register, so it must be called on the AppDomain before
 * any of them can be used.
 */
using System;
using System.Reflection;
using ILRuntime.CLR.Utils;
using ILRuntime.Other;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    partial class Fish_FishView_Binding
    {
        /// <summary>
        /// Each field follows the same three-call pattern, and the numeric suffix on every delegate
        /// follows the lookup order, from 0 for animatorBone through 13 for cannonEffect.
        /// </summary>
        public unsafe static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly limits lookups to fields declared on FishView itself, so a public field
            // inherited from a base class is not found and GetField returns null; naming both
            // Instance and Static lets either kind match, though every accessor below reads the
            // field through an instance.
            System.Reflection.BindingFlags flag = System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static;
            Type type = typeof(global::Fish.FishView);
            // One variable serves every lookup; each group of registrations uses it before the
            // next GetField overwrites it.
            FieldInfo field;
            // The string must match the declared field name exactly, including case, or GetField
            // returns null for this group.
            field = type.GetField("animatorBone", flag);
            // The getter returns the value as object, so value-typed fields such as fishId or
            // enterTime come back boxed.
            app.RegisterCLRFieldGetter(field, get_animatorBone_0);
            // The setter receives the new value as object and casts or unboxes it to the field's
            // exact type.
            app.RegisterCLRFieldSetter(field, set_animatorBone_0);
            // The stack pair serves interpreter code that moves values through StackObject slots:
            // CopyToStack pushes the field's value, and AssignFromStack writes a slot's value into
            // the field.
            app.RegisterCLRFieldBinding(field, CopyToStack_animatorBone_0, AssignFromStack_animatorBone_0);
            field = type.GetField("bone", flag);
            app.RegisterCLRFieldGetter(field, get_bone_1);
            app.RegisterCLRFieldSetter(field, set_bone_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_bone_1, AssignFromStack_bone_1);
            // fishResId is an int, so its stack pair stores the number inline in the slot instead
            // of in the managed object list.
            field = type.GetField("fishResId", flag);
            app.RegisterCLRFieldGetter(field, get_fishResId_2);
            app.RegisterCLRFieldSetter(field, set_fishResId_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_fishResId_2, AssignFromStack_fishResId_2);
            field = type.GetField("fishId", flag);
            app.RegisterCLRFieldGetter(field, get_fishId_3);
            app.RegisterCLRFieldSetter(field, set_fishId_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_fishId_3, AssignFromStack_fishId_3);
            field = type.GetField("animatorDie", flag);
            app.RegisterCLRFieldGetter(field, get_animatorDie_4);
            app.RegisterCLRFieldSetter(field, set_animatorDie_4);
            app.RegisterCLRFieldBinding(field, CopyToStack_animatorDie_4, AssignFromStack_animatorDie_4);
            field = type.GetField("animatorShadow", flag);
            app.RegisterCLRFieldGetter(field, get_animatorShadow_5);
            app.RegisterCLRFieldSetter(field, set_animatorShadow_5);
            app.RegisterCLRFieldBinding(field, CopyToStack_animatorShadow_5, AssignFromStack_animatorShadow_5);
            field = type.GetField("nodes", flag);
            app.RegisterCLRFieldGetter(field, get_nodes_6);
            app.RegisterCLRFieldSetter(field, set_nodes_6);
            app.RegisterCLRFieldBinding(field, CopyToStack_nodes_6, AssignFromStack_nodes_6);
            field = type.GetField("renderers", flag);
            app.RegisterCLRFieldGetter(field, get_renderers_7);
            app.RegisterCLRFieldSetter(field, set_renderers_7);
            app.RegisterCLRFieldBinding(field, CopyToStack_renderers_7, AssignFromStack_renderers_7);
            field = type.GetField("enterTime", flag);
            app.RegisterCLRFieldGetter(field, get_enterTime_8);
            app.RegisterCLRFieldSetter(field, set_enterTime_8);
            app.RegisterCLRFieldBinding(field, CopyToStack_enterTime_8, AssignFromStack_enterTime_8);
            field = type.GetField("frozenTime", flag);
            app.RegisterCLRFieldGetter(field, get_frozenTime_9);
            app.RegisterCLRFieldSetter(field, set_frozenTime_9);
            app.RegisterCLRFieldBinding(field, CopyToStack_frozenTime_9, AssignFromStack_frozenTime_9);
            field = type.GetField("pathId", flag);
            app.RegisterCLRFieldGetter(field, get_pathId_10);
            app.RegisterCLRFieldSetter(field, set_pathId_10);
            app.RegisterCLRFieldBinding(field, CopyToStack_pathId_10, AssignFromStack_pathId_10);
            field = type.GetField("wave", flag);
            app.RegisterCLRFieldGetter(field, get_wave_11);
            app.RegisterCLRFieldSetter(field, set_wave_11);
            app.RegisterCLRFieldBinding(field, CopyToStack_wave_11, AssignFromStack_wave_11);
            field = type.GetField("animatorSpeed", flag);
            app.RegisterCLRFieldGetter(field, get_animatorSpeed_12);
            app.RegisterCLRFieldSetter(field, set_animatorSpeed_12);
            app.RegisterCLRFieldBinding(field, CopyToStack_animatorSpeed_12, AssignFromStack_animatorSpeed_12);
            field = type.GetField("cannonEffect", flag);
            app.RegisterCLRFieldGetter(field, get_cannonEffect_13);
            app.RegisterCLRFieldSetter(field, set_cannonEffect_13);
            app.RegisterCLRFieldBinding(field, CopyToStack_cannonEffect_13, AssignFromStack_cannonEffect_13);


        }



        /// <summary>
        /// The cast throws InvalidCastException if o holds any type other than FishView, and a null
        /// o throws NullReferenceException on the field read; every accessor below shares both
        /// behaviours.
        /// </summary>
        static object get_animatorBone_0(ref object o)
        {
            return ((global::Fish.FishView)o).animatorBone;
        }

        /// <summary>
        /// __ret is the next free stack slot. PushObject records the Animator at that slot, keeping
        /// the reference itself in `__mStack`, and returns the pointer past it, which becomes the
        /// caller's new top.
        /// </summary>
        static unsafe StackObject* CopyToStack_animatorBone_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
             var result_of_this_method = ((global::Fish.FishView)o).animatorBone;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// A null v passes the cast because null converts to any reference type, so this path can
        /// clear the field.
        /// </summary>
        static void set_animatorBone_0(ref object o, object v)
        {
            ((global::Fish.FishView)o).animatorBone = (UnityEngine.Animator)v;
        }

        /// <summary>
        /// ptr_of_this_method points at the slot that holds the value to store.
        /// </summary>
        static unsafe StackObject* AssignFromStack_animatorBone_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            // StackObject.ToObject needs the domain to turn the slot back into a CLR object.
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // ToObject reads the slot and fetches a reference value out of `__mStack`;
            // CheckCLRTypes then adjusts the result for the Animator type. A value that still is
            // not an Animator makes the cast throw before the field is assigned.
            UnityEngine.Animator @animatorBone = (UnityEngine.Animator)typeof(UnityEngine.Animator).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.FishView)o).animatorBone = animatorBone;
            // The pointer comes back unchanged, because this method only reads the slot and never
            // moves the stack position.
            return ptr_of_this_method;
        }

        /// <summary>
        /// bone is a GameObject field and uses the same reference-type pattern as animatorBone.
        /// </summary>
        static object get_bone_1(ref object o)
        {
            return ((global::Fish.FishView)o).bone;
        }

        /// <summary>
        /// The GameObject goes through PushObject, so the slot refers into `__mStack` rather than
        /// holding the object inline.
        /// </summary>
        static unsafe StackObject* CopyToStack_bone_1(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
             var result_of_this_method = ((global::Fish.FishView)o).bone;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_bone_1(ref object o, object v)
        {
            ((global::Fish.FishView)o).bone = (UnityEngine.GameObject)v;
        }

        /// <summary>
        /// This follows animatorBone's assign path with GameObject as the target type.
        /// </summary>
        static unsafe StackObject* AssignFromStack_bone_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            UnityEngine.GameObject @bone = (UnityEngine.GameObject)typeof(UnityEngine.GameObject).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.FishView)o).bone = @bone;
            return ptr_of_this_method;
        }

        static object get_fishResId_2(ref object o)
        {
            return ((global::Fish.FishView)o).fishResId;
        }

        static unsafe StackObject* CopyToStack_fishResId_2(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
             var result_of_this_method = ((global::Fish.FishView)o).fishResId;
            // Tagging the slot Integer tells the interpreter to read Value as a 32-bit int, and no
            // entry is added to `__mStack`.
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            // Returning __ret + 1 advances exactly one slot; for example, a write at slot 5 leaves
            // the new top at slot 6.
            return __ret + 1;
        }

        /// <summary>
        /// Unboxing needs the exact boxed type: a boxed int works, but a boxed long or short throws
        /// InvalidCastException even when the number fits.
        /// </summary>
        static void set_fishResId_2(ref object o, object v)
        {
            ((global::Fish.FishView)o).fishResId = (System.Int32)v;
        }

        static unsafe StackObject* AssignFromStack_fishResId_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Value is taken as the int directly, without checking the slot's ObjectType tag, so
            // the slot must already hold an Integer.
            System.Int32 @fishResId = ptr_of_this_method->Value;
            ((global::Fish.FishView)o).fishResId = @fishResId;
            // The pointer returns unmoved, as in the reference-typed assign methods.
            return ptr_of_this_method;
        }

        /// <summary>
        /// fishId is an int handled exactly like fishResId; only the field differs.
        /// </summary>
        static object get_fishId_3(ref object o)
        {
            return ((global::Fish.FishView)o).fishId;
        }

        static unsafe StackObject* CopyToStack_fishId_3(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
             // The int is stored inline, with the same Integer tag and one-slot advance as
             // fishResId.
             var result_of_this_method = ((global::Fish.FishView)o).fishId;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        /// <summary>
        /// As with fishResId, v must be a boxed Int32 specifically.
        /// </summary>
        static void set_fishId_3(ref object o, object v)
        {
            ((global::Fish.FishView)o).fishId = (System.Int32)v;
        }

        static unsafe StackObject* AssignFromStack_fishId_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The slot's Value is used as-is, with no tag check.
            System.Int32 @fishId = ptr_of_this_method->Value;
            ((global::Fish.FishView)o).fishId = @fishId;
            return ptr_of_this_method;
        }

        /// <summary>
        /// animatorDie is an Animator field with the same accessors as animatorBone.
        /// </summary>
        static object get_animatorDie_4(ref object o)
        {
            return ((global::Fish.FishView)o).animatorDie;
        }

        static unsafe StackObject* CopyToStack_animatorDie_4(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
             // PushObject keeps the reference in `__mStack` and returns the slot after it.
             var result_of_this_method = ((global::Fish.FishView)o).animatorDie;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_animatorDie_4(ref object o, object v)
        {
            ((global::Fish.FishView)o).animatorDie = (UnityEngine.Animator)v;
        }

        /// <summary>
        /// This follows animatorBone's assign path: resolve the slot, run CheckCLRTypes for
        /// Animator, cast, store.
        /// </summary>
        static unsafe StackObject* AssignFromStack_animatorDie_4(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            UnityEngine.Animator @animatorDie = (UnityEngine.Animator)typeof(UnityEngine.Animator).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.FishView)o).animatorDie = @animatorDie;
            return ptr_of_this_method;
        }

        /// <summary>
        /// animatorShadow is the third Animator field and uses the identical pattern.
        /// </summary>
        static object get_animatorShadow_5(ref object o)
        {
            return ((global::Fish.FishView)o).animatorShadow;
        }

        static unsafe StackObject* CopyToStack_animatorShadow_5(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
             var result_of_this_method = ((global::Fish.FishView)o).animatorShadow;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_animatorShadow_5(ref object o, object v)
        {
            ((global::Fish.FishView)o).animatorShadow = (UnityEngine.Animator)v;
        }

        /// <summary>
        /// The reference comes from `__mStack` through ToObject before the Animator cast.
        /// </summary>
        static unsafe StackObject* AssignFromStack_animatorShadow_5(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            UnityEngine.Animator @animatorShadow = (UnityEngine.Animator)typeof(UnityEngine.Animator).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.FishView)o).animatorShadow = @animatorShadow;
            return ptr_of_this_method;
        }

        /// <summary>
        /// nodes holds an array of FishGoldExplodeNode; the getter returns the field's array
        /// reference.
        /// </summary>
        static object get_nodes_6(ref object o)
        {
            return ((global::Fish.FishView)o).nodes;
        }

        /// <summary>
        /// The array is pushed as one object, so the slot refers to the whole array, not to
        /// individual elements.
        /// </summary>
        static unsafe StackObject* CopyToStack_nodes_6(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
             var result_of_this_method = ((global::Fish.FishView)o).nodes;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// The cast must match FishGoldExplodeNode[]; an array of another element type is rejected
        /// unless C# array covariance allows it.
        /// </summary>
        static void set_nodes_6(ref object o, object v)
        {
            ((global::Fish.FishView)o).nodes = (global::Fish.FishGoldExplodeNode[])v;
        }

        static unsafe StackObject* AssignFromStack_nodes_6(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // CheckCLRTypes receives the array type itself, and the converted result is cast to
            // FishGoldExplodeNode[] before assignment.
            global::Fish.FishGoldExplodeNode[] @nodes = (global::Fish.FishGoldExplodeNode[])typeof(global::Fish.FishGoldExplodeNode[]).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.FishView)o).nodes = @nodes;
            return ptr_of_this_method;
        }

        /// <summary>
        /// renderers holds a Renderer array and follows the same pattern as nodes.
        /// </summary>
        static object get_renderers_7(ref object o)
        {
            return ((global::Fish.FishView)o).renderers;
        }

        /// <summary>
        /// PushObject stores the array reference in `__mStack` and returns the next slot.
        /// </summary>
        static unsafe StackObject* CopyToStack_renderers_7(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
             var result_of_this_method = ((global::Fish.FishView)o).renderers;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_renderers_7(ref object o, object v)
        {
            ((global::Fish.FishView)o).renderers = (UnityEngine.Renderer[])v;
        }

        static unsafe StackObject* AssignFromStack_renderers_7(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // A null slot value passes the cast, which leaves renderers null.
            UnityEngine.Renderer[] @renderers = (UnityEngine.Renderer[])typeof(UnityEngine.Renderer[]).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.FishView)o).renderers = @renderers;
            return ptr_of_this_method;
        }

        /// <summary>
        /// enterTime is a double, so this getter returns a boxed System.Double.
        /// </summary>
        static object get_enterTime_8(ref object o)
        {
            return ((global::Fish.FishView)o).enterTime;
        }

        /// <summary>
        /// Only a boxed double unboxes here; for example, a boxed float 1.5f or an int 2 throws
        /// InvalidCastException.
        /// </summary>
        static void set_enterTime_8(ref object o, object v)
        {
            ((global::Fish.FishView)o).enterTime = (System.Double)v;
        }

        /// <summary>
        /// frozenTime is another double field with the same boxing rules as enterTime.
        /// </summary>
        static object get_frozenTime_9(ref object o)
        {
            return ((global::Fish.FishView)o).frozenTime;
        }

        /// <summary>
        /// As with enterTime, v must hold a boxed double exactly.
        /// </summary>
        static void set_frozenTime_9(ref object o, object v)
        {
            ((global::Fish.FishView)o).frozenTime = (System.Double)v;
        }

        /// <summary>
        /// pathId is an int with the same inline stack treatment as fishResId and fishId.
        /// </summary>
        static object get_pathId_10(ref object o)
        {
            return ((global::Fish.FishView)o).pathId;
        }

        static unsafe StackObject* CopyToStack_pathId_10(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
             var result_of_this_method = ((global::Fish.FishView)o).pathId;
            // The slot is tagged Integer so the interpreter reads the path number from Value.
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            // One slot is consumed per int pushed.
            return __ret + 1;
        }

        /// <summary>
        /// A boxed Int32 is required; any other numeric box throws InvalidCastException.
        /// </summary>
        static void set_pathId_10(ref object o, object v)
        {
            ((global::Fish.FishView)o).pathId = (System.Int32)v;
        }

        static unsafe StackObject* AssignFromStack_pathId_10(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The slot's Value is read directly as the new pathId.
            System.Int32 @pathId = ptr_of_this_method->Value;
            ((global::Fish.FishView)o).pathId = @pathId;
            return ptr_of_this_method;
        }

        /// <summary>
        /// wave is a FishWave reference field.
        /// </summary>
        static object get_wave_11(ref object o)
        {
            return ((global::Fish.FishView)o).wave;
        }

        static unsafe StackObject* CopyToStack_wave_11(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
             // The FishWave instance goes into `__mStack` through PushObject, with the slot
             // pointing at it.
             var result_of_this_method = ((global::Fish.FishView)o).wave;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_wave_11(ref object o, object v)
        {
            ((global::Fish.FishView)o).wave = (global::Fish.FishWave)v;
        }

        static unsafe StackObject* AssignFromStack_wave_11(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The slot value is resolved and passed through CheckCLRTypes for FishWave before the
            // cast.
            global::Fish.FishWave @wave = (global::Fish.FishWave)typeof(global::Fish.FishWave).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.FishView)o).wave = @wave;
            return ptr_of_this_method;
        }

        /// <summary>
        /// animatorSpeed is a float, so the getter boxes a System.Single.
        /// </summary>
        static object get_animatorSpeed_12(ref object o)
        {
            return ((global::Fish.FishView)o).animatorSpeed;
        }

        /// <summary>
        /// Unboxing needs a boxed float, so a boxed double such as 1.0 throws InvalidCastException
        /// even though the value would fit.
        /// </summary>
        static void set_animatorSpeed_12(ref object o, object v)
        {
            ((global::Fish.FishView)o).animatorSpeed = (System.Single)v;
        }

        /// <summary>
        /// cannonEffect is a GameObject field with the same accessors as bone.
        /// </summary>
        static object get_cannonEffect_13(ref object o)
        {
            return ((global::Fish.FishView)o).cannonEffect;
        }

        static unsafe StackObject* CopyToStack_cannonEffect_13(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
             // The GameObject goes into `__mStack` and the slot refers to it.
             var result_of_this_method = ((global::Fish.FishView)o).cannonEffect;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// A null v is accepted and clears the field.
        /// </summary>
        static void set_cannonEffect_13(ref object o, object v)
        {
            ((global::Fish.FishView)o).cannonEffect = (UnityEngine.GameObject)v;
        }

        static unsafe StackObject* AssignFromStack_cannonEffect_13(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // ToObject, CheckCLRTypes and the GameObject cast run in the same order as for bone.
            UnityEngine.GameObject @cannonEffect = (UnityEngine.GameObject)typeof(UnityEngine.GameObject).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.FishView)o).cannonEffect = @cannonEffect;
            // The pointer returns unmoved, matching every other assign method here.
            return ptr_of_this_method;
        }


    }
}
