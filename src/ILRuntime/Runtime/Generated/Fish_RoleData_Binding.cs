/*
 * Exposes Fish.RoleData to interpreted scripts, redirecting its methods and property getter to
 * native calls and giving its fields direct accessors. Register looks up each member by name and
 * wires it to the interpreter. A field can be reached in two ways: a getter and setter that work
 * on boxed objects, or a CopyToStack and AssignFromStack pair that moves the value straight
 * between an interpreter stack slot and the field. For static fields the object argument o is
 * ignored. For instance fields o is cast to RoleData, so it must hold one. Booleans travel on the
 * stack as Integer 1 or 0.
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
    unsafe partial class Fish_RoleData_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public;
            MethodBase method;
            FieldInfo field;
            Type[] args;
            // Every lookup below runs against this one type with the same flags.
            Type type = typeof(global::Fish.RoleData);
            args = new Type[]{typeof(System.Int64)};
            method = type.GetMethod("IsPrimaryRole", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, IsPrimaryRole_0);
            args = new Type[]{};
            method = type.GetMethod("Reset", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Reset_1);
            args = new Type[]{};
            // A property getter is looked up by its compiled accessor name get_RoleList, with an
            // empty parameter list.
            method = type.GetMethod("get_RoleList", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_RoleList_2);

            field = type.GetField("inst", flag);
            app.RegisterCLRFieldGetter(field, get_inst_0);
            app.RegisterCLRFieldSetter(field, set_inst_0);
            // Adds the stack-level pair, which reads and writes the field through an interpreter
            // stack slot alongside the boxed getter and setter registered just above.
            app.RegisterCLRFieldBinding(field, CopyToStack_inst_0, AssignFromStack_inst_0);
            field = type.GetField("popChoiceRole", flag);
            app.RegisterCLRFieldGetter(field, get_popChoiceRole_1);
            app.RegisterCLRFieldSetter(field, set_popChoiceRole_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_popChoiceRole_1, AssignFromStack_popChoiceRole_1);
            field = type.GetField("popChoiceRoleOnce", flag);
            app.RegisterCLRFieldGetter(field, get_popChoiceRoleOnce_2);
            app.RegisterCLRFieldSetter(field, set_popChoiceRoleOnce_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_popChoiceRoleOnce_2, AssignFromStack_popChoiceRoleOnce_2);
            field = type.GetField("userType", flag);
            app.RegisterCLRFieldGetter(field, get_userType_3);
            app.RegisterCLRFieldSetter(field, set_userType_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_userType_3, AssignFromStack_userType_3);
            field = type.GetField("privacyChecked", flag);
            app.RegisterCLRFieldGetter(field, get_privacyChecked_4);
            app.RegisterCLRFieldSetter(field, set_privacyChecked_4);
            app.RegisterCLRFieldBinding(field, CopyToStack_privacyChecked_4, AssignFromStack_privacyChecked_4);
            field = type.GetField("userId", flag);
            app.RegisterCLRFieldGetter(field, get_userId_5);
            app.RegisterCLRFieldSetter(field, set_userId_5);
            app.RegisterCLRFieldBinding(field, CopyToStack_userId_5, AssignFromStack_userId_5);
            field = type.GetField("createRoleEnable", flag);
            app.RegisterCLRFieldGetter(field, get_createRoleEnable_6);
            app.RegisterCLRFieldSetter(field, set_createRoleEnable_6);
            app.RegisterCLRFieldBinding(field, CopyToStack_createRoleEnable_6, AssignFromStack_createRoleEnable_6);


        }


        /// <summary>
        /// The only stack argument is the RoleData instance. Reset returns nothing, so returning
        /// __ret, the freed instance slot, leaves the stack one value shorter than on entry.
        /// </summary>
        static StackObject* Reset_1(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            global::Fish.RoleData instance_of_this_method = (global::Fish.RoleData)typeof(global::Fish.RoleData).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            instance_of_this_method.Reset();

            return __ret;
        }

        /// <summary>
        /// The single slot holds the instance. RoleList is read from it and pushed back into that
        /// same slot as an object reference; PushObject returns the pointer just past what it
        /// pushed.
        /// </summary>
        static StackObject* get_RoleList_2(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            global::Fish.RoleData instance_of_this_method = (global::Fish.RoleData)typeof(global::Fish.RoleData).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.RoleList;

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }


        /// <summary>
        /// inst is static, so o is not read.
        /// </summary>
        static object get_inst_0(ref object o)
        {
            return global::Fish.RoleData.inst;
        }

        /// <summary>
        /// Pushes the current static instance reference into the slot at __ret.
        /// </summary>
        static unsafe StackObject* CopyToStack_inst_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = global::Fish.RoleData.inst;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_inst_0(ref object o, object v)
        {
            // The cast throws InvalidCastException if v is a non-null object of another type; null
            // is stored as is.
            global::Fish.RoleData.inst = (global::Fish.RoleData)v;
        }

        /// <summary>
        /// Reads the object in the given slot, converts it with CheckCLRTypes to RoleData and
        /// stores it in the static field. The slot pointer is returned unchanged, and unlike the
        /// method redirects this does not free the slot.
        /// </summary>
        static unsafe StackObject* AssignFromStack_inst_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            global::Fish.RoleData @inst = (global::Fish.RoleData)typeof(global::Fish.RoleData).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            global::Fish.RoleData.inst = @inst;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Instance field: o must be a RoleData, or the cast throws.
        /// </summary>
        static object get_popChoiceRole_1(ref object o)
        {
            return ((global::Fish.RoleData)o).popChoiceRole;
        }

        static unsafe StackObject* CopyToStack_popChoiceRole_1(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.RoleData)o).popChoiceRole;
            __ret->ObjectType = ObjectTypes.Integer;
            // The stack has no boolean type, so true is written as Integer 1 and false as 0.
            __ret->Value = result_of_this_method ? 1 : 0;
            return __ret + 1;
        }

        /// <summary>
        /// Unboxing with (System.Boolean)v needs v to be a boxed Boolean. A null or a boxed int
        /// throws.
        /// </summary>
        static void set_popChoiceRole_1(ref object o, object v)
        {
            ((global::Fish.RoleData)o).popChoiceRole = (System.Boolean)v;
        }

        static unsafe StackObject* AssignFromStack_popChoiceRole_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Only a value of exactly 1 reads as true; any other integer, for example 2, gives
            // false.
            System.Boolean @popChoiceRole = ptr_of_this_method->Value == 1;
            ((global::Fish.RoleData)o).popChoiceRole = @popChoiceRole;
            return ptr_of_this_method;
        }

        static object get_popChoiceRoleOnce_2(ref object o)
        {
            // Same instance-field pattern as popChoiceRole: o is cast to RoleData and the bool is
            // boxed.
            return ((global::Fish.RoleData)o).popChoiceRoleOnce;
        }

        static unsafe StackObject* CopyToStack_popChoiceRoleOnce_2(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.RoleData)o).popChoiceRoleOnce;
            __ret->ObjectType = ObjectTypes.Integer;
            // true becomes 1 and false becomes 0, the encoding that
            // AssignFromStack_popChoiceRoleOnce_2 reads back.
            __ret->Value = result_of_this_method ? 1 : 0;
            return __ret + 1;
        }

        static void set_popChoiceRoleOnce_2(ref object o, object v)
        {
            ((global::Fish.RoleData)o).popChoiceRoleOnce = (System.Boolean)v;
        }

        static unsafe StackObject* AssignFromStack_popChoiceRoleOnce_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Same rule as popChoiceRole: only 1 means true.
            System.Boolean @popChoiceRoleOnce = ptr_of_this_method->Value == 1;
            ((global::Fish.RoleData)o).popChoiceRoleOnce = @popChoiceRoleOnce;
            return ptr_of_this_method;
        }

        static object get_userType_3(ref object o)
        {
            // userType is static, so o is ignored and the int comes back boxed.
            return global::Fish.RoleData.userType;
        }

        static unsafe StackObject* CopyToStack_userType_3(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = global::Fish.RoleData.userType;
            __ret->ObjectType = ObjectTypes.Integer;
            // The int goes straight into Value with no conversion; for example, userType 3 is
            // stored as Integer 3.
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        static void set_userType_3(ref object o, object v)
        {
            // Unboxing needs a boxed Int32 exactly; a boxed long or short throws
            // InvalidCastException.
            global::Fish.RoleData.userType = (System.Int32)v;
        }

        static unsafe StackObject* AssignFromStack_userType_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Takes the slot's Value as it is, without checking that ObjectType is Integer.
            System.Int32 @userType = ptr_of_this_method->Value;
            global::Fish.RoleData.userType = @userType;
            return ptr_of_this_method;
        }

        static object get_privacyChecked_4(ref object o)
        {
            // privacyChecked is static, so o plays no part.
            return global::Fish.RoleData.privacyChecked;
        }

        static unsafe StackObject* CopyToStack_privacyChecked_4(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = global::Fish.RoleData.privacyChecked;
            __ret->ObjectType = ObjectTypes.Integer;
            // Encoded the same way as the other bool fields, 1 or 0.
            __ret->Value = result_of_this_method ? 1 : 0;
            return __ret + 1;
        }

        static void set_privacyChecked_4(ref object o, object v)
        {
            global::Fish.RoleData.privacyChecked = (System.Boolean)v;
        }

        static unsafe StackObject* AssignFromStack_privacyChecked_4(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Any Value other than 1 clears privacyChecked.
            System.Boolean @privacyChecked = ptr_of_this_method->Value == 1;
            global::Fish.RoleData.privacyChecked = @privacyChecked;
            return ptr_of_this_method;
        }

        static object get_userId_5(ref object o)
        {
            // userId is static and is returned boxed as a long.
            return global::Fish.RoleData.userId;
        }

        static void set_userId_5(ref object o, object v)
        {
            // (System.Int64)v needs a boxed long. A boxed int such as 5 throws, so callers must
            // pass 5L.
            global::Fish.RoleData.userId = (System.Int64)v;
        }

        static object get_createRoleEnable_6(ref object o)
        {
            // Instance field: o must hold a RoleData.
            return ((global::Fish.RoleData)o).createRoleEnable;
        }

        static unsafe StackObject* CopyToStack_createRoleEnable_6(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.RoleData)o).createRoleEnable;
            __ret->ObjectType = ObjectTypes.Integer;
            // true is written as 1 and false as 0.
            __ret->Value = result_of_this_method ? 1 : 0;
            return __ret + 1;
        }

        static void set_createRoleEnable_6(ref object o, object v)
        {
            ((global::Fish.RoleData)o).createRoleEnable = (System.Boolean)v;
        }

        static unsafe StackObject* AssignFromStack_createRoleEnable_6(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Only 1 enables createRoleEnable; 0 or any other value disables it.
            System.Boolean @createRoleEnable = ptr_of_this_method->Value == 1;
            ((global::Fish.RoleData)o).createRoleEnable = @createRoleEnable;
            return ptr_of_this_method;
        }


    }
}
