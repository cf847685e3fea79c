/*
 * Gives interpreted code direct access to six instance fields of CfgBossDrop.CfgBossDropTable:
 * four Int32 fields and two strings. For each field, Register looks it up and registers a boxed
 * getter and setter, plus a pair that copies between the field and an interpreter stack slot. In
 * every delegate, o is the table instance and is cast to CfgBossDropTable first, so an object of
 * another type throws InvalidCastException. Int32 values travel inline in a slot's Value field,
 * and strings go through the managed object list __mStack.
 */
using System;
using System.Reflection;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Fish_Config_Binding_CfgBossDrop_Binding_CfgBossDropTable_Binding
    {
        /// <summary>
        /// No method is redirected for this type; only field accessors are registered.
        /// </summary>
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.DeclaredOnly;
            FieldInfo field;
            // The Public and DeclaredOnly flags mean each field must be public and declared on
            // CfgBossDropTable itself.
            Type type = typeof(global::Fish.Config.CfgBossDrop.CfgBossDropTable);

            // The numeric suffixes 0 to 5 follow the order of these registrations and tie each
            // field to its four delegates.
            field = type.GetField("DropTiming", flag);
            app.RegisterCLRFieldGetter(field, get_DropTiming_0);
            app.RegisterCLRFieldSetter(field, set_DropTiming_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_DropTiming_0, AssignFromStack_DropTiming_0);
            field = type.GetField("ItemStr", flag);
            app.RegisterCLRFieldGetter(field, get_ItemStr_1);
            app.RegisterCLRFieldSetter(field, set_ItemStr_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_ItemStr_1, AssignFromStack_ItemStr_1);
            field = type.GetField("MaxShowCount", flag);
            app.RegisterCLRFieldGetter(field, get_MaxShowCount_2);
            app.RegisterCLRFieldSetter(field, set_MaxShowCount_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_MaxShowCount_2, AssignFromStack_MaxShowCount_2);
            field = type.GetField("DropType", flag);
            app.RegisterCLRFieldGetter(field, get_DropType_3);
            app.RegisterCLRFieldSetter(field, set_DropType_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_DropType_3, AssignFromStack_DropType_3);
            field = type.GetField("DockStr", flag);
            app.RegisterCLRFieldGetter(field, get_DockStr_4);
            app.RegisterCLRFieldSetter(field, set_DockStr_4);
            app.RegisterCLRFieldBinding(field, CopyToStack_DockStr_4, AssignFromStack_DockStr_4);
            field = type.GetField("IsFlyDock", flag);
            app.RegisterCLRFieldGetter(field, get_IsFlyDock_5);
            app.RegisterCLRFieldSetter(field, set_IsFlyDock_5);
            app.RegisterCLRFieldBinding(field, CopyToStack_IsFlyDock_5, AssignFromStack_IsFlyDock_5);


        }



        /// <summary>
        /// Returns the Int32 boxed as an object, for the getter path.
        /// </summary>
        static object get_DropTiming_0(ref object o)
        {
            return ((global::Fish.Config.CfgBossDrop.CfgBossDropTable)o).DropTiming;
        }
        /// <summary>
        /// Int32 fields are written inline: the slot is tagged Integer and the number is stored in
        /// Value, with nothing added to __mStack.
        /// </summary>
        static StackObject* CopyToStack_DropTiming_0(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgBossDrop.CfgBossDropTable)o).DropTiming;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            // Returns the slot after the one written, which is the new stack top. For example, a
            // __ret at slot 5 yields slot 6.
            return __ret + 1;
        }
        /// <summary>
        /// v must be a boxed Int32. Unboxing null throws NullReferenceException, and unboxing any
        /// other boxed type, such as a long, throws InvalidCastException.
        /// </summary>
        static void set_DropTiming_0(ref object o, object v)
        {
            ((global::Fish.Config.CfgBossDrop.CfgBossDropTable)o).DropTiming = (System.Int32)v;
        }
        /// <summary>
        /// Reads Value straight from the slot without looking at its ObjectType, so no unboxing or
        /// conversion happens on this path.
        /// </summary>
        static StackObject* AssignFromStack_DropTiming_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @DropTiming = ptr_of_this_method->Value;
            ((global::Fish.Config.CfgBossDrop.CfgBossDropTable)o).DropTiming = @DropTiming;
            // The pointer comes back unchanged; this delegate does not move the stack.
            return ptr_of_this_method;
        }

        static object get_ItemStr_1(ref object o)
        {
            return ((global::Fish.Config.CfgBossDrop.CfgBossDropTable)o).ItemStr;
        }
        /// <summary>
        /// Strings take the object path: PushObject records the reference in __mStack and returns
        /// the next slot.
        /// </summary>
        static StackObject* CopyToStack_ItemStr_1(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgBossDrop.CfgBossDropTable)o).ItemStr;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// The cast to System.String accepts null and throws InvalidCastException for any object
        /// that is not a string.
        /// </summary>
        static void set_ItemStr_1(ref object o, object v)
        {
            ((global::Fish.Config.CfgBossDrop.CfgBossDropTable)o).ItemStr = (System.String)v;
        }
        /// <summary>
        /// The slot's object is read with ToObject and adapted by CheckCLRTypes for System.String
        /// before it is stored.
        /// </summary>
        static StackObject* AssignFromStack_ItemStr_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @ItemStr = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgBossDrop.CfgBossDropTable)o).ItemStr = @ItemStr;
            return ptr_of_this_method;
        }

        /// <summary>
        /// MaxShowCount follows the same inline Int32 path as DropTiming.
        /// </summary>
        static object get_MaxShowCount_2(ref object o)
        {
            return ((global::Fish.Config.CfgBossDrop.CfgBossDropTable)o).MaxShowCount;
        }
        static StackObject* CopyToStack_MaxShowCount_2(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgBossDrop.CfgBossDropTable)o).MaxShowCount;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
        static void set_MaxShowCount_2(ref object o, object v)
        {
            ((global::Fish.Config.CfgBossDrop.CfgBossDropTable)o).MaxShowCount = (System.Int32)v;
        }
        static StackObject* AssignFromStack_MaxShowCount_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @MaxShowCount = ptr_of_this_method->Value;
            ((global::Fish.Config.CfgBossDrop.CfgBossDropTable)o).MaxShowCount = @MaxShowCount;
            return ptr_of_this_method;
        }

        /// <summary>
        /// DropType is also an Int32 and is kept inline in the slot.
        /// </summary>
        static object get_DropType_3(ref object o)
        {
            return ((global::Fish.Config.CfgBossDrop.CfgBossDropTable)o).DropType;
        }
        static StackObject* CopyToStack_DropType_3(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgBossDrop.CfgBossDropTable)o).DropType;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
        static void set_DropType_3(ref object o, object v)
        {
            ((global::Fish.Config.CfgBossDrop.CfgBossDropTable)o).DropType = (System.Int32)v;
        }
        static StackObject* AssignFromStack_DropType_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @DropType = ptr_of_this_method->Value;
            ((global::Fish.Config.CfgBossDrop.CfgBossDropTable)o).DropType = @DropType;
            return ptr_of_this_method;
        }

        static object get_DockStr_4(ref object o)
        {
            return ((global::Fish.Config.CfgBossDrop.CfgBossDropTable)o).DockStr;
        }
        /// <summary>
        /// DockStr takes the object path, the same as ItemStr.
        /// </summary>
        static StackObject* CopyToStack_DockStr_4(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgBossDrop.CfgBossDropTable)o).DockStr;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_DockStr_4(ref object o, object v)
        {
            ((global::Fish.Config.CfgBossDrop.CfgBossDropTable)o).DockStr = (System.String)v;
        }
        static StackObject* AssignFromStack_DockStr_4(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @DockStr = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgBossDrop.CfgBossDropTable)o).DockStr = @DockStr;
            return ptr_of_this_method;
        }

        /// <summary>
        /// IsFlyDock is declared as Int32, so it also travels as an Integer slot, and its setter
        /// needs a boxed Int32.
        /// </summary>
        static object get_IsFlyDock_5(ref object o)
        {
            return ((global::Fish.Config.CfgBossDrop.CfgBossDropTable)o).IsFlyDock;
        }
        static StackObject* CopyToStack_IsFlyDock_5(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgBossDrop.CfgBossDropTable)o).IsFlyDock;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
        static void set_IsFlyDock_5(ref object o, object v)
        {
            ((global::Fish.Config.CfgBossDrop.CfgBossDropTable)o).IsFlyDock = (System.Int32)v;
        }
        /// <summary>
        /// The slot's Value is stored unchanged, so any integer is written, not only 0 or 1.
        /// </summary>
        static StackObject* AssignFromStack_IsFlyDock_5(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @IsFlyDock = ptr_of_this_method->Value;
            ((global::Fish.Config.CfgBossDrop.CfgBossDropTable)o).IsFlyDock = @IsFlyDock;
            return ptr_of_this_method;
        }



    }
}
