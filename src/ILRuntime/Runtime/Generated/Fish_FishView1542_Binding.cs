/*
 * Lets ILRuntime-interpreted code read and write the array and component fields of
 * Fish.FishView1542 and of its nested Effects type through direct accessors instead of reflection
 * on every access. Each class's Register looks a field up by name and gives the AppDomain four
 * static methods for it: a boxed getter, a boxed setter, a stack push and a stack assign. The
 * boxed pair works on plain object values. The stack pair moves the value between the instance and
 * an interpreter StackObject slot and its managed-object list. The two Register methods share no
 * state and touch only the AppDomain passed to them.
 */
namespace ILRuntime.Runtime.Generated
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Reflection;
    using Fish;
    using global::System.Runtime.CompilerServices;
    using global::ILRuntime.CLR.Utils;
    using global::ILRuntime.Runtime.Intepreter;
    using global::ILRuntime.Runtime.Stack;
    using global::ILRuntime.Other;

    /// <summary>
    /// The Unity Preserve attribute keeps managed code stripping from removing this class, so
    /// Register and the accessors it hands out stay in stripped player builds.
    /// </summary>
    [UnityEngine.Scripting.Preserve]
    internal class Fish_FishView1542_Binding
    {
        /// <summary>
        /// Registers ten fields in a fixed order, and the numeric suffix on each accessor name (0
        /// to 9) follows that order. Adding a field means adding its four methods and a matching
        /// block here. Each block reassigns the shared local field before its three calls.
        /// </summary>
        public static unsafe void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly limits the lookup to fields declared on FishView1542 itself, so a field
            // inherited from a base class would not be found. Instance, Static, Public and
            // NonPublic together let a name match whatever its access level or staticness.
            BindingFlags flag = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            Type type = typeof(global::Fish.FishView1542);
            FieldInfo field;

            // Type.GetField returns null when no field by that name matches the flags, so renaming
            // a field in FishView1542 means changing this string too.
            field = type.GetField("effects", flag);
            app.RegisterCLRFieldGetter(field, get_effects_0);
            app.RegisterCLRFieldSetter(field, set_effects_0);
            // RegisterCLRFieldBinding takes the stack-based pair, which reads and writes
            // StackObject slots. The getter and setter registered just above take and return boxed
            // objects instead.
            app.RegisterCLRFieldBinding(field, CopyToStack_effects_0, AssignFromStack_effects_0);
            field = type.GetField("mats", flag);
            app.RegisterCLRFieldGetter(field, get_mats_1);
            app.RegisterCLRFieldSetter(field, set_mats_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_mats_1, AssignFromStack_mats_1);
            field = type.GetField("fishRoots", flag);
            app.RegisterCLRFieldGetter(field, get_fishRoots_2);
            app.RegisterCLRFieldSetter(field, set_fishRoots_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_fishRoots_2, AssignFromStack_fishRoots_2);
            field = type.GetField("fishColliders1", flag);
            app.RegisterCLRFieldGetter(field, get_fishColliders1_3);
            app.RegisterCLRFieldSetter(field, set_fishColliders1_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_fishColliders1_3, AssignFromStack_fishColliders1_3);
            field = type.GetField("fishGoldExplodeNodes1", flag);
            app.RegisterCLRFieldGetter(field, get_fishGoldExplodeNodes1_4);
            app.RegisterCLRFieldSetter(field, set_fishGoldExplodeNodes1_4);
            app.RegisterCLRFieldBinding(field, CopyToStack_fishGoldExplodeNodes1_4, AssignFromStack_fishGoldExplodeNodes1_4);
            field = type.GetField("Shots", flag);
            app.RegisterCLRFieldGetter(field, get_Shots_5);
            app.RegisterCLRFieldSetter(field, set_Shots_5);
            app.RegisterCLRFieldBinding(field, CopyToStack_Shots_5, AssignFromStack_Shots_5);
            field = type.GetField("fishColliders2", flag);
            app.RegisterCLRFieldGetter(field, get_fishColliders2_6);
            app.RegisterCLRFieldSetter(field, set_fishColliders2_6);
            app.RegisterCLRFieldBinding(field, CopyToStack_fishColliders2_6, AssignFromStack_fishColliders2_6);
            field = type.GetField("fishGoldExplodeNodes2", flag);
            app.RegisterCLRFieldGetter(field, get_fishGoldExplodeNodes2_7);
            app.RegisterCLRFieldSetter(field, set_fishGoldExplodeNodes2_7);
            app.RegisterCLRFieldBinding(field, CopyToStack_fishGoldExplodeNodes2_7, AssignFromStack_fishGoldExplodeNodes2_7);
            field = type.GetField("fishAnchors", flag);
            app.RegisterCLRFieldGetter(field, get_fishAnchors_8);
            app.RegisterCLRFieldSetter(field, set_fishAnchors_8);
            app.RegisterCLRFieldBinding(field, CopyToStack_fishAnchors_8, AssignFromStack_fishAnchors_8);
            field = type.GetField("effectAnimator", flag);
            app.RegisterCLRFieldGetter(field, get_effectAnimator_9);
            app.RegisterCLRFieldSetter(field, set_effectAnimator_9);
            app.RegisterCLRFieldBinding(field, CopyToStack_effectAnimator_9, AssignFromStack_effectAnimator_9);


        }



        /// <summary>
        /// Boxed read of effects. The cast throws InvalidCastException if o is not a FishView1542,
        /// and a null o throws NullReferenceException.
        /// </summary>
        static object get_effects_0(ref object o)
        {
            return ((global::Fish.FishView1542)o).effects;
        }

        /// <summary>
        /// Reads the effects array and hands it to PushObject for the __ret slot, with __mStack as
        /// the object list. The pointer PushObject returns is passed straight back to the
        /// interpreter.
        /// </summary>
        static unsafe StackObject* CopyToStack_effects_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            Fish.FishView1542.Effects[] result_of_this_method = ((global::Fish.FishView1542)o).effects;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Boxed write. v is cast without CheckCLRTypes, so it must already be an Effects[] or
        /// null; any other object throws InvalidCastException before the field is touched.
        /// </summary>
        static void set_effects_0(ref object o, object v)
        {
            ((global::Fish.FishView1542)o).effects = (Fish.FishView1542.Effects[])v;
        }

        /// <summary>
        /// Stack counterpart of set_effects_0: reads the value at ptr_of_this_method, converts it
        /// and stores it in the effects field of o.
        /// </summary>
        static unsafe StackObject* AssignFromStack_effects_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            // StackObject.ToObject needs the AppDomain to turn the raw slot into an object.
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // ToObject reads the slot, using __mStack for object values. CheckCLRTypes is then
            // applied with the Effects[] type before the explicit cast, so the value is adjusted
            // first rather than cast as is.
            Fish.FishView1542.Effects[] @effects = (Fish.FishView1542.Effects[])typeof(Fish.FishView1542.Effects[]).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.FishView1542)o).effects = @effects;
            // Returns the pointer unchanged, because this method does not pop the slot it read;
            // moving past it is left to the caller.
            return ptr_of_this_method;
        }

        /// <summary>
        /// Boxed read of mats, a UnityEngine.Material array. It returns the stored reference, which
        /// is null if nothing was assigned.
        /// </summary>
        static object get_mats_1(ref object o)
        {
            return ((global::Fish.FishView1542)o).mats;
        }

        /// <summary>
        /// Same push pattern as CopyToStack_effects_0, carrying the Material[] reference into the
        /// __ret slot.
        /// </summary>
        static unsafe StackObject* CopyToStack_mats_1(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            UnityEngine.Material[] result_of_this_method = ((global::Fish.FishView1542)o).mats;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Accepts only a Material[] or null in v; any other object makes the cast throw.
        /// </summary>
        static void set_mats_1(ref object o, object v)
        {
            ((global::Fish.FishView1542)o).mats = (UnityEngine.Material[])v;
        }

        /// <summary>
        /// Reads the slot at ptr_of_this_method, runs it through CheckCLRTypes for Material[],
        /// stores it in mats and returns the pointer unmoved.
        /// </summary>
        static unsafe StackObject* AssignFromStack_mats_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            UnityEngine.Material[] @mats = (UnityEngine.Material[])typeof(UnityEngine.Material[]).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.FishView1542)o).mats = @mats;
            return ptr_of_this_method;
        }

        /// <summary>
        /// fishRoots is a GameObject[], the same type as Shots, lasers, lasers_end and selfEffects,
        /// so these accessors differ only in the field they touch.
        /// </summary>
        static object get_fishRoots_2(ref object o)
        {
            return ((global::Fish.FishView1542)o).fishRoots;
        }

        /// <summary>
        /// Pushes the fishRoots reference into the __ret slot exactly as the other array fields do.
        /// </summary>
        static unsafe StackObject* CopyToStack_fishRoots_2(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            UnityEngine.GameObject[] result_of_this_method = ((global::Fish.FishView1542)o).fishRoots;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// The cast accepts a GameObject[] or null; a null v clears fishRoots.
        /// </summary>
        static void set_fishRoots_2(ref object o, object v)
        {
            ((global::Fish.FishView1542)o).fishRoots = (UnityEngine.GameObject[])v;
        }

        /// <summary>
        /// Converts the slot with CheckCLRTypes for GameObject[] and assigns it to fishRoots,
        /// leaving ptr_of_this_method where it was.
        /// </summary>
        static unsafe StackObject* AssignFromStack_fishRoots_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            UnityEngine.GameObject[] @fishRoots = (UnityEngine.GameObject[])typeof(UnityEngine.GameObject[]).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.FishView1542)o).fishRoots = @fishRoots;
            return ptr_of_this_method;
        }

        /// <summary>
        /// fishColliders1 and fishColliders2 are two separate FishCollider[] fields with their own
        /// accessor sets; the suffixes 3 and 6 keep the two apart.
        /// </summary>
        static object get_fishColliders1_3(ref object o)
        {
            return ((global::Fish.FishView1542)o).fishColliders1;
        }

        /// <summary>
        /// Pushes the fishColliders1 array, not fishColliders2; the two are easy to swap when
        /// editing.
        /// </summary>
        static unsafe StackObject* CopyToStack_fishColliders1_3(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            Fish.FishCollider[] result_of_this_method = ((global::Fish.FishView1542)o).fishColliders1;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Replaces the whole fishColliders1 array reference; the elements of the old array are not
        /// copied over.
        /// </summary>
        static void set_fishColliders1_3(ref object o, object v)
        {
            ((global::Fish.FishView1542)o).fishColliders1 = (Fish.FishCollider[])v;
        }

        /// <summary>
        /// Writes only fishColliders1, after converting the slot with CheckCLRTypes for
        /// FishCollider[].
        /// </summary>
        static unsafe StackObject* AssignFromStack_fishColliders1_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            Fish.FishCollider[] @fishColliders1 = (Fish.FishCollider[])typeof(Fish.FishCollider[]).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.FishView1542)o).fishColliders1 = @fishColliders1;
            return ptr_of_this_method;
        }

        /// <summary>
        /// fishGoldExplodeNodes1 (suffix 4) and fishGoldExplodeNodes2 (suffix 7) hold separate
        /// FishGoldExplodeNode arrays, and each accessor reads or writes only its own field.
        /// </summary>
        static object get_fishGoldExplodeNodes1_4(ref object o)
        {
            return ((global::Fish.FishView1542)o).fishGoldExplodeNodes1;
        }

        /// <summary>
        /// Pushes the fishGoldExplodeNodes1 reference into the __ret slot.
        /// </summary>
        static unsafe StackObject* CopyToStack_fishGoldExplodeNodes1_4(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            Fish.FishGoldExplodeNode[] result_of_this_method = ((global::Fish.FishView1542)o).fishGoldExplodeNodes1;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Accepts a FishGoldExplodeNode[] or null; anything else throws InvalidCastException.
        /// </summary>
        static void set_fishGoldExplodeNodes1_4(ref object o, object v)
        {
            ((global::Fish.FishView1542)o).fishGoldExplodeNodes1 = (Fish.FishGoldExplodeNode[])v;
        }

        /// <summary>
        /// Converts the slot for FishGoldExplodeNode[] and stores it in fishGoldExplodeNodes1.
        /// </summary>
        static unsafe StackObject* AssignFromStack_fishGoldExplodeNodes1_4(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            Fish.FishGoldExplodeNode[] @fishGoldExplodeNodes1 = (Fish.FishGoldExplodeNode[])typeof(Fish.FishGoldExplodeNode[]).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.FishView1542)o).fishGoldExplodeNodes1 = @fishGoldExplodeNodes1;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Shots is the only field registered here whose name starts with a capital letter.
        /// GetField matches names case-sensitively, so the registration string must keep that
        /// spelling.
        /// </summary>
        static object get_Shots_5(ref object o)
        {
            return ((global::Fish.FishView1542)o).Shots;
        }

        /// <summary>
        /// Pushes the Shots GameObject[] reference.
        /// </summary>
        static unsafe StackObject* CopyToStack_Shots_5(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            UnityEngine.GameObject[] result_of_this_method = ((global::Fish.FishView1542)o).Shots;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Accepts a GameObject[] or null for Shots.
        /// </summary>
        static void set_Shots_5(ref object o, object v)
        {
            ((global::Fish.FishView1542)o).Shots = (UnityEngine.GameObject[])v;
        }

        /// <summary>
        /// Same conversion as AssignFromStack_fishRoots_2, targeting Shots instead.
        /// </summary>
        static unsafe StackObject* AssignFromStack_Shots_5(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            UnityEngine.GameObject[] @Shots = (UnityEngine.GameObject[])typeof(UnityEngine.GameObject[]).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.FishView1542)o).Shots = @Shots;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Boxed read of fishColliders2, the second FishCollider[] field.
        /// </summary>
        static object get_fishColliders2_6(ref object o)
        {
            return ((global::Fish.FishView1542)o).fishColliders2;
        }

        /// <summary>
        /// Pushes fishColliders2; its element type matches fishColliders1 but the field is
        /// distinct.
        /// </summary>
        static unsafe StackObject* CopyToStack_fishColliders2_6(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            Fish.FishCollider[] result_of_this_method = ((global::Fish.FishView1542)o).fishColliders2;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Replaces the fishColliders2 reference only.
        /// </summary>
        static void set_fishColliders2_6(ref object o, object v)
        {
            ((global::Fish.FishView1542)o).fishColliders2 = (Fish.FishCollider[])v;
        }

        /// <summary>
        /// Converts with CheckCLRTypes for FishCollider[] and writes fishColliders2.
        /// </summary>
        static unsafe StackObject* AssignFromStack_fishColliders2_6(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            Fish.FishCollider[] @fishColliders2 = (Fish.FishCollider[])typeof(Fish.FishCollider[]).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.FishView1542)o).fishColliders2 = @fishColliders2;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Boxed read of fishGoldExplodeNodes2.
        /// </summary>
        static object get_fishGoldExplodeNodes2_7(ref object o)
        {
            return ((global::Fish.FishView1542)o).fishGoldExplodeNodes2;
        }

        /// <summary>
        /// Pushes the fishGoldExplodeNodes2 reference.
        /// </summary>
        static unsafe StackObject* CopyToStack_fishGoldExplodeNodes2_7(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            Fish.FishGoldExplodeNode[] result_of_this_method = ((global::Fish.FishView1542)o).fishGoldExplodeNodes2;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Accepts a FishGoldExplodeNode[] or null.
        /// </summary>
        static void set_fishGoldExplodeNodes2_7(ref object o, object v)
        {
            ((global::Fish.FishView1542)o).fishGoldExplodeNodes2 = (Fish.FishGoldExplodeNode[])v;
        }

        /// <summary>
        /// Converts the slot and writes fishGoldExplodeNodes2, returning ptr_of_this_method
        /// unmoved.
        /// </summary>
        static unsafe StackObject* AssignFromStack_fishGoldExplodeNodes2_7(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            Fish.FishGoldExplodeNode[] @fishGoldExplodeNodes2 = (Fish.FishGoldExplodeNode[])typeof(Fish.FishGoldExplodeNode[]).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.FishView1542)o).fishGoldExplodeNodes2 = @fishGoldExplodeNodes2;
            return ptr_of_this_method;
        }

        /// <summary>
        /// fishAnchors is the only FishAnchor[] field bound here.
        /// </summary>
        static object get_fishAnchors_8(ref object o)
        {
            return ((global::Fish.FishView1542)o).fishAnchors;
        }

        /// <summary>
        /// Pushes the fishAnchors reference into the __ret slot.
        /// </summary>
        static unsafe StackObject* CopyToStack_fishAnchors_8(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            Fish.FishAnchor[] result_of_this_method = ((global::Fish.FishView1542)o).fishAnchors;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Accepts a FishAnchor[] or null; any other object throws.
        /// </summary>
        static void set_fishAnchors_8(ref object o, object v)
        {
            ((global::Fish.FishView1542)o).fishAnchors = (Fish.FishAnchor[])v;
        }

        /// <summary>
        /// Converts with CheckCLRTypes for FishAnchor[] and stores it in fishAnchors.
        /// </summary>
        static unsafe StackObject* AssignFromStack_fishAnchors_8(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            Fish.FishAnchor[] @fishAnchors = (Fish.FishAnchor[])typeof(Fish.FishAnchor[]).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.FishView1542)o).fishAnchors = @fishAnchors;
            return ptr_of_this_method;
        }

        /// <summary>
        /// effectAnimator is the only non-array field registered for FishView1542: a single
        /// UnityEngine.Animator reference.
        /// </summary>
        static object get_effectAnimator_9(ref object o)
        {
            return ((global::Fish.FishView1542)o).effectAnimator;
        }

        /// <summary>
        /// Pushes the Animator component reference itself, not an array.
        /// </summary>
        static unsafe StackObject* CopyToStack_effectAnimator_9(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            UnityEngine.Animator result_of_this_method = ((global::Fish.FishView1542)o).effectAnimator;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Accepts an Animator or null.
        /// </summary>
        static void set_effectAnimator_9(ref object o, object v)
        {
            ((global::Fish.FishView1542)o).effectAnimator = (UnityEngine.Animator)v;
        }

        /// <summary>
        /// CheckCLRTypes is called with typeof(Animator) rather than an array type, matching the
        /// field's single-object shape.
        /// </summary>
        static unsafe StackObject* AssignFromStack_effectAnimator_9(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            UnityEngine.Animator @effectAnimator = (UnityEngine.Animator)typeof(UnityEngine.Animator).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.FishView1542)o).effectAnimator = @effectAnimator;
            return ptr_of_this_method;
        }


    }

    /// <summary>
    /// Also Preserve-marked. It binds the three GameObject[] fields of the nested
    /// FishView1542.Effects type, the element type of the effects array bound above.
    /// </summary>
    [UnityEngine.Scripting.Preserve]
    internal class Fish_FishView1542_Binding_Effects_Binding
    {
        /// <summary>
        /// Needs its own call with the AppDomain, because the Register above binds only fields
        /// declared on FishView1542, not those of the Effects objects in its effects array.
        /// </summary>
        public static unsafe void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // Same flags as the outer Register, so only fields declared directly on Effects are
            // found.
            BindingFlags flag = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            Type type = typeof(global::Fish.FishView1542.Effects);
            FieldInfo field;

            // lasers, lasers_end and selfEffects all share the GameObject[] type, so the blocks
            // differ only in the name string and the methods they pass.
            field = type.GetField("lasers", flag);
            app.RegisterCLRFieldGetter(field, get_lasers_0);
            app.RegisterCLRFieldSetter(field, set_lasers_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_lasers_0, AssignFromStack_lasers_0);
            field = type.GetField("lasers_end", flag);
            app.RegisterCLRFieldGetter(field, get_lasers_end_1);
            app.RegisterCLRFieldSetter(field, set_lasers_end_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_lasers_end_1, AssignFromStack_lasers_end_1);
            field = type.GetField("selfEffects", flag);
            app.RegisterCLRFieldGetter(field, get_selfEffects_2);
            app.RegisterCLRFieldSetter(field, set_selfEffects_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_selfEffects_2, AssignFromStack_selfEffects_2);


        }



        /// <summary>
        /// Casts o to Effects, not FishView1542; passing the outer view object here throws
        /// InvalidCastException.
        /// </summary>
        static object get_lasers_0(ref object o)
        {
            return ((global::Fish.FishView1542.Effects)o).lasers;
        }

        /// <summary>
        /// Pushes the lasers array of one Effects instance.
        /// </summary>
        static unsafe StackObject* CopyToStack_lasers_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            UnityEngine.GameObject[] result_of_this_method = ((global::Fish.FishView1542.Effects)o).lasers;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Accepts a GameObject[] or null for lasers.
        /// </summary>
        static void set_lasers_0(ref object o, object v)
        {
            ((global::Fish.FishView1542.Effects)o).lasers = (UnityEngine.GameObject[])v;
        }

        /// <summary>
        /// Converts the slot with CheckCLRTypes for GameObject[] and stores it in lasers.
        /// </summary>
        static unsafe StackObject* AssignFromStack_lasers_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            UnityEngine.GameObject[] @lasers = (UnityEngine.GameObject[])typeof(UnityEngine.GameObject[]).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.FishView1542.Effects)o).lasers = @lasers;
            return ptr_of_this_method;
        }

        /// <summary>
        /// The underscore in lasers_end is part of the field name and is kept in the accessor names
        /// ahead of the _1 index suffix.
        /// </summary>
        static object get_lasers_end_1(ref object o)
        {
            return ((global::Fish.FishView1542.Effects)o).lasers_end;
        }

        /// <summary>
        /// Pushes the lasers_end reference.
        /// </summary>
        static unsafe StackObject* CopyToStack_lasers_end_1(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            UnityEngine.GameObject[] result_of_this_method = ((global::Fish.FishView1542.Effects)o).lasers_end;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Replaces the lasers_end array reference of this Effects instance only.
        /// </summary>
        static void set_lasers_end_1(ref object o, object v)
        {
            ((global::Fish.FishView1542.Effects)o).lasers_end = (UnityEngine.GameObject[])v;
        }

        /// <summary>
        /// Converts and writes lasers_end, returning the pointer unmoved.
        /// </summary>
        static unsafe StackObject* AssignFromStack_lasers_end_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            UnityEngine.GameObject[] @lasers_end = (UnityEngine.GameObject[])typeof(UnityEngine.GameObject[]).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.FishView1542.Effects)o).lasers_end = @lasers_end;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Boxed read of selfEffects, the third Effects field, at index 2.
        /// </summary>
        static object get_selfEffects_2(ref object o)
        {
            return ((global::Fish.FishView1542.Effects)o).selfEffects;
        }

        /// <summary>
        /// Pushes the selfEffects array reference.
        /// </summary>
        static unsafe StackObject* CopyToStack_selfEffects_2(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            UnityEngine.GameObject[] result_of_this_method = ((global::Fish.FishView1542.Effects)o).selfEffects;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Accepts a GameObject[] or null.
        /// </summary>
        static void set_selfEffects_2(ref object o, object v)
        {
            ((global::Fish.FishView1542.Effects)o).selfEffects = (UnityEngine.GameObject[])v;
        }

        /// <summary>
        /// Last stack binding: converts the slot for GameObject[] and writes selfEffects, leaving
        /// ptr_of_this_method unchanged for the caller.
        /// </summary>
        static unsafe StackObject* AssignFromStack_selfEffects_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            UnityEngine.GameObject[] @selfEffects = (UnityEngine.GameObject[])typeof(UnityEngine.GameObject[]).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.FishView1542.Effects)o).selfEffects = @selfEffects;
            return ptr_of_this_method;
        }


    }
}
