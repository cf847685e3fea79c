/*
 * Exposes the priority (int) and musicName (string) fields of CfgGameMusic.MusicData to
 * interpreted code, and redirects its parameterless constructor so scripts can create instances
 * directly. Register must run against the AppDomain before use. The int field is moved through the
 * stack slot's own Value. The string travels as a reference in the managed object list. The
 * constructor leaves the new object on the interpreter stack.
 */
using System;
using System.Reflection;

using ILRuntime.CLR.TypeSystem;
using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using ILRuntime.CLR.Utils;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Fish_Config_Binding_CfgGameMusic_Binding_MusicData_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
            MethodBase method;
            FieldInfo field;
            Type[] args;
            Type type = typeof(global::Fish.Config.CfgGameMusic.MusicData);

            // Each field gets both the object-based getter and setter and the stack-based binding
            // pair.
            field = type.GetField("priority", flag);
            app.RegisterCLRFieldGetter(field, get_priority_0);
            app.RegisterCLRFieldSetter(field, set_priority_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_priority_0, AssignFromStack_priority_0);
            field = type.GetField("musicName", flag);
            app.RegisterCLRFieldGetter(field, get_musicName_1);
            app.RegisterCLRFieldSetter(field, set_musicName_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_musicName_1, AssignFromStack_musicName_1);

            // Selects the parameterless constructor; the same flags apply, so it binds whatever
            // its access level.
            args = new Type[]{};
            method = type.GetConstructor(flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Ctor_0);

        }


        static object get_priority_0(ref object o)
        {
            return ((global::Fish.Config.CfgGameMusic.MusicData)o).priority;
        }

        /// <summary>
        /// An int needs no managed-object entry: the slot is tagged as Integer and the number goes
        /// straight into Value.
        /// </summary>
        static StackObject* CopyToStack_priority_0(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgGameMusic.MusicData)o).priority;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            // Returns the slot just past the one written; for example, a write at slot 5 returns
            // slot 6 as the new top.
            return __ret + 1;
        }

        /// <summary>
        /// Unboxes `v` as Int32, so a boxed value of any other type, or null, throws.
        /// </summary>
        static void set_priority_0(ref object o, object v)
        {
            ((global::Fish.Config.CfgGameMusic.MusicData)o).priority = (System.Int32)v;
        }

        /// <summary>
        /// Reads the int straight from the slot's Value and leaves the stack pointer where it was.
        /// </summary>
        static StackObject* AssignFromStack_priority_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            int @priority = ptr_of_this_method->Value;
            ((global::Fish.Config.CfgGameMusic.MusicData)o).priority = priority;
            return ptr_of_this_method;
        }

        static object get_musicName_1(ref object o)
        {
            return ((global::Fish.Config.CfgGameMusic.MusicData)o).musicName;
        }

        /// <summary>
        /// Unlike priority, the string goes through PushObject, because references live in the
        /// managed object list and not in Value.
        /// </summary>
        static StackObject* CopyToStack_musicName_1(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgGameMusic.MusicData)o).musicName;
            __ret = ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
            return __ret;
        }

        static void set_musicName_1(ref object o, object v)
        {
            ((global::Fish.Config.CfgGameMusic.MusicData)o).musicName = (System.String)v;
        }

        static StackObject* AssignFromStack_musicName_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Like the string field in the other handlers, the value is converted with
            // CheckCLRTypes before the cast, and null stays null.
            System.String @musicName = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgGameMusic.MusicData)o).musicName = musicName;
            return ptr_of_this_method;
        }

        /// <summary>
        /// The constructor takes no arguments, so nothing is popped from the stack.
        /// </summary>
        static StackObject* Ctor_0(ILIntepreter __intp, StackObject* __esp, ILRuntime.Other.UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;

            // Subtracting zero leaves `__ret` at the current top. Pushing the new MusicData there
            // grows the stack by one slot, which holds the constructed object.
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);
            var result_of_this_method = new global::Fish.Config.CfgGameMusic.MusicData();
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }


    }
}
