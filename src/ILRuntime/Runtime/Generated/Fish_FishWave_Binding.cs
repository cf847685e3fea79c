/*
 * Lets scripts running in the ILRuntime interpreter read and write the public fields of
 * Fish.FishWave, and call its seven-argument constructor, through direct delegates instead of
 * reflection. Register looks up each field by name and gives the interpreter a boxed getter and
 * setter. For several fields it also registers a pair that copies the value straight into or out
 * of an interpreter stack slot. Integer and boolean fields travel in the slot's Value, while the
 * string field goes through the managed object list. Register must run on the AppDomain before
 * interpreted code touches these members, so that the registered delegates are used.
 */
using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Other;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Fish;
namespace ILRuntime.Runtime.Generated
{
    unsafe partial class Fish_FishWave_Binding
    {
        /// <summary>
        /// Called once per AppDomain during binding setup. Each field is wired in the same order
        /// (getter, setter, then stack binding), and the one field variable is reused for every
        /// field.
        /// </summary>
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly limits lookups to members declared on FishWave itself, so GetField
            // would no longer find a field moved to a base class or made non-public.
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            System.Type[] args;
            FieldInfo field;
            System.Type __type = typeof(global::Fish.FishWave);
            field = __type.GetField("fishResId", flag);
            app.RegisterCLRFieldGetter(field, get_fishResId_0);
            app.RegisterCLRFieldSetter(field, set_fishResId_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_fishResId_0, AssignFromStack_fishResId_0);
            field = __type.GetField("enterTime", flag);
            app.RegisterCLRFieldGetter(field, get_enterTime_1);
            app.RegisterCLRFieldSetter(field, set_enterTime_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_enterTime_1, AssignFromStack_enterTime_1);
            field = __type.GetField("frozenTime", flag);
            app.RegisterCLRFieldGetter(field, get_frozenTime_2);
            app.RegisterCLRFieldSetter(field, set_frozenTime_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_frozenTime_2, AssignFromStack_frozenTime_2);
            field = __type.GetField("fishId", flag);
            app.RegisterCLRFieldGetter(field, get_fishId_3);
            app.RegisterCLRFieldSetter(field, set_fishId_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_fishId_3, AssignFromStack_fishId_3);
            field = __type.GetField("pathId", flag);
            app.RegisterCLRFieldGetter(field, get_pathId_4);
            app.RegisterCLRFieldSetter(field, set_pathId_4);
            app.RegisterCLRFieldBinding(field, CopyToStack_pathId_4, AssignFromStack_pathId_4);
            field = __type.GetField("isLastWave", flag);
            app.RegisterCLRFieldGetter(field, get_isLastWave_5);
            app.RegisterCLRFieldSetter(field, set_isLastWave_5);
            app.RegisterCLRFieldBinding(field, CopyToStack_isLastWave_5, AssignFromStack_isLastWave_5);
            field = __type.GetField("trackName", flag);
            app.RegisterCLRFieldGetter(field, get_trackName_6);
            app.RegisterCLRFieldSetter(field, set_trackName_6);
            app.RegisterCLRFieldBinding(field, CopyToStack_trackName_6, AssignFromStack_trackName_6);
            // These parameter types must match the constructor's signature exactly and in this
            // order: three ints, two doubles, a bool and a string.
            args = new Type[]{typeof(System.Int32), typeof(System.Int32), typeof(System.Int32), typeof(System.Double), typeof(System.Double), typeof(System.Boolean), typeof(System.String)};
            method = __type.GetConstructor(flag, null, args, null);
            // Interpreted `new FishWave(...)` calls with that signature are then routed to Ctor_0
            // instead of the CLR constructor.
            app.RegisterCLRMethodRedirection(method, Ctor_0);
        }

        /// <summary>
        /// This is the boxed getter, used when the interpreter reads the field as an object. The
        /// int is boxed on return.
        /// </summary>
        static object get_fishResId_0(ref object o)
        {
            return ((global::Fish.FishWave)o).fishResId;
        }

        /// <summary>
        /// Writes the field's value into the slot at __ret and returns the next slot, so the
        /// interpreter's stack top moves up by one. An int fits entirely in Value, so nothing is
        /// placed in __mStack.
        /// </summary>
        static StackObject* CopyToStack_fishResId_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.FishWave)o).fishResId;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        /// <summary>
        /// The cast unboxes directly, so v must be a boxed Int32. A boxed value of any other
        /// numeric type throws InvalidCastException.
        /// </summary>
        static void set_fishResId_0(ref object o, object v)
        {
            ((global::Fish.FishWave)o).fishResId = (System.Int32)v;
        }

        /// <summary>
        /// Reads the value from the slot the interpreter points at and stores it in the field. The
        /// same pointer is returned because a store pushes nothing.
        /// </summary>
        static StackObject* AssignFromStack_fishResId_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @fishResId = ptr_of_this_method->Value;
            ((global::Fish.FishWave)o).fishResId = fishResId;
            return ptr_of_this_method;
        }

        static object get_enterTime_1(ref object o)
        {
            return ((global::Fish.FishWave)o).enterTime;
        }

        /// <summary>
        /// The same unboxing rule as the int setters applies: v must be a boxed Double, or the cast
        /// throws.
        /// </summary>
        static void set_enterTime_1(ref object o, object v)
        {
            ((global::Fish.FishWave)o).enterTime = (System.Double)v;
        }

        static object get_frozenTime_2(ref object o)
        {
            return ((global::Fish.FishWave)o).frozenTime;
        }

        static void set_frozenTime_2(ref object o, object v)
        {
            ((global::Fish.FishWave)o).frozenTime = (System.Double)v;
        }

        static object get_fishId_3(ref object o)
        {
            return ((global::Fish.FishWave)o).fishId;
        }

        static StackObject* CopyToStack_fishId_3(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.FishWave)o).fishId;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        static void set_fishId_3(ref object o, object v)
        {
            ((global::Fish.FishWave)o).fishId = (System.Int32)v;
        }

        static StackObject* AssignFromStack_fishId_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @fishId = ptr_of_this_method->Value;
            ((global::Fish.FishWave)o).fishId = fishId;
            return ptr_of_this_method;
        }

        static object get_pathId_4(ref object o)
        {
            return ((global::Fish.FishWave)o).pathId;
        }

        static StackObject* CopyToStack_pathId_4(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.FishWave)o).pathId;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        static void set_pathId_4(ref object o, object v)
        {
            ((global::Fish.FishWave)o).pathId = (System.Int32)v;
        }

        static StackObject* AssignFromStack_pathId_4(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @pathId = ptr_of_this_method->Value;
            ((global::Fish.FishWave)o).pathId = pathId;
            return ptr_of_this_method;
        }

        static object get_isLastWave_5(ref object o)
        {
            return ((global::Fish.FishWave)o).isLastWave;
        }

        /// <summary>
        /// Booleans are stored as integers in the slot, with true as 1 and false as 0. For example,
        /// isLastWave = true gives ObjectType Integer and Value 1.
        /// </summary>
        static StackObject* CopyToStack_isLastWave_5(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.FishWave)o).isLastWave;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method ? 1 : 0;
            return __ret + 1;
        }

        static void set_isLastWave_5(ref object o, object v)
        {
            ((global::Fish.FishWave)o).isLastWave = (System.Boolean)v;
        }

        static StackObject* AssignFromStack_isLastWave_5(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Only a Value of exactly 1 reads as true. Any other Value, such as 2 or -1, sets the
            // field to false.
            System.Boolean @isLastWave = ptr_of_this_method->Value == 1;
            ((global::Fish.FishWave)o).isLastWave = isLastWave;
            return ptr_of_this_method;
        }

        static object get_trackName_6(ref object o)
        {
            return ((global::Fish.FishWave)o).trackName;
        }

        /// <summary>
        /// A string is a reference type, so it is pushed through PushObject, which keeps the
        /// reference in the managed list __mStack instead of in the slot's integer Value.
        /// </summary>
        static StackObject* CopyToStack_trackName_6(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.FishWave)o).trackName;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_trackName_6(ref object o, object v)
        {
            ((global::Fish.FishWave)o).trackName = (System.String)v;
        }

        static StackObject* AssignFromStack_trackName_6(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // StackObject.ToObject resolves the slot back to a managed object, and CheckCLRTypes
            // converts it to the CLR type before the cast to String.
            System.String @trackName = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.FishWave)o).trackName = trackName;
            return ptr_of_this_method;
        }
    }
}
