/*
 * Lets interpreted script code read and write the bool field useShadow of ShadowPassOnOff.
 * Register looks the field up once and registers a boxed getter/setter pair and a stack pair. The
 * stack pair keeps the bool inline in an interpreter slot tagged ObjectTypes.Integer. True is
 * stored as 1 and false as 0, and only a stored 1 reads back as true.
 */
using System;
using System.Reflection;
using ILRuntime.Runtime;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.CLR.Method;
using ILRuntime.Other;
using ILRuntime.Runtime.Generated;

namespace ILRuntime.Runtime.Generated
{
    unsafe class ShadowPassOnOff_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            FieldInfo field;
            Type type = typeof(global::ShadowPassOnOff);

            field = type.GetField("useShadow", flag);
            app.RegisterCLRFieldGetter(field, get_useShadow_0);
            app.RegisterCLRFieldSetter(field, set_useShadow_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_useShadow_0, AssignFromStack_useShadow_0);


        }

        static object get_useShadow_0(ref object o)
        {
            return ((global::ShadowPassOnOff)o).useShadow;
        }

        /// <summary>
        /// The bool is written inline as an Integer slot, 1 for true and 0 for false. The method
        /// returns __ret + 1 because one slot was filled.
        /// </summary>
        static StackObject* CopyToStack_useShadow_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::ShadowPassOnOff)o).useShadow;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method?1:0;
            return __ret + 1;
        }

        /// <summary>
        /// Unboxing to bool requires a boxed bool; null or a boxed int throws.
        /// </summary>
        static void set_useShadow_0(ref object o, object v)
        {
            ((global::ShadowPassOnOff)o).useShadow = (System.Boolean)v;
        }

        /// <summary>
        /// The comparison is with exactly 1, so a slot Value of 2 or -1 sets useShadow to false.
        /// The pointer is returned unchanged.
        /// </summary>
        static StackObject* AssignFromStack_useShadow_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Boolean @useShadow = ptr_of_this_method->Value == 1;
            ((global::ShadowPassOnOff)o).useShadow = useShadow;
            return ptr_of_this_method;
        }


    }
}
