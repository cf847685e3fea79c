/*
 * Exposes the title and desc fields of Fish.CommonTipsPointer to interpreted script code by
 * registering accessors for them with the ILRuntime app domain. Register must run before scripts
 * touch these fields. Each field gets two routes: an object-based getter and setter pair, and a
 * stack-based pair that reads or writes the interpreter's evaluation stack directly. Both routes
 * cast the owner to CommonTipsPointer and treat the value as a string.
 */
using System;
using System.Reflection;
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Fish_CommonTipsPointer_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly limits the lookup to public instance fields declared on
            // CommonTipsPointer itself, so a field inherited from a base type is not matched.
            BindingFlags flag = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | BindingFlags.DeclaredOnly;
            Type type = typeof(global::Fish.CommonTipsPointer);
            FieldInfo field;
            field = type.GetField("title", flag);
            app.RegisterCLRFieldGetter(field, get_title_0);
            app.RegisterCLRFieldSetter(field, set_title_0);
            // The stack-based pair is registered against the same FieldInfo, so the interpreter
            // can reach the field either way.
            app.RegisterCLRFieldBinding(field, CopyToStack_title_0, AssignFromStack_title_0);
            field = type.GetField("desc", flag);
            app.RegisterCLRFieldGetter(field, get_desc_1);
            app.RegisterCLRFieldSetter(field, set_desc_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_desc_1, AssignFromStack_desc_1);


        }


        static object get_title_0(ref object o)
        {
            return ((global::Fish.CommonTipsPointer)o).title;
        }

        static StackObject* CopyToStack_title_0(ref object o, ILIntepreter __intp, StackObject* __ret, Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.CommonTipsPointer)o).title;
            // PushObject writes the string into the slot at __ret and returns the pointer the
            // caller carries on from.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// A null v is stored as null, while any value that is not a string makes the cast throw
        /// InvalidCastException.
        /// </summary>
        static void set_title_0(ref object o, object v)
        {
            ((global::Fish.CommonTipsPointer)o).title = (System.String)v;
        }

        static StackObject* AssignFromStack_title_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The value is read from the slot at ptr_of_this_method and passed through
            // CheckCLRTypes for string before the cast.
            System.String @value = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.CommonTipsPointer)o).title = value;
            // Returning the pointer unchanged leaves the stack position where the caller had it.
            return ptr_of_this_method;
        }

        static object get_desc_1(ref object o)
        {
            return ((global::Fish.CommonTipsPointer)o).desc;
        }

        static StackObject* CopyToStack_desc_1(ref object o, ILIntepreter __intp, StackObject* __ret, Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.CommonTipsPointer)o).desc;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_desc_1(ref object o, object v)
        {
            ((global::Fish.CommonTipsPointer)o).desc = (System.String)v;
        }

        static StackObject* AssignFromStack_desc_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @value = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.CommonTipsPointer)o).desc = value;
            return ptr_of_this_method;
        }


    }
}
