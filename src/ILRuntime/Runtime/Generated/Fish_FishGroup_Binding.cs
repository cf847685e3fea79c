/*
 * Exposes four fields and the parameterless constructor of Fish.FishGroup to scripts run by the
 * ILRuntime interpreter. For each field, Register installs two access paths: a boxed getter/setter
 * pair that works on plain objects, and a CopyToStack/AssignFromStack pair that moves the value
 * between the field and a slot of the interpreter's evaluation stack. The int fields are copied
 * straight into or out of a slot's Value. The string field and the List<int> field go through the
 * managed object list __mStack instead. Ctor_0 stands in for a script's new FishGroup().
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Stack;
using ILRuntime.Other;
using ILRuntime.Runtime;
using Fish;

namespace ILRuntime.Runtime.Generated
{
    /// <summary>
    /// Holds only static handlers; Register is the one public entry point, and the interpreter
    /// reaches the rest through the delegates it registers.
    /// </summary>
    unsafe class Fish_FishGroup_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance | BindingFlags.DeclaredOnly;
            MethodBase method;
            FieldInfo field;
            Type[] args;
            Type type = typeof(Fish.FishGroup);
            // With these flags the field is found whatever its visibility, as long as it is
            // declared on FishGroup itself.
            field = type.GetField("grpId", flag);
            app.RegisterCLRFieldGetter(field, get_grpId_0);
            app.RegisterCLRFieldSetter(field, set_grpId_0);
            // Adds the stack-slot read/write pair for the same field, alongside the boxed getter
            // and setter registered just above.
            app.RegisterCLRFieldBinding(field, CopyToStack_grpId_0, AssignFromStack_grpId_0);


            field = type.GetField("enT", flag);
            app.RegisterCLRFieldGetter(field, get_enT_1);
            app.RegisterCLRFieldSetter(field, set_enT_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_enT_1, AssignFromStack_enT_1);


            field = type.GetField("fishesStartId", flag);
            app.RegisterCLRFieldGetter(field, get_fishesStartId_2);
            app.RegisterCLRFieldSetter(field, set_fishesStartId_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_fishesStartId_2, AssignFromStack_fishesStartId_2);


            field = type.GetField("died", flag);
            app.RegisterCLRFieldGetter(field, get_died_3);
            app.RegisterCLRFieldSetter(field, set_died_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_died_3, AssignFromStack_died_3);


            // An empty argument array makes GetConstructor select only the parameterless
            // constructor.
            args = new Type[]{};
            method = type.GetConstructor(flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Ctor_0);

        }


        /// <summary>
        /// o arrives as object, so the field value is returned through object; the int fields come
        /// back boxed.
        /// </summary>
        static object get_grpId_0(ref object o)
        {
            return ((Fish.FishGroup)o).grpId;
        }

        static unsafe StackObject* CopyToStack_grpId_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.FishGroup)o).grpId;

            // A string is a reference, so it is pushed through __mStack rather than stored inline
            // in the slot.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// The cast accepts null or a string; any other value type throws InvalidCastException.
        /// </summary>
        static void set_grpId_0(ref object o, object v)
        {
            ((Fish.FishGroup)o).grpId = (System.String)v;
        }

        static unsafe StackObject* AssignFromStack_grpId_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The slot is resolved to its object in __mStack and converted with CheckCLRTypes
            // before the cast to string.
            System.String @grpId = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));


            ((Fish.FishGroup)o).grpId = @grpId;
            // Returns the pointer it was given unchanged; this method does not move the stack.
            return ptr_of_this_method;
        }

        static object get_enT_1(ref object o)
        {
            return ((Fish.FishGroup)o).enT;
        }

        static unsafe StackObject* CopyToStack_enT_1(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.FishGroup)o).enT;
            // An int is written inline and tagged Integer so it is read from Value, and the slot
            // after it is returned as the new top.
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        /// <summary>
        /// This is an unboxing cast, so v must be a boxed Int32. A boxed long throws
        /// InvalidCastException, and null throws NullReferenceException.
        /// </summary>
        static void set_enT_1(ref object o, object v)
        {
            ((Fish.FishGroup)o).enT = (System.Int32)v;
        }

        static unsafe StackObject* AssignFromStack_enT_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // An int slot needs no __mStack lookup or type check; its Value is used directly.
            System.Int32 @enT = ptr_of_this_method->Value;


            ((Fish.FishGroup)o).enT = @enT;
            return ptr_of_this_method;
        }

        static object get_fishesStartId_2(ref object o)
        {
            return ((Fish.FishGroup)o).fishesStartId;
        }

        static unsafe StackObject* CopyToStack_fishesStartId_2(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            // Same inline int path as enT.
            var result_of_this_method = ((Fish.FishGroup)o).fishesStartId;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        static void set_fishesStartId_2(ref object o, object v)
        {
            ((Fish.FishGroup)o).fishesStartId = (System.Int32)v;
        }

        static unsafe StackObject* AssignFromStack_fishesStartId_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @fishesStartId = ptr_of_this_method->Value;


            ((Fish.FishGroup)o).fishesStartId = @fishesStartId;
            return ptr_of_this_method;
        }

        static object get_died_3(ref object o)
        {
            return ((Fish.FishGroup)o).died;
        }

        /// <summary>
        /// The list is a reference, so like grpId it is pushed through __mStack.
        /// </summary>
        static unsafe StackObject* CopyToStack_died_3(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.FishGroup)o).died;

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// The cast accepts null or a List&lt;int&gt;; any other type throws.
        /// </summary>
        static void set_died_3(ref object o, object v)
        {
            ((Fish.FishGroup)o).died = (System.Collections.Generic.List<System.Int32>)v;
        }

        static unsafe StackObject* AssignFromStack_died_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Resolved from __mStack and converted with CheckCLRTypes, the same way as grpId.
            System.Collections.Generic.List<System.Int32> @died = (System.Collections.Generic.List<System.Int32>)typeof(System.Collections.Generic.List<System.Int32>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));


            ((Fish.FishGroup)o).died = @died;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Stands in for new FishGroup() when called from a script.
        /// </summary>
        static StackObject* Ctor_0(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // There are no arguments and no instance, so Minus(__esp, 0) is the current top. The
            // new object is written there, and the stack grows by one.
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);

            var result_of_this_method = new Fish.FishGroup();

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }


    }
}
