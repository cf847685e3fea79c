/*
 * Exposes the string fields desc and title of Fish.ActivityTipsPointer to code run by the
 * ILRuntime interpreter. Register looks up each field by name and gives the app domain four
 * accessors for it. Two are boxed get and set delegates that work on plain object values. The
 * other two move the value directly between the field and an interpreter stack slot. Register also
 * adds a factory so the interpreter can build native arrays of the type.
 */
using System;
using System.Reflection;

using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using AutoList = ILRuntime.Other.UncheckedList<object>;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Fish_ActivityTipsPointer_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly together with both Public and NonPublic means GetField finds a field
            // only if this type declares it itself, whatever its access level. An inherited field
            // would not be found and would come back null.
            BindingFlags flag = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            FieldInfo field;
            Type type = typeof(global::Fish.ActivityTipsPointer);
            field = type.GetField("desc", flag);
            app.RegisterCLRFieldGetter(field, get_desc_0);
            app.RegisterCLRFieldSetter(field, set_desc_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_desc_0, AssignFromStack_desc_0);
            field = type.GetField("title", flag);
            app.RegisterCLRFieldGetter(field, get_title_1);
            app.RegisterCLRFieldSetter(field, set_title_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_title_1, AssignFromStack_title_1);

            // Given a length s, the delegate returns a native ActivityTipsPointer array of that
            // length; for example, s = 3 yields a three-element array.
            app.RegisterCLRCreateArrayInstance(type, s => new global::Fish.ActivityTipsPointer[s]);
        }

        static object get_desc_0(ref object o)
        {
            return ((global::Fish.ActivityTipsPointer)o).desc;
        }

        /// <summary>
        /// Reads the string from the instance and pushes it onto the interpreter stack at __ret
        /// through PushObject. It returns the stack position that PushObject reports after the
        /// push.
        /// </summary>
        static StackObject* CopyToStack_desc_0(ref object o, ILIntepreter __intp, StackObject* __ret, AutoList __mStack)
        {
            var result_of_this_method = ((global::Fish.ActivityTipsPointer)o).desc;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_desc_0(ref object o, object v)
        {
            ((global::Fish.ActivityTipsPointer)o).desc = (System.String)v;
        }

        /// <summary>
        /// The value at ptr_of_this_method is turned back into an object through the app domain,
        /// then checked and cast to System.String before it is stored. The same pointer is
        /// returned, so this method neither frees the slot nor moves past it.
        /// </summary>
        static StackObject* AssignFromStack_desc_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, AutoList __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @desc = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.ActivityTipsPointer)o).desc = @desc;
            return ptr_of_this_method;
        }

        static object get_title_1(ref object o)
        {
            return ((global::Fish.ActivityTipsPointer)o).title;
        }

        static StackObject* CopyToStack_title_1(ref object o, ILIntepreter __intp, StackObject* __ret, AutoList __mStack)
        {
            var result_of_this_method = ((global::Fish.ActivityTipsPointer)o).title;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_title_1(ref object o, object v)
        {
            ((global::Fish.ActivityTipsPointer)o).title = (System.String)v;
        }

        static StackObject* AssignFromStack_title_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, AutoList __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @title = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.ActivityTipsPointer)o).title = @title;
            return ptr_of_this_method;
        }



    }
}
