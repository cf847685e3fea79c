/*
 * Binds three fields of Serialize.LoginIcon for interpreted script code: a string, an int and a
 * bool. Register wires each field to a boxed getter/setter pair and to a pair that copies the
 * value directly to or from an interpreter stack slot. The string uses the slot's managed-object
 * path through __mStack. The int and the bool are held inline in the slot as ObjectTypes.Integer,
 * with the bool encoded as 1 or 0. Handlers are matched by name, and their numeric suffix follows
 * the order in which Register looks the fields up.
 */
using System;
using System.Reflection;
using ILRuntime.Runtime;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Other;
using ILRuntime.Runtime.Generated;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Serialize_LoginIcon_Binding
    {
        /// <summary>
        /// Public, instance or static fields are found, but only those declared on LoginIcon
        /// itself, because DeclaredOnly is set; inherited fields are not matched.
        /// </summary>
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            FieldInfo field;
            Type type = typeof(global::Serialize.LoginIcon);

            field = type.GetField("loginType", flag);
            app.RegisterCLRFieldGetter(field, get_loginType_0);
            app.RegisterCLRFieldSetter(field, set_loginType_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_loginType_0, AssignFromStack_loginType_0);

            field = type.GetField("iconWidth", flag);
            app.RegisterCLRFieldGetter(field, get_iconWidth_1);
            app.RegisterCLRFieldSetter(field, set_iconWidth_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_iconWidth_1, AssignFromStack_iconWidth_1);

            field = type.GetField("visible", flag);
            app.RegisterCLRFieldGetter(field, get_visible_2);
            app.RegisterCLRFieldSetter(field, set_visible_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_visible_2, AssignFromStack_visible_2);


        }

        static object get_loginType_0(ref object o)
        {
            return ((global::Serialize.LoginIcon)o).loginType;
        }

        /// <summary>
        /// A string is a reference, so it goes through PushObject into __mStack, and the returned
        /// pointer marks the next free slot.
        /// </summary>
        static StackObject* CopyToStack_loginType_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Serialize.LoginIcon)o).loginType;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// A cast to string accepts null; a non-string object throws InvalidCastException.
        /// </summary>
        static void set_loginType_0(ref object o, object v)
        {
            ((global::Serialize.LoginIcon)o).loginType = (System.String)v;
        }

        static StackObject* AssignFromStack_loginType_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @loginType = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Serialize.LoginIcon)o).loginType = loginType;
            return ptr_of_this_method;
        }

        static object get_iconWidth_1(ref object o)
        {
            return ((global::Serialize.LoginIcon)o).iconWidth;
        }

        /// <summary>
        /// The int is written inline: the slot is tagged Integer, its Value holds the number, and
        /// the method returns __ret + 1 because exactly one slot was filled.
        /// </summary>
        static StackObject* CopyToStack_iconWidth_1(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Serialize.LoginIcon)o).iconWidth;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        /// <summary>
        /// Unboxing to int needs v to be a boxed int exactly. A boxed long or short, or null,
        /// throws instead of converting.
        /// </summary>
        static void set_iconWidth_1(ref object o, object v)
        {
            ((global::Serialize.LoginIcon)o).iconWidth = (System.Int32)v;
        }

        /// <summary>
        /// The int is read straight from the slot's Value with no type check. The pointer comes
        /// back unchanged because assigning occupies no new slot.
        /// </summary>
        static StackObject* AssignFromStack_iconWidth_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @iconWidth = ptr_of_this_method->Value;
            ((global::Serialize.LoginIcon)o).iconWidth = iconWidth;
            return ptr_of_this_method;
        }

        static object get_visible_2(ref object o)
        {
            return ((global::Serialize.LoginIcon)o).visible;
        }

        /// <summary>
        /// The bool shares the integer slot format: true is written as 1 and false as 0, so a
        /// visible field of true pushes Value 1.
        /// </summary>
        static StackObject* CopyToStack_visible_2(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Serialize.LoginIcon)o).visible;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method?1:0;
            return __ret + 1;
        }

        /// <summary>
        /// Unboxing to bool needs a boxed bool; null or a boxed int throws.
        /// </summary>
        static void set_visible_2(ref object o, object v)
        {
            ((global::Serialize.LoginIcon)o).visible = (System.Boolean)v;
        }

        /// <summary>
        /// Only a Value of exactly 1 counts as true; 0, 2 or -1 all read as false. The result
        /// therefore matches what CopyToStack writes, 1 or 0.
        /// </summary>
        static StackObject* AssignFromStack_visible_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Boolean @visible = ptr_of_this_method->Value == 1;
            ((global::Serialize.LoginIcon)o).visible = visible;
            return ptr_of_this_method;
        }


    }
}
