/*
 * Binds the four public fields of FmodSound.EventParam to the ILRuntime interpreter. For each
 * field, Register installs a getter and setter that work on boxed objects. It also installs a pair
 * of handlers that move the value directly between the field and an interpreter stack slot.
 * Strings travel as object entries through the __mStack list, while the Boolean field is packed
 * into an Integer slot as 1 or 0.
 */
using System;
using System.Reflection;
using System.Linq;


using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class FmodSound_EventParam_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance;
            FieldInfo field;
            Type type = typeof(FmodSound.EventParam);

            field = type.GetField("eventName", flag);
            app.RegisterCLRFieldGetter(field, get_eventName_0);
            app.RegisterCLRFieldSetter(field, set_eventName_0);
            // The copy and assign pair works on stack slots rather than object values, so the
            // Boolean field can be moved as a plain integer.
            app.RegisterCLRFieldBinding(field, CopyToStack_eventName_0, AssignFromStack_eventName_0);
            field = type.GetField("paramName", flag);
            app.RegisterCLRFieldGetter(field, get_paramName_1);
            app.RegisterCLRFieldSetter(field, set_paramName_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_paramName_1, AssignFromStack_paramName_1);
            field = type.GetField("paramValue", flag);
            app.RegisterCLRFieldGetter(field, get_paramValue_2);
            app.RegisterCLRFieldSetter(field, set_paramValue_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_paramValue_2, AssignFromStack_paramValue_2);
            field = type.GetField("isTransition", flag);
            app.RegisterCLRFieldGetter(field, get_isTransition_3);
            app.RegisterCLRFieldSetter(field, set_isTransition_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_isTransition_3, AssignFromStack_isTransition_3);


        }



        /// <summary>
        /// Boxed access: o is the EventParam instance passed as object, and the field value comes
        /// back as object.
        /// </summary>
        static object get_eventName_0(ref object o)
        {
            return ((FmodSound.EventParam)o).eventName;
        }

        static StackObject* CopyToStack_eventName_0(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((FmodSound.EventParam)o).eventName;
            // PushObject stores the string reference as an object entry at __ret and returns the
            // slot after it.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_eventName_0(ref object o, object v)
        {
            ((FmodSound.EventParam)o).eventName = (System.String)v;
        }

        /// <summary>
        /// Reads the new value from the slot at ptr_of_this_method and converts it to a CLR string
        /// through CheckCLRTypes before assigning it. The pointer is returned unchanged.
        /// </summary>
        static StackObject* AssignFromStack_eventName_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @eventName = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((FmodSound.EventParam)o).eventName = @eventName;
            return ptr_of_this_method;
        }

        static object get_paramName_1(ref object o)
        {
            return ((FmodSound.EventParam)o).paramName;
        }

        static StackObject* CopyToStack_paramName_1(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((FmodSound.EventParam)o).paramName;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_paramName_1(ref object o, object v)
        {
            ((FmodSound.EventParam)o).paramName = (System.String)v;
        }

        static StackObject* AssignFromStack_paramName_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @paramName = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((FmodSound.EventParam)o).paramName = @paramName;
            return ptr_of_this_method;
        }

        static object get_paramValue_2(ref object o)
        {
            return ((FmodSound.EventParam)o).paramValue;
        }

        /// <summary>
        /// Unboxing to System.Single throws InvalidCastException unless v is a boxed float.
        /// </summary>
        static void set_paramValue_2(ref object o, object v)
        {
            ((FmodSound.EventParam)o).paramValue = (System.Single)v;
        }


        static object get_isTransition_3(ref object o)
        {
            return ((FmodSound.EventParam)o).isTransition;
        }

        static StackObject* CopyToStack_isTransition_3(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((FmodSound.EventParam)o).isTransition;
            // The Boolean has no slot type of its own, so it is written as Integer 1 or 0, and the
            // returned pointer is one slot higher.
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method ? 1 : 0;
            return __ret + 1;
        }

        /// <summary>
        /// The cast throws InvalidCastException if v is not a boxed bool; a boxed int 1, for
        /// example, fails.
        /// </summary>
        static void set_isTransition_3(ref object o, object v)
        {
            ((FmodSound.EventParam)o).isTransition = (System.Boolean)v;
        }

        static StackObject* AssignFromStack_isTransition_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // This mirrors the encoding in CopyToStack_isTransition_3: only a stored 1 yields
            // true, and 0 or any other integer assigns false.
            System.Boolean @isTransition = ptr_of_this_method->Value == 1;
            ((FmodSound.EventParam)o).isTransition = isTransition;
            return ptr_of_this_method;
        }



    }
}
