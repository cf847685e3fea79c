/*
 * Binds four fields of Fish.Track.Wave for ILRuntime. Register gives every field a boxed getter
 * and setter. Only the two int fields, fishResId and pathId, also get a stack pair that copies
 * their value straight into or out of an interpreter slot. The float fields exitTime and enterTime
 * are registered with the boxed accessors alone.
 */
using System;
using System.Reflection;
using UnityEngine;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.CLR.Method;
using ILRuntime.Other;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using Spine;
using Animation= Spine.Animation;

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class Fish_Track_Binding_Wave_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance | BindingFlags.DeclaredOnly;
            FieldInfo field;
            Type type = typeof(global::Fish.Track.Wave);


            // DeclaredOnly limits each lookup to fields declared on Wave itself, public or not.
            field = type.GetField("exitTime", flag);
            app.RegisterCLRFieldGetter(field, get_exitTime_0);
            app.RegisterCLRFieldSetter(field, set_exitTime_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_exitTime_0, AssignFromStack_exitTime_0);
            field = type.GetField("fishResId", flag);
            app.RegisterCLRFieldGetter(field, get_fishResId_1);
            app.RegisterCLRFieldSetter(field, set_fishResId_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_fishResId_1, AssignFromStack_fishResId_1);
            field = type.GetField("pathId", flag);
            app.RegisterCLRFieldGetter(field, get_pathId_2);
            app.RegisterCLRFieldSetter(field, set_pathId_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_pathId_2, AssignFromStack_pathId_2);
            field = type.GetField("enterTime", flag);
            app.RegisterCLRFieldGetter(field, get_enterTime_3);
            app.RegisterCLRFieldSetter(field, set_enterTime_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_enterTime_3, AssignFromStack_enterTime_3);



        }



        /// <summary>
        /// This is a boxed float read: o must be a Wave, and the result comes back as a boxed
        /// single.
        /// </summary>
        static object get_exitTime_0(ref object o)
        {
            return ((global::Fish.Track.Wave)o).exitTime;
        }
        /// <summary>
        /// v must be a boxed float exactly. A boxed double or int throws InvalidCastException on
        /// unboxing, for example when 2 is passed instead of 2f.
        /// </summary>
        static void set_exitTime_0(ref object o, object v)
        {
            ((global::Fish.Track.Wave)o).exitTime = (System.Single)v;
        }


        static object get_fishResId_1(ref object o)
        {
            return ((global::Fish.Track.Wave)o).fishResId;
        }
        /// <summary>
        /// An int needs no encoding: it is written as-is into an Integer-typed slot, and __ret + 1
        /// marks one slot as used.
        /// </summary>
        static StackObject* CopyToStack_fishResId_1(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Track.Wave)o).fishResId;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
        static void set_fishResId_1(ref object o, object v)
        {
            ((global::Fish.Track.Wave)o).fishResId = (System.Int32)v;
        }
        static StackObject* AssignFromStack_fishResId_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // This reads the int straight from Value, mirroring CopyToStack_fishResId_1; a slot
            // holding 7 sets fishResId to 7.
            System.Int32 @fishResId = ptr_of_this_method->Value;
            ((global::Fish.Track.Wave)o).fishResId = @fishResId;
            return ptr_of_this_method;
        }


        static object get_pathId_2(ref object o)
        {
            return ((global::Fish.Track.Wave)o).pathId;
        }
        /// <summary>
        /// The layout is the same as for fishResId: the int goes into Value under
        /// ObjectTypes.Integer.
        /// </summary>
        static StackObject* CopyToStack_pathId_2(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Track.Wave)o).pathId;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
        static void set_pathId_2(ref object o, object v)
        {
            ((global::Fish.Track.Wave)o).pathId = (System.Int32)v;
        }
        static StackObject* AssignFromStack_pathId_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @pathId = ptr_of_this_method->Value;
            ((global::Fish.Track.Wave)o).pathId = @pathId;
            return ptr_of_this_method;
        }


        static object get_enterTime_3(ref object o)
        {
            return ((global::Fish.Track.Wave)o).enterTime;
        }
        /// <summary>
        /// The same unboxing rule as for exitTime applies: only a boxed float is accepted.
        /// </summary>
        static void set_enterTime_3(ref object o, object v)
        {
            ((global::Fish.Track.Wave)o).enterTime = (System.Single)v;
        }



    }
}
