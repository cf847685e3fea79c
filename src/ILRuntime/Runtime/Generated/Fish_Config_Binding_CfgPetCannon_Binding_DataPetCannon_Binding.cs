/*
 * Gives interpreted scripts direct read and write access to the fields of each
 * CfgPetCannon.DataPetCannon instance. Register finds each field by name and registers four
 * accessors for it. The first two are a getter and setter on boxed objects, which cast the
 * receiver o to DataPetCannon. The other two copy the field onto the interpreter's evaluation
 * stack or assign it from a stack slot. How a value moves through the stack depends on its kind:
 * Int32 fields are written inline into the slot, and Vector3 fields use a registered value-type
 * binder when one exists. Strings, arrays and lists are stored as object references.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using ILRuntime.CLR.Method;
using ILRuntime.Other;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using ILRuntime.CLR.Utils;

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class Fish_Config_Binding_CfgPetCannon_Binding_DataPetCannon_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly restricts the lookup to fields declared on DataPetCannon itself, of any
            // visibility and whether static or not.
            BindingFlags flag = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            FieldInfo field;
            Type type = typeof(Fish.Config.CfgPetCannon.DataPetCannon);

            // Each group of four lines repeats the same pattern for one field; the numeric suffix
            // on the accessor names only keeps those names distinct.
            field = type.GetField("AttackScale", flag);
            app.RegisterCLRFieldGetter(field, get_AttackScale_0);
            app.RegisterCLRFieldSetter(field, set_AttackScale_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_AttackScale_0, AssignFromStack_AttackScale_0);
            field = type.GetField("IdlePos", flag);
            app.RegisterCLRFieldGetter(field, get_IdlePos_1);
            app.RegisterCLRFieldSetter(field, set_IdlePos_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_IdlePos_1, AssignFromStack_IdlePos_1);
            field = type.GetField("IdleEulers", flag);
            app.RegisterCLRFieldGetter(field, get_IdleEulers_2);
            app.RegisterCLRFieldSetter(field, set_IdleEulers_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_IdleEulers_2, AssignFromStack_IdleEulers_2);
            field = type.GetField("AttackEuler", flag);
            app.RegisterCLRFieldGetter(field, get_AttackEuler_3);
            app.RegisterCLRFieldSetter(field, set_AttackEuler_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_AttackEuler_3, AssignFromStack_AttackEuler_3);
            field = type.GetField("idleShowTimeLow", flag);
            app.RegisterCLRFieldGetter(field, get_idleShowTimeLow_4);
            app.RegisterCLRFieldSetter(field, set_idleShowTimeLow_4);
            app.RegisterCLRFieldBinding(field, CopyToStack_idleShowTimeLow_4, AssignFromStack_idleShowTimeLow_4);
            field = type.GetField("idleShowTimeHigh", flag);
            app.RegisterCLRFieldGetter(field, get_idleShowTimeHigh_5);
            app.RegisterCLRFieldSetter(field, set_idleShowTimeHigh_5);
            app.RegisterCLRFieldBinding(field, CopyToStack_idleShowTimeHigh_5, AssignFromStack_idleShowTimeHigh_5);
            field = type.GetField("bullet_frame", flag);
            app.RegisterCLRFieldGetter(field, get_bullet_frame_6);
            app.RegisterCLRFieldSetter(field, set_bullet_frame_6);
            app.RegisterCLRFieldBinding(field, CopyToStack_bullet_frame_6, AssignFromStack_bullet_frame_6);
            field = type.GetField("attack_frame", flag);
            app.RegisterCLRFieldGetter(field, get_attack_frame_7);
            app.RegisterCLRFieldSetter(field, set_attack_frame_7);
            app.RegisterCLRFieldBinding(field, CopyToStack_attack_frame_7, AssignFromStack_attack_frame_7);
            field = type.GetField("skill2MaxEnergy", flag);
            app.RegisterCLRFieldGetter(field, get_skill2MaxEnergy_8);
            app.RegisterCLRFieldSetter(field, set_skill2MaxEnergy_8);
            app.RegisterCLRFieldBinding(field, CopyToStack_skill2MaxEnergy_8, AssignFromStack_skill2MaxEnergy_8);
            field = type.GetField("dataPetConsumes", flag);
            app.RegisterCLRFieldGetter(field, get_dataPetConsumes_9);
            app.RegisterCLRFieldSetter(field, set_dataPetConsumes_9);
            app.RegisterCLRFieldBinding(field, CopyToStack_dataPetConsumes_9, AssignFromStack_dataPetConsumes_9);
            field = type.GetField("skill2cd", flag);
            app.RegisterCLRFieldGetter(field, get_skill2cd_10);
            app.RegisterCLRFieldSetter(field, set_skill2cd_10);
            app.RegisterCLRFieldBinding(field, CopyToStack_skill2cd_10, AssignFromStack_skill2cd_10);


        }



        static object get_AttackScale_0(ref object o)
        {
            // The float is returned boxed, because the getter's return type is object.
            return ((Fish.Config.CfgPetCannon.DataPetCannon)o).AttackScale;
        }

        /// <summary>
        /// Unboxing needs the exact type: a boxed double or int in v throws InvalidCastException
        /// rather than being converted.
        /// </summary>
        static void set_AttackScale_0(ref object o, object v)
        {
            ((Fish.Config.CfgPetCannon.DataPetCannon)o).AttackScale = (System.Single)v;
        }

        static object get_IdlePos_1(ref object o)
        {
            return ((Fish.Config.CfgPetCannon.DataPetCannon)o).IdlePos;
        }

        /// <summary>
        /// Used when the interpreter needs the field as a stack value rather than as a boxed
        /// object.
        /// </summary>
        static StackObject* CopyToStack_IdlePos_1(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgPetCannon.DataPetCannon)o).IdlePos;
            // With a Vector3 binder registered, the vector is written straight into the stack slot
            // as a value type, so no boxed copy is made.
            if (CLRBindings.s_UnityEngine_Vector3_Binding_Binder != null) {
                CLRBindings.s_UnityEngine_Vector3_Binding_Binder.PushValue(ref result_of_this_method, __intp, __ret, __mStack);
                // The vector fills a single slot, so the next free slot is __ret + 1.
                return __ret + 1;
            } else {
                // Without a binder, the vector is boxed and stored as an object; PushObject
                // returns the slot that follows it.
                return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
            }
        }

        static void set_IdlePos_1(ref object o, object v)
        {
            ((Fish.Config.CfgPetCannon.DataPetCannon)o).IdlePos = (UnityEngine.Vector3)v;
        }

        static StackObject* AssignFromStack_IdlePos_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Starts as the zero vector, which ParseValue then fills in from the slot.
            UnityEngine.Vector3 @IdlePos = new UnityEngine.Vector3();
            if (CLRBindings.s_UnityEngine_Vector3_Binding_Binder != null) {
                // Reads the vector's components straight out of the slot, mirroring PushValue in
                // the copy method.
                CLRBindings.s_UnityEngine_Vector3_Binding_Binder.ParseValue(ref @IdlePos, __intp, ptr_of_this_method, __mStack, true);
            } else {
                // Without a binder, the slot holds a boxed object, which is converted back and
                // unboxed.
                @IdlePos = (UnityEngine.Vector3)typeof(UnityEngine.Vector3).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            }
            ((Fish.Config.CfgPetCannon.DataPetCannon)o).IdlePos = @IdlePos;
            // The setter consumes nothing beyond the given slot, so it hands back the same
            // pointer.
            return ptr_of_this_method;
        }

        static object get_IdleEulers_2(ref object o)
        {
            return ((Fish.Config.CfgPetCannon.DataPetCannon)o).IdleEulers;
        }

        static StackObject* CopyToStack_IdleEulers_2(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgPetCannon.DataPetCannon)o).IdleEulers;
            // Arrays are reference types, so the array is always pushed as an object, with no
            // binder branch.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_IdleEulers_2(ref object o, object v)
        {
            ((Fish.Config.CfgPetCannon.DataPetCannon)o).IdleEulers = (UnityEngine.Vector3[])v;
        }

        static StackObject* AssignFromStack_IdleEulers_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The object in the slot is converted through CheckCLRTypes before the reference cast.
            UnityEngine.Vector3[] @IdleEulers = (UnityEngine.Vector3[])typeof(UnityEngine.Vector3[]).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.Config.CfgPetCannon.DataPetCannon)o).IdleEulers = @IdleEulers;
            return ptr_of_this_method;
        }

        static object get_AttackEuler_3(ref object o)
        {
            return ((Fish.Config.CfgPetCannon.DataPetCannon)o).AttackEuler;
        }

        /// <summary>
        /// AttackEuler is a single Vector3, so it follows the same binder-or-box path as IdlePos.
        /// </summary>
        static StackObject* CopyToStack_AttackEuler_3(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgPetCannon.DataPetCannon)o).AttackEuler;
            if (CLRBindings.s_UnityEngine_Vector3_Binding_Binder != null) {
                CLRBindings.s_UnityEngine_Vector3_Binding_Binder.PushValue(ref result_of_this_method, __intp, __ret, __mStack);
                return __ret + 1;
            } else {
                return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
            }
        }

        static void set_AttackEuler_3(ref object o, object v)
        {
            ((Fish.Config.CfgPetCannon.DataPetCannon)o).AttackEuler = (UnityEngine.Vector3)v;
        }

        /// <summary>
        /// Writes to AttackEuler only after the whole vector has been read from the slot.
        /// </summary>
        static StackObject* AssignFromStack_AttackEuler_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            UnityEngine.Vector3 @AttackEuler = new UnityEngine.Vector3();
            if (CLRBindings.s_UnityEngine_Vector3_Binding_Binder != null) {
                CLRBindings.s_UnityEngine_Vector3_Binding_Binder.ParseValue(ref @AttackEuler, __intp, ptr_of_this_method, __mStack, true);
            } else {
                @AttackEuler = (UnityEngine.Vector3)typeof(UnityEngine.Vector3).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            }
            ((Fish.Config.CfgPetCannon.DataPetCannon)o).AttackEuler = @AttackEuler;
            return ptr_of_this_method;
        }

        /// <summary>
        /// idleShowTimeLow and idleShowTimeHigh are plain floats and are registered with the same
        /// four-accessor pattern.
        /// </summary>
        static object get_idleShowTimeLow_4(ref object o)
        {
            return ((Fish.Config.CfgPetCannon.DataPetCannon)o).idleShowTimeLow;
        }

        static void set_idleShowTimeLow_4(ref object o, object v)
        {
            ((Fish.Config.CfgPetCannon.DataPetCannon)o).idleShowTimeLow = (System.Single)v;
        }

        static object get_idleShowTimeHigh_5(ref object o)
        {
            return ((Fish.Config.CfgPetCannon.DataPetCannon)o).idleShowTimeHigh;
        }

        static void set_idleShowTimeHigh_5(ref object o, object v)
        {
            ((Fish.Config.CfgPetCannon.DataPetCannon)o).idleShowTimeHigh = (System.Single)v;
        }

        static object get_bullet_frame_6(ref object o)
        {
            return ((Fish.Config.CfgPetCannon.DataPetCannon)o).bullet_frame;
        }

        static StackObject* CopyToStack_bullet_frame_6(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            // A string is a reference type, so it is pushed as an object; a null field pushes
            // null.
            var result_of_this_method = ((Fish.Config.CfgPetCannon.DataPetCannon)o).bullet_frame;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_bullet_frame_6(ref object o, object v)
        {
            ((Fish.Config.CfgPetCannon.DataPetCannon)o).bullet_frame = (System.String)v;
        }

        static StackObject* AssignFromStack_bullet_frame_6(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // CheckCLRTypes runs on the slot's object before the string cast, as for the other
            // reference-typed fields.
            System.String @bullet_frame = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.Config.CfgPetCannon.DataPetCannon)o).bullet_frame = @bullet_frame;
            return ptr_of_this_method;
        }

        static object get_attack_frame_7(ref object o)
        {
            return ((Fish.Config.CfgPetCannon.DataPetCannon)o).attack_frame;
        }

        static StackObject* CopyToStack_attack_frame_7(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            // attack_frame is handled exactly like bullet_frame.
            var result_of_this_method = ((Fish.Config.CfgPetCannon.DataPetCannon)o).attack_frame;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_attack_frame_7(ref object o, object v)
        {
            ((Fish.Config.CfgPetCannon.DataPetCannon)o).attack_frame = (System.String)v;
        }

        /// <summary>
        /// Returns the same slot pointer after assigning the string.
        /// </summary>
        static StackObject* AssignFromStack_attack_frame_7(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @attack_frame = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.Config.CfgPetCannon.DataPetCannon)o).attack_frame = @attack_frame;
            return ptr_of_this_method;
        }

        static object get_skill2MaxEnergy_8(ref object o)
        {
            return ((Fish.Config.CfgPetCannon.DataPetCannon)o).skill2MaxEnergy;
        }

        /// <summary>
        /// An Int32 field needs no object storage: the value lives in the stack slot itself.
        /// </summary>
        static StackObject* CopyToStack_skill2MaxEnergy_8(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgPetCannon.DataPetCannon)o).skill2MaxEnergy;

            // Setting ObjectType to Integer before Value lets the interpreter read the slot as an
            // int; for example, a skill2MaxEnergy of 100 leaves the slot as Integer with Value
            // 100.
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            // Only one slot is used, so the next free slot is __ret + 1.
            return __ret + 1;
        }

        static void set_skill2MaxEnergy_8(ref object o, object v)
        {
            ((Fish.Config.CfgPetCannon.DataPetCannon)o).skill2MaxEnergy = (System.Int32)v;
        }

        static StackObject* AssignFromStack_skill2MaxEnergy_8(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Mirrors the copy method: the int comes straight from the slot's Value, with no
            // unboxing or type check.
            System.Int32 @skill2MaxEnergy = ptr_of_this_method->Value;
            ((Fish.Config.CfgPetCannon.DataPetCannon)o).skill2MaxEnergy = @skill2MaxEnergy;
            return ptr_of_this_method;
        }

        static object get_dataPetConsumes_9(ref object o)
        {
            return ((Fish.Config.CfgPetCannon.DataPetCannon)o).dataPetConsumes;
        }

        static StackObject* CopyToStack_dataPetConsumes_9(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgPetCannon.DataPetCannon)o).dataPetConsumes;
            // The list is pushed as a single object reference.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_dataPetConsumes_9(ref object o, object v)
        {
            ((Fish.Config.CfgPetCannon.DataPetCannon)o).dataPetConsumes = (System.Collections.Generic.List<Fish.Config.CfgPetCannon.DataPetConsume>)v;
        }

        static StackObject* AssignFromStack_dataPetConsumes_9(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The slot's object goes through CheckCLRTypes and is then cast to the exact
            // List<DataPetConsume> type.
            System.Collections.Generic.List<Fish.Config.CfgPetCannon.DataPetConsume> @dataPetConsumes = (System.Collections.Generic.List<Fish.Config.CfgPetCannon.DataPetConsume>)typeof(System.Collections.Generic.List<Fish.Config.CfgPetCannon.DataPetConsume>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.Config.CfgPetCannon.DataPetCannon)o).dataPetConsumes = @dataPetConsumes;
            return ptr_of_this_method;
        }

        static object get_skill2cd_10(ref object o)
        {
            return ((Fish.Config.CfgPetCannon.DataPetCannon)o).skill2cd;
        }

        static StackObject* CopyToStack_skill2cd_10(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            // skill2cd, like skill2MaxEnergy, is an Int32 and is written inline into the slot.
            var result_of_this_method = ((Fish.Config.CfgPetCannon.DataPetCannon)o).skill2cd;

            // Marking the slot as Integer tells the interpreter to use Value directly.
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        static void set_skill2cd_10(ref object o, object v)
        {
            ((Fish.Config.CfgPetCannon.DataPetCannon)o).skill2cd = (System.Int32)v;
        }

        static StackObject* AssignFromStack_skill2cd_10(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The slot's Value is taken as the int to store.
            System.Int32 @skill2cd = ptr_of_this_method->Value;
            ((Fish.Config.CfgPetCannon.DataPetCannon)o).skill2cd = @skill2cd;
            // Returns the slot it read, matching the other assign-from-stack accessors.
            return ptr_of_this_method;
        }



    }
}
