/*
 * Lets interpreted ILRuntime code read and write the string fields desc, title and target on
 * ConfigAchievement instances without reflection. For each field, Register attaches a boxed getter
 * and setter plus a stack pair that copies the value to or from an interpreter stack slot. Every
 * accessor casts its receiver o to ConfigAchievement, so the object passed in must be a non-null
 * instance of that type.
 */
using System;
using System.Reflection;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using ILRuntime.CLR.Utils;
using ILRuntime.Other;

namespace ILRuntime.Runtime.Generated
{
    /// <summary>
    /// Marked unsafe because the stack delegates work on raw StackObject pointers.
    /// </summary>
    unsafe class Fish_Config_Binding_ConfigAchievement_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // Only public fields declared on ConfigAchievement itself match these flags, whether
            // static or instance.
            System.Reflection.BindingFlags flag = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly;
            Type type = typeof(global::Fish.Config.ConfigAchievement);
            FieldInfo field;


            // The fields are registered in the order desc, title, target, and their delegates
            // carry the suffixes 0, 1 and 2 to keep the names distinct.
            field = type.GetField("desc", flag);
            app.RegisterCLRFieldGetter(field, get_desc_0);
            app.RegisterCLRFieldSetter(field, set_desc_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_desc_0, AssignFromStack_desc_0);
            field = type.GetField("title", flag);
            app.RegisterCLRFieldGetter(field, get_title_1);
            app.RegisterCLRFieldSetter(field, set_title_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_title_1, AssignFromStack_title_1);
            field = type.GetField("target", flag);
            app.RegisterCLRFieldGetter(field, get_target_2);
            app.RegisterCLRFieldSetter(field, set_target_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_target_2, AssignFromStack_target_2);


        }



        /// <summary>
        /// If o is not a ConfigAchievement the cast throws InvalidCastException, and if o is null
        /// reading the field throws NullReferenceException.
        /// </summary>
        static object get_desc_0(ref object o)
        {
            return ((global::Fish.Config.ConfigAchievement)o).desc;
        }


        /// <summary>
        /// Pushes desc at __ret, with __mStack holding the string object, and returns the pointer
        /// PushObject gives back.
        /// </summary>
        static StackObject* CopyToStack_desc_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.ConfigAchievement)o).desc;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }


        /// <summary>
        /// v is cast directly to string, so null is stored as is and any other type throws
        /// InvalidCastException.
        /// </summary>
        static void set_desc_0(ref object o, object v)
        {
            ((global::Fish.Config.ConfigAchievement)o).desc = (System.String)v;
        }


        /// <summary>
        /// Reads the slot object through the AppDomain and runs it through CheckCLRTypes for
        /// string. It then stores the result in desc and returns the slot pointer unchanged, so
        /// popping stays with the interpreter.
        /// </summary>
        static StackObject* AssignFromStack_desc_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @desc = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.ConfigAchievement)o).desc = @desc;
            return ptr_of_this_method;
        }
        /// <summary>
        /// Same boxed read as desc, applied to title.
        /// </summary>
        static object get_title_1(ref object o)
        {
            return ((global::Fish.Config.ConfigAchievement)o).title;
        }


        static StackObject* CopyToStack_title_1(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.ConfigAchievement)o).title;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }


        static void set_title_1(ref object o, object v)
        {
            ((global::Fish.Config.ConfigAchievement)o).title = (System.String)v;
        }


        /// <summary>
        /// Same slot-to-field path as desc, storing into title.
        /// </summary>
        static StackObject* AssignFromStack_title_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @title = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.ConfigAchievement)o).title = @title;
            return ptr_of_this_method;
        }
        /// <summary>
        /// Boxed read of target, the last registered field, with the same cast rules on o.
        /// </summary>
        static object get_target_2(ref object o)
        {
            return ((global::Fish.Config.ConfigAchievement)o).target;
        }


        static StackObject* CopyToStack_target_2(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.ConfigAchievement)o).target;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }


        static void set_target_2(ref object o, object v)
        {
            ((global::Fish.Config.ConfigAchievement)o).target = (System.String)v;
        }


        /// <summary>
        /// Converts the slot value for string, stores it in target, and returns the slot pointer
        /// unchanged.
        /// </summary>
        static StackObject* AssignFromStack_target_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @target = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.ConfigAchievement)o).target = @target;
            return ptr_of_this_method;
        }


    }
}
