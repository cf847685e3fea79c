/*
 * Lets interpreted ILRuntime script code call methods and read or write fields of the host class
 * Fish.FishNode through static stubs instead of reflection. Register looks up each FishNode member
 * by name and exact parameter types and registers a stub for it with the AppDomain. When script
 * code calls a redirected method, the interpreter passes its evaluation stack pointer to the stub.
 * The stub reads the arguments and the instance off that stack, frees those slots, calls the real
 * method and writes any result back into the lowest argument slot. Field hooks come in pairs:
 * boxed get/set for object-based access, and stack copy/assign for reading and writing stack slots
 * directly.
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
    unsafe partial class Fish_FishNode_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly keeps members that FishNode inherits from being matched, so every name
            // looked up here must be declared on FishNode itself; Instance and Static together let
            // both kinds of member match.
            BindingFlags flag = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public;
            MethodBase method;
            FieldInfo field;
#region Method:  binding
            // GetMethod matches the exact parameter list, so the empty Type array selects the
            // parameterless overload only.
            method = typeof(global::Fish.FishNode).GetMethod("GetAnchor", flag, null, new Type[] { }, null);
            app.RegisterCLRMethodRedirection(method, GetAnchor_0);

            method = typeof(global::Fish.FishNode).GetMethod("OnBulletHit", flag, null, new Type[] { }, null);
            app.RegisterCLRMethodRedirection(method, OnBulletHit_1);

            method = typeof(global::Fish.FishNode).GetMethod("Die", flag, null, new Type[] { typeof(System.Int32), typeof(System.Int32), typeof(System.Object), typeof(System.Single), typeof(System.Single) }, null);
            app.RegisterCLRMethodRedirection(method, Die_2);

            // The two CheckCollision overloads differ only in their Type arrays; this one takes a
            // single Vector3, the next takes two Vector2 values and a float, and each is mapped to
            // its own stub.
            method = typeof(global::Fish.FishNode).GetMethod("CheckCollision", flag, null, new Type[] { typeof(UnityEngine.Vector3) }, null);
            app.RegisterCLRMethodRedirection(method, CheckCollision_3);

            method = typeof(global::Fish.FishNode).GetMethod("CheckCollision", flag, null, new Type[] { typeof(UnityEngine.Vector2), typeof(UnityEngine.Vector2), typeof(System.Single) }, null);
            app.RegisterCLRMethodRedirection(method, CheckCollision_4);

            method = typeof(global::Fish.FishNode).GetMethod("CheckInRange", flag, null, new Type[] { typeof(UnityEngine.Vector2), typeof(System.Single) }, null);
            app.RegisterCLRMethodRedirection(method, CheckInRange_5);

            method = typeof(global::Fish.FishNode).GetMethod("SetLockMark", flag, null, new Type[] { typeof(System.Boolean) }, null);
            app.RegisterCLRMethodRedirection(method, SetLockMark_6);

            method = typeof(global::Fish.FishNode).GetMethod("ClearLockMark", flag, null, new Type[] { }, null);
            app.RegisterCLRMethodRedirection(method, ClearLockMark_7);

            method = typeof(global::Fish.FishNode).GetMethod("SetMatchMark", flag, null, new Type[] { }, null);
            app.RegisterCLRMethodRedirection(method, SetMatchMark_8);

            method = typeof(global::Fish.FishNode).GetMethod("ClearMatchMark", flag, null, new Type[] { }, null);
            app.RegisterCLRMethodRedirection(method, ClearMatchMark_9);

            method = typeof(global::Fish.FishNode).GetMethod("SetTargetMark", flag, null, new Type[] { }, null);
            app.RegisterCLRMethodRedirection(method, SetTargetMark_10);

            method = typeof(global::Fish.FishNode).GetMethod("ClearTargetMark", flag, null, new Type[] { }, null);
            app.RegisterCLRMethodRedirection(method, ClearTargetMark_11);

            method = typeof(global::Fish.FishNode).GetMethod("Freeze", flag, null, new Type[] { }, null);
            app.RegisterCLRMethodRedirection(method, Freeze_12);

            method = typeof(global::Fish.FishNode).GetMethod("Unfreeze", flag, null, new Type[] { typeof(System.Double), typeof(System.Double) }, null);
            app.RegisterCLRMethodRedirection(method, Unfreeze_13);

            // The eight types must match Init's declared parameters in order, or GetMethod finds
            // no method for this registration.
            method = typeof(global::Fish.FishNode).GetMethod("Init", flag, null, new Type[] { typeof(global::Fish.FishWave), typeof(System.Int32), typeof(System.Int32), typeof(System.Int32), typeof(System.Double), typeof(System.Double), typeof(System.Boolean), typeof(UniFramework.Pooling.SpawnHandle) }, null);
            app.RegisterCLRMethodRedirection(method, Init_14);

            method = typeof(global::Fish.FishNode).GetMethod("SetZ", flag, null, new Type[] { typeof(System.Single) }, null);
            app.RegisterCLRMethodRedirection(method, SetZ_15);

            method = typeof(global::Fish.FishNode).GetMethod("StopMove", flag, null, new Type[] { }, null);
            app.RegisterCLRMethodRedirection(method, StopMove_16);

            method = typeof(global::Fish.FishNode).GetMethod("ContinueMove", flag, null, new Type[] { typeof(System.Double), typeof(System.Double) }, null);
            app.RegisterCLRMethodRedirection(method, ContinueMove_17);


#endregion

#region Field: Binding
            // Each field gets a boxed getter and setter, plus a binding that copies the value
            // straight to or from an interpreter stack slot.
            field = typeof(global::Fish.FishNode).GetField("fishId", flag);
            app.RegisterCLRFieldGetter(field, get_fishId_0);
            app.RegisterCLRFieldSetter(field, set_fishId_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_fishId_0, AssignFromStack_fishId_0);
                
            field = typeof(global::Fish.FishNode).GetField("fishResId", flag);
            app.RegisterCLRFieldGetter(field, get_fishResId_1);
            app.RegisterCLRFieldSetter(field, set_fishResId_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_fishResId_1, AssignFromStack_fishResId_1);
                
            field = typeof(global::Fish.FishNode).GetField("fishView", flag);
            app.RegisterCLRFieldGetter(field, get_fishView_2);
            app.RegisterCLRFieldSetter(field, set_fishView_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_fishView_2, AssignFromStack_fishView_2);
                
            field = typeof(global::Fish.FishNode).GetField("controller", flag);
            app.RegisterCLRFieldGetter(field, get_controller_3);
            app.RegisterCLRFieldSetter(field, set_controller_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_controller_3, AssignFromStack_controller_3);
                
            // This static field gets a getter and a copy-to-stack hook only; the assign hook is
            // null and no setter is registered here.
            field = typeof(global::Fish.FishNode).GetField("SpwanFishList", flag);
            app.RegisterCLRFieldGetter(field, get_SpwanFishList_4);
            app.RegisterCLRFieldBinding(field, CopyToStack_SpwanFishList_4, null);
                
            field = typeof(global::Fish.FishNode).GetField("zDepth", flag);
            app.RegisterCLRFieldGetter(field, get_zDepth_5);
            app.RegisterCLRFieldSetter(field, set_zDepth_5);
            app.RegisterCLRFieldBinding(field, CopyToStack_zDepth_5, AssignFromStack_zDepth_5);
                
            field = typeof(global::Fish.FishNode).GetField("colliders", flag);
            app.RegisterCLRFieldGetter(field, get_colliders_6);
            app.RegisterCLRFieldSetter(field, set_colliders_6);
            app.RegisterCLRFieldBinding(field, CopyToStack_colliders_6, AssignFromStack_colliders_6);
            

#endregion

        }

#region Methods
        /// <summary>
        /// The stack holds only the instance, at esp-1, and the Vector2 result replaces it in that
        /// slot.
        /// </summary>
        static StackObject* GetAnchor_0(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // The result slot is the lowest argument slot: esp minus the argument count, with the
            // instance counted. Here that count is 1.
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            global::Fish.FishNode instance_of_this_method = (global::Fish.FishNode)typeof(global::Fish.FishNode).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            // The instance slot is freed before the call because the result is later written into
            // that same slot.
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.GetAnchor();
            // With a Vector2 value binder registered, the struct is written into the slot unboxed;
            // otherwise it is boxed and pushed as an object. Both branches return the slot just
            // past the value.
            if (CLRBindings.s_UnityEngine_Vector2_Binding_Binder != null) {
                CLRBindings.s_UnityEngine_Vector2_Binding_Binder.PushValue(ref result_of_this_method, __intp, __ret, __mStack);
                return __ret + 1;
            } else {
                return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
            }
        }

        /// <summary>
        /// Void call with no arguments: the one slot holds the instance, and after the call the
        /// stack is back at __ret with nothing pushed.
        /// </summary>
        static StackObject* OnBulletHit_1(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            StackObject* ptr_of_this_method;

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            global::Fish.FishNode instance_of_this_method = (global::Fish.FishNode)typeof(global::Fish.FishNode).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            instance_of_this_method.OnBulletHit();

            // Returning __ret rather than __ret + 1 pops the instance and pushes no result.
            return __ret;
        }

        /// <summary>
        /// Two slots: the instance at esp-2 and the Vector3 at esp-1. Arguments are read from the
        /// top down, so the last parameter comes first.
        /// </summary>
        static StackObject* CheckCollision_3(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Minus 2 covers the instance and the one argument, so the bool result overwrites the
            // instance slot.
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);
            StackObject* ptr_of_this_method;
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            UnityEngine.Vector3 a = new UnityEngine.Vector3();
            if (CLRBindings.s_UnityEngine_Vector3_Binding_Binder != null) {
                // The binder fills a in place from the slot. On this path the stub itself does not
                // call Free, because the true flag is passed to ParseValue.
                CLRBindings.s_UnityEngine_Vector3_Binding_Binder.ParseValue(ref a, __intp, ptr_of_this_method, __mStack, true);
            }
            else {
                 // Without a binder the Vector3 is read as a boxed object, unboxed, and its slot
                 // is freed by hand.
                 a = (UnityEngine.Vector3)typeof(UnityEngine.Vector3).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), Extensions.TypeFlags.IsValueType);
                __intp.Free(ptr_of_this_method);
            }


            // The instance is read only after the argument above it has been taken off the stack.
            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            global::Fish.FishNode instance_of_this_method = (global::Fish.FishNode)typeof(global::Fish.FishNode).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.CheckCollision(a);

            // Bool results go on the stack as Integer values: true becomes 1 and false becomes 0.
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method ? 1 : 0;
            return __ret + 1;
        }

        /// <summary>
        /// The instance is at esp-2 and the bool argument at esp-1; the call returns nothing, so
        /// __ret is returned unchanged.
        /// </summary>
        static StackObject* SetLockMark_6(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);
            StackObject* ptr_of_this_method;
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // Only a stored value of exactly 1 reads as true. A value of 0, or any other integer
            // such as 2, gives false.
            System.Boolean lServer = ptr_of_this_method->Value == 1;

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            global::Fish.FishNode instance_of_this_method = (global::Fish.FishNode)typeof(global::Fish.FishNode).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            instance_of_this_method.SetLockMark(lServer);

            return __ret;
        }

        /// <summary>
        /// Same single-slot, no-result pattern as OnBulletHit_1, calling ClearLockMark.
        /// </summary>
        static StackObject* ClearLockMark_7(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            StackObject* ptr_of_this_method;

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            global::Fish.FishNode instance_of_this_method = (global::Fish.FishNode)typeof(global::Fish.FishNode).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            instance_of_this_method.ClearLockMark();

            return __ret;
        }

        /// <summary>
        /// Same single-slot, no-result pattern, calling SetMatchMark.
        /// </summary>
        static StackObject* SetMatchMark_8(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            StackObject* ptr_of_this_method;

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            global::Fish.FishNode instance_of_this_method = (global::Fish.FishNode)typeof(global::Fish.FishNode).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            instance_of_this_method.SetMatchMark();

            return __ret;
        }

        /// <summary>
        /// Same single-slot, no-result pattern, calling ClearMatchMark.
        /// </summary>
        static StackObject* ClearMatchMark_9(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            StackObject* ptr_of_this_method;

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            global::Fish.FishNode instance_of_this_method = (global::Fish.FishNode)typeof(global::Fish.FishNode).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            instance_of_this_method.ClearMatchMark();

            return __ret;
        }

        /// <summary>
        /// Same single-slot, no-result pattern, calling SetTargetMark.
        /// </summary>
        static StackObject* SetTargetMark_10(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            StackObject* ptr_of_this_method;
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            global::Fish.FishNode instance_of_this_method = (global::Fish.FishNode)typeof(global::Fish.FishNode).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            instance_of_this_method.SetTargetMark();

            return __ret;
        }

        /// <summary>
        /// Same single-slot, no-result pattern, calling ClearTargetMark.
        /// </summary>
        static StackObject* ClearTargetMark_11(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            StackObject* ptr_of_this_method;
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            global::Fish.FishNode instance_of_this_method = (global::Fish.FishNode)typeof(global::Fish.FishNode).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            instance_of_this_method.ClearTargetMark();

            return __ret;
        }

        /// <summary>
        /// Same single-slot, no-result pattern, calling Freeze with no arguments.
        /// </summary>
        static StackObject* Freeze_12(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            StackObject* ptr_of_this_method;
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            global::Fish.FishNode instance_of_this_method = (global::Fish.FishNode)typeof(global::Fish.FishNode).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            instance_of_this_method.Freeze();

            return __ret;
        }

        /// <summary>
        /// Same single-slot, no-result pattern, calling StopMove.
        /// </summary>
        static StackObject* StopMove_16(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            StackObject* ptr_of_this_method;
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            global::Fish.FishNode instance_of_this_method = (global::Fish.FishNode)typeof(global::Fish.FishNode).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            instance_of_this_method.StopMove();

            return __ret;
        }


        /// <summary>
        /// Boxed getter: casts o to FishNode and returns fishId boxed as an object.
        /// </summary>
        static object get_fishId_0(ref object o)
        {
            return ((global::Fish.FishNode)o).fishId;
        }
        /// <summary>
        /// Writes the int straight into the slot as an Integer, with no boxing, and returns the
        /// next free slot.
        /// </summary>
        static StackObject* CopyToStack_fishId_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.FishNode)o).fishId;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
        /// <summary>
        /// The unboxing cast needs v to be a boxed Int32; any other boxed type throws
        /// InvalidCastException, and null throws NullReferenceException.
        /// </summary>
        static void set_fishId_0(ref object o, object v)
        {
            ((global::Fish.FishNode)o).fishId = (System.Int32)v;
        }
        /// <summary>
        /// Takes the int from the slot's Value, stores it in the field, and returns the same
        /// pointer without advancing it.
        /// </summary>
        static StackObject* AssignFromStack_fishId_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 v;
            v = ptr_of_this_method->Value;
            ((global::Fish.FishNode)o).fishId = v;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Same boxed-getter pattern as fishId, for fishResId.
        /// </summary>
        static object get_fishResId_1(ref object o)
        {
            return ((global::Fish.FishNode)o).fishResId;
        }
        /// <summary>
        /// Same Integer-slot encoding as CopyToStack_fishId_0.
        /// </summary>
        static StackObject* CopyToStack_fishResId_1(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.FishNode)o).fishResId;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
        static void set_fishResId_1(ref object o, object v)
        {
            ((global::Fish.FishNode)o).fishResId = (System.Int32)v;
        }
        /// <summary>
        /// Same direct Value read as AssignFromStack_fishId_0.
        /// </summary>
        static StackObject* AssignFromStack_fishResId_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 v;
            v = ptr_of_this_method->Value;
            ((global::Fish.FishNode)o).fishResId = v;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Returns the fishView reference as it is; no cast is needed to return it as object.
        /// </summary>
        static object get_fishView_2(ref object o)
        {
            return ((global::Fish.FishNode)o).fishView;
        }
        /// <summary>
        /// A reference-type value cannot fit in the slot itself, so PushObject stores it in
        /// __mStack and the slot refers to that entry.
        /// </summary>
        static StackObject* CopyToStack_fishView_2(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.FishNode)o).fishView;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_fishView_2(ref object o, object v)
        {
            ((global::Fish.FishNode)o).fishView = (global::Fish.FishView)v;
        }
        /// <summary>
        /// For a reference slot, ToObject fetches the stored object (via __mStack), and
        /// CheckCLRTypes adjusts it to FishView before the cast.
        /// </summary>
        static StackObject* AssignFromStack_fishView_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            global::Fish.FishView v;
            v = (global::Fish.FishView)typeof(global::Fish.FishView).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.FishNode)o).fishView = v;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Same reference-field pattern as fishView, for controller.
        /// </summary>
        static object get_controller_3(ref object o)
        {
            return ((global::Fish.FishNode)o).controller;
        }
        static StackObject* CopyToStack_controller_3(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.FishNode)o).controller;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_controller_3(ref object o, object v)
        {
            ((global::Fish.FishNode)o).controller = (global::Fish.FishController)v;
        }
        /// <summary>
        /// Same ToObject and CheckCLRTypes path as fishView, cast to FishController.
        /// </summary>
        static StackObject* AssignFromStack_controller_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            global::Fish.FishController v;
            v = (global::Fish.FishController)typeof(global::Fish.FishController).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.FishNode)o).controller = v;
            return ptr_of_this_method;
        }

        /// <summary>
        /// The instance argument o is ignored because SpwanFishList is static.
        /// </summary>
        static object get_SpwanFishList_4(ref object o)
        {
            return global::Fish.FishNode.SpwanFishList;
        }
        /// <summary>
        /// The static list is pushed through __mStack like any other reference; no instance is
        /// read.
        /// </summary>
        static StackObject* CopyToStack_SpwanFishList_4(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = global::Fish.FishNode.SpwanFishList;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Returns zDepth boxed as a float.
        /// </summary>
        static object get_zDepth_5(ref object o)
        {
            return ((global::Fish.FishNode)o).zDepth;
        }
        /// <summary>
        /// The cast unboxes and needs exactly a boxed Single; a boxed double or int throws
        /// InvalidCastException.
        /// </summary>
        static void set_zDepth_5(ref object o, object v)
        {
            ((global::Fish.FishNode)o).zDepth = (System.Single)v;
        }

        /// <summary>
        /// Returns the colliders array reference as it is, without copying it.
        /// </summary>
        static object get_colliders_6(ref object o)
        {
            return ((global::Fish.FishNode)o).colliders;
        }
        /// <summary>
        /// Pushes the array reference through __mStack, so script code and FishNode share one array
        /// object.
        /// </summary>
        static StackObject* CopyToStack_colliders_6(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.FishNode)o).colliders;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// This is a reference cast, so null is accepted and stored; any object that is not a
        /// FishCollider array throws InvalidCastException.
        /// </summary>
        static void set_colliders_6(ref object o, object v)
        {
            ((global::Fish.FishNode)o).colliders = (global::Fish.FishCollider[])v;
        }
        /// <summary>
        /// Same ToObject and CheckCLRTypes path as the other reference fields, cast to
        /// FishCollider[].
        /// </summary>
        static StackObject* AssignFromStack_colliders_6(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            global::Fish.FishCollider[] v;
            v = (global::Fish.FishCollider[])typeof(global::Fish.FishCollider[]).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.FishNode)o).colliders = v;
            return ptr_of_this_method;
        }

#endregion

    }
}
