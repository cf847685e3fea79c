/*
 * Exposes four fields of Fish.Config.CfgModuleUnlock.UnlockInfo to ILRuntime-interpreted code
 * without reflection: the bool JustFishScene and the ints GroupOld, GroupNewA and GroupNewB.
 * Register looks up each field once and gives the runtime two pairs of accessors for it. One pair
 * is a boxed getter and setter that work on plain object values. The other is a
 * CopyToStack/AssignFromStack pair that moves the value directly between the field and an
 * interpreter StackObject slot. Register has to run on the AppDomain before these accessors can be
 * used.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using ILRuntime.CLR.Utils;

namespace ILRuntime.Runtime.Generated
{
    /// <summary>
    /// Holds no state of its own. Every member is static and casts the incoming object to
    /// UnlockInfo, so passing an instance of another type throws InvalidCastException.
    /// </summary>
    unsafe class Fish_Config_Binding_CfgModuleUnlock_Binding_UnlockInfo_Binding
    {
        /// <summary>
        /// All four fields share one FieldInfo variable. The getter registration reassigns it, so
        /// the setter and binding calls that follow each getter refer to that same field.
        /// </summary>
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly together with both Public and NonPublic lets GetField find fields
            // declared on UnlockInfo itself at any visibility, but not fields inherited from a
            // base type.
            BindingFlags flag = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            Type __type = typeof(Fish.Config.CfgModuleUnlock.UnlockInfo);
            FieldInfo field;
            // GetField returns null when no field with exactly this name matches the flags, so
            // these name strings must stay in step with the field names on UnlockInfo.
            app.RegisterCLRFieldGetter(field = __type.GetField("JustFishScene", flag), get_JustFishScene_0);
            app.RegisterCLRFieldSetter(field, set_JustFishScene_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_JustFishScene_0, AssignFromStack_JustFishScene_0);
            app.RegisterCLRFieldGetter(field = __type.GetField("GroupOld", flag), get_GroupOld_1);
            app.RegisterCLRFieldSetter(field, set_GroupOld_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_GroupOld_1, AssignFromStack_GroupOld_1);
            app.RegisterCLRFieldGetter(field = __type.GetField("GroupNewA", flag), get_GroupNewA_2);
            app.RegisterCLRFieldSetter(field, set_GroupNewA_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_GroupNewA_2, AssignFromStack_GroupNewA_2);
            app.RegisterCLRFieldGetter(field = __type.GetField("GroupNewB", flag), get_GroupNewB_3);
            app.RegisterCLRFieldSetter(field, set_GroupNewB_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_GroupNewB_3, AssignFromStack_GroupNewB_3);

        }


        /// <summary>
        /// Reads the field and boxes the bool into an object.
        /// </summary>
        static object get_JustFishScene_0(ref object o)
        {
            return ((Fish.Config.CfgModuleUnlock.UnlockInfo)o).JustFishScene;
        }

        /// <summary>
        /// The interpreter stack carries a bool as an Integer, so true is written as 1 and false as
        /// 0. Returning __ret + 1 tells the caller that exactly one slot was filled.
        /// </summary>
        static StackObject* CopyToStack_JustFishScene_0(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgModuleUnlock.UnlockInfo)o).JustFishScene;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method ? 1 : 0;
            return __ret + 1;
        }

        /// <summary>
        /// Unboxes v as bool. A null v, or a value boxed as another type such as an int, throws
        /// instead of converting.
        /// </summary>
        static void set_JustFishScene_0(ref object o, object v)
        {
            ((Fish.Config.CfgModuleUnlock.UnlockInfo)o).JustFishScene = (System.Boolean)v;
        }

        /// <summary>
        /// Only a Value of exactly 1 counts as true; 0 or any other number, for example 2, stores
        /// false. The same pointer comes back unchanged because assigning produces no slot.
        /// </summary>
        static StackObject* AssignFromStack_JustFishScene_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Boolean @JustFishScene = ptr_of_this_method->Value == 1;
            ((Fish.Config.CfgModuleUnlock.UnlockInfo)o).JustFishScene = @JustFishScene;
            return ptr_of_this_method;
        }

        static object get_GroupOld_1(ref object o)
        {
            return ((Fish.Config.CfgModuleUnlock.UnlockInfo)o).GroupOld;
        }

        /// <summary>
        /// Unlike the bool above, the int is copied into Value unchanged; for example, 7 becomes
        /// ObjectType Integer with Value 7.
        /// </summary>
        static StackObject* CopyToStack_GroupOld_1(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgModuleUnlock.UnlockInfo)o).GroupOld;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        /// <summary>
        /// The unbox to Int32 requires v to be a boxed int. A boxed long or short throws
        /// InvalidCastException rather than being converted.
        /// </summary>
        static void set_GroupOld_1(ref object o, object v)
        {
            ((Fish.Config.CfgModuleUnlock.UnlockInfo)o).GroupOld = (System.Int32)v;
        }

        /// <summary>
        /// Takes the slot's raw 32-bit Value without checking its ObjectType, so the caller must
        /// have placed an Integer there.
        /// </summary>
        static StackObject* AssignFromStack_GroupOld_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @GroupOld = ptr_of_this_method->Value;
            ((Fish.Config.CfgModuleUnlock.UnlockInfo)o).GroupOld = @GroupOld;
            return ptr_of_this_method;
        }

        static object get_GroupNewA_2(ref object o)
        {
            return ((Fish.Config.CfgModuleUnlock.UnlockInfo)o).GroupNewA;
        }

        /// <summary>
        /// Uses the same layout as GroupOld: one Integer slot is written at __ret, and the pointer
        /// advances by one.
        /// </summary>
        static StackObject* CopyToStack_GroupNewA_2(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgModuleUnlock.UnlockInfo)o).GroupNewA;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        static void set_GroupNewA_2(ref object o, object v)
        {
            ((Fish.Config.CfgModuleUnlock.UnlockInfo)o).GroupNewA = (System.Int32)v;
        }

        /// <summary>
        /// Writes the slot's int into GroupNewA and leaves the stack pointer where it was.
        /// </summary>
        static StackObject* AssignFromStack_GroupNewA_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @GroupNewA = ptr_of_this_method->Value;
            ((Fish.Config.CfgModuleUnlock.UnlockInfo)o).GroupNewA = @GroupNewA;
            return ptr_of_this_method;
        }

        static object get_GroupNewB_3(ref object o)
        {
            return ((Fish.Config.CfgModuleUnlock.UnlockInfo)o).GroupNewB;
        }

        /// <summary>
        /// Pushes GroupNewB as one Integer slot, in the same way as the other int fields.
        /// </summary>
        static StackObject* CopyToStack_GroupNewB_3(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgModuleUnlock.UnlockInfo)o).GroupNewB;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        static void set_GroupNewB_3(ref object o, object v)
        {
            ((Fish.Config.CfgModuleUnlock.UnlockInfo)o).GroupNewB = (System.Int32)v;
        }

        /// <summary>
        /// Copies the slot's Value into GroupNewB with no type check and returns the pointer
        /// unchanged.
        /// </summary>
        static StackObject* AssignFromStack_GroupNewB_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @GroupNewB = ptr_of_this_method->Value;
            ((Fish.Config.CfgModuleUnlock.UnlockInfo)o).GroupNewB = @GroupNewB;
            return ptr_of_this_method;
        }



    }
}
