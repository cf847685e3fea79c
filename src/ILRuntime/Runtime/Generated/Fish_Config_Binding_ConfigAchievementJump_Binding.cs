/*
 * Exposes the static dictionary ConfigAchievementJump._jumpList, which maps long to int, to
 * interpreted ILRuntime code. It does this through a boxed getter and setter and through a pair
 * that moves the value to and from an interpreter stack slot. Every accessor ignores its receiver
 * o because the field is static, so any value, including null, may be passed for it.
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
    unsafe class Fish_Config_Binding_ConfigAchievementJump_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            System.Reflection.BindingFlags flag = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly;

            // With these flags _jumpList is found only if it is public and declared on
            // ConfigAchievementJump itself.
            FieldInfo field = typeof(global::Fish.Config.ConfigAchievementJump).GetField("_jumpList", flag);
            app.RegisterCLRFieldGetter(field, get__jumpList_0);
            app.RegisterCLRFieldSetter(field, set__jumpList_0);
            app.RegisterCLRFieldBinding(field, CopyToStack__jumpList_0, AssignFromStack__jumpList_0);


        }



        static object get__jumpList_0(ref object o)
        {
            return global::Fish.Config.ConfigAchievementJump._jumpList;
        }
        /// <summary>
        /// Pushes the dictionary reference at __ret, and __mStack keeps hold of the object.
        /// </summary>
        static StackObject* CopyToStack__jumpList_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = global::Fish.Config.ConfigAchievementJump._jumpList;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// A value that is not Dictionary&lt;long, int&gt; throws InvalidCastException, and null
        /// clears the field.
        /// </summary>
        static void set__jumpList_0(ref object o, object v)
        {
            global::Fish.Config.ConfigAchievementJump._jumpList = (System.Collections.Generic.Dictionary<System.Int64, System.Int32>)v;
        }
        /// <summary>
        /// Converts the slot value with CheckCLRTypes for Dictionary&lt;long, int&gt; before the
        /// cast. It returns the same slot pointer and leaves popping to the interpreter.
        /// </summary>
        static StackObject* AssignFromStack__jumpList_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Collections.Generic.Dictionary<System.Int64, System.Int32> @_jumpList = (System.Collections.Generic.Dictionary<System.Int64, System.Int32>)typeof(System.Collections.Generic.Dictionary<System.Int64, System.Int32>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            global::Fish.Config.ConfigAchievementJump._jumpList = @_jumpList;
            return ptr_of_this_method;
        }


    }
}
