/*
 * Gives interpreted code access to the four public instance fields of
 * Fish.Config.Cfg3rdCheckIn.PassData. NItemId and EItemId are strings, and NItemCount and
 * EItemCount are Int64. Register installs a boxed getter and setter for each field and a stack
 * binding pair for each. This lets the interpreter either pass object values or copy directly
 * between a field and a StackObject slot. The string handlers route the value through __mStack,
 * because a reference cannot sit inline in a slot.
 */
using System;
using System.Reflection;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class Fish_Config_Binding_Cfg3rdCheckIn_Binding_PassData_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // Public plus DeclaredOnly limits the lookup to fields declared on PassData itself.
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            Type type = typeof(global::Fish.Config.Cfg3rdCheckIn.PassData);
            FieldInfo field;

            // The numeric suffix, 0 to 3, ties each field to its own set of handlers; a name that
            // GetField cannot find yields a null field here.
            field = type.GetField("NItemId", flag);
            app.RegisterCLRFieldGetter(field, get_NItemId_0);
            app.RegisterCLRFieldSetter(field, set_NItemId_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_NItemId_0, AssignFromStack_NItemId_0);

            field = type.GetField("EItemId", flag);
            app.RegisterCLRFieldGetter(field, get_EItemId_1);
            app.RegisterCLRFieldSetter(field, set_EItemId_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_EItemId_1, AssignFromStack_EItemId_1);

            field = type.GetField("NItemCount", flag);
            app.RegisterCLRFieldGetter(field, get_NItemCount_2);
            app.RegisterCLRFieldSetter(field, set_NItemCount_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_NItemCount_2, AssignFromStack_NItemCount_2);

            field = type.GetField("EItemCount", flag);
            app.RegisterCLRFieldGetter(field, get_EItemCount_3);
            app.RegisterCLRFieldSetter(field, set_EItemCount_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_EItemCount_3, AssignFromStack_EItemCount_3);


        }



        static object get_NItemId_0(ref object o)
        {
            return ((global::Fish.Config.Cfg3rdCheckIn.PassData)o).NItemId;
        }
        /// <summary>
        /// Strings are references, so PushObject stores the value through __mStack instead of in
        /// the slot's Value and returns the next slot.
        /// </summary>
        static StackObject* CopyToStack_NItemId_0(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.Cfg3rdCheckIn.PassData)o).NItemId;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// A null v leaves NItemId null; a non-string v throws InvalidCastException.
        /// </summary>
        static void set_NItemId_0(ref object o, object v)
        {
            ((global::Fish.Config.Cfg3rdCheckIn.PassData)o).NItemId = (System.String)v;
        }
        static StackObject* AssignFromStack_NItemId_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The slot holds a reference, so ToObject fetches it through __mStack and
            // CheckCLRTypes adapts it to string; the pointer is returned unchanged.
            System.String @NItemId = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.Cfg3rdCheckIn.PassData)o).NItemId = NItemId;
            return ptr_of_this_method;
        }
        static object get_EItemId_1(ref object o)
        {
            return ((global::Fish.Config.Cfg3rdCheckIn.PassData)o).EItemId;
        }
        /// <summary>
        /// Same reference path as NItemId: the value goes through __mStack and the next slot is
        /// returned.
        /// </summary>
        static StackObject* CopyToStack_EItemId_1(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.Cfg3rdCheckIn.PassData)o).EItemId;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_EItemId_1(ref object o, object v)
        {
            ((global::Fish.Config.Cfg3rdCheckIn.PassData)o).EItemId = (System.String)v;
        }
        /// <summary>
        /// Mirrors the NItemId handler: the string comes from the slot through __mStack and the
        /// pointer is returned unchanged.
        /// </summary>
        static StackObject* AssignFromStack_EItemId_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @EItemId = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.Cfg3rdCheckIn.PassData)o).EItemId = EItemId;
            return ptr_of_this_method;
        }
        /// <summary>
        /// Boxes the Int64, so each call returns a newly allocated object.
        /// </summary>
        static object get_NItemCount_2(ref object o)
        {
            return ((global::Fish.Config.Cfg3rdCheckIn.PassData)o).NItemCount;
        }
        /// <summary>
        /// The unboxing cast needs a boxed Int64; a boxed Int32 such as 5 instead of 5L throws
        /// InvalidCastException.
        /// </summary>
        static void set_NItemCount_2(ref object o, object v)
        {
            ((global::Fish.Config.Cfg3rdCheckIn.PassData)o).NItemCount = (System.Int64)v;
        }
        static object get_EItemCount_3(ref object o)
        {
            return ((global::Fish.Config.Cfg3rdCheckIn.PassData)o).EItemCount;
        }
        /// <summary>
        /// The same unboxing rule as NItemCount applies: v must be a boxed Int64.
        /// </summary>
        static void set_EItemCount_3(ref object o, object v)
        {
            ((global::Fish.Config.Cfg3rdCheckIn.PassData)o).EItemCount = (System.Int64)v;
        }



    }
}
