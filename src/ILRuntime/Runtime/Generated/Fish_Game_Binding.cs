/*
 * Exposes static members of Fish.Game to interpreted scripts. Register redirects the three
 * package-name property getters to handlers that read the static property and push the result onto
 * the interpreter stack. It also registers getter, setter and stack delegates for the static
 * fields playing, tableId and seatId. Because all of these members are static, the field delegates
 * ignore the instance argument `o`, and the redirections take no instance pointer. Field values
 * are written into the StackObject slot directly as Integer, while property results go through
 * PushObject and the managed object list.
 */
using System;
using System.Reflection;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using AutoList = ILRuntime.Other.UncheckedList<object>;

namespace ILRuntime.Runtime.Generated
{
    partial class Fish_Game_Binding
    {
        public static unsafe void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            FieldInfo field;
            Type[] args;
            Type type = typeof(Fish.Game);
            // An empty Type array selects the parameterless overload. Properties are found through
            // their accessor method names, such as get_FishPackageName.
            args = new Type[]{};
            method = type.GetMethod("get_FishPackageName", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_FishPackageName_0);
            args = new Type[]{};
            method = type.GetMethod("get_BasePackageName", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_BasePackageName_1);
            args = new Type[]{};
            method = type.GetMethod("get_MiniGamesPackageName", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_MiniGamesPackageName_2);
            // Static in the shared flags is what lets GetField find these static fields.
            field = type.GetField("playing", flag);
            app.RegisterCLRFieldGetter(field, get_playing_0);
            app.RegisterCLRFieldSetter(field, set_playing_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_playing_0, AssignFromStack_playing_0);
            field = type.GetField("tableId", flag);
            app.RegisterCLRFieldGetter(field, get_tableId_1);
            app.RegisterCLRFieldSetter(field, set_tableId_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_tableId_1, AssignFromStack_tableId_1);
            field = type.GetField("seatId", flag);
            app.RegisterCLRFieldGetter(field, get_seatId_2);
            app.RegisterCLRFieldSetter(field, set_seatId_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_seatId_2, AssignFromStack_seatId_2);
        }

        /// <summary>
        /// With no parameters and no instance, the return slot is `__esp` minus 0, the current
        /// stack top. The result is pushed there, and the pointer past it goes back to the
        /// interpreter.
        /// </summary>
        static unsafe StackObject* get_FishPackageName_0(ILIntepreter __intp, StackObject* __esp, AutoList __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);
            var result_of_this_method = Fish.Game.FishPackageName;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Same redirection shape, reading BasePackageName.
        /// </summary>
        static unsafe StackObject* get_BasePackageName_1(ILIntepreter __intp, StackObject* __esp, AutoList __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);
            var result_of_this_method = Fish.Game.BasePackageName;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Same redirection shape, reading MiniGamesPackageName.
        /// </summary>
        static unsafe StackObject* get_MiniGamesPackageName_2(ILIntepreter __intp, StackObject* __esp, AutoList __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);
            var result_of_this_method = Fish.Game.MiniGamesPackageName;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }


        /// <summary>
        /// `o` is never read because the field is static, so any target, null included, works.
        /// </summary>
        static object get_playing_0(ref object o)
        {
            return Fish.Game.playing;
        }

        /// <summary>
        /// A bool is encoded in the slot as Integer 1 or 0. Returning `__ret + 1` moves the top
        /// past the one slot used.
        /// </summary>
        static unsafe StackObject* CopyToStack_playing_0(ref object o, ILIntepreter __intp, StackObject* __ret, AutoList __mStack)
        {
            var result_of_this_method = Fish.Game.playing;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method ? 1 : 0;
            return __ret + 1;
        }

        /// <summary>
        /// Unboxing needs a boxed bool exactly. A boxed int 1 throws InvalidCastException.
        /// </summary>
        static void set_playing_0(ref object o, object v)
        {
            Fish.Game.playing = (System.Boolean)v;
        }

        static unsafe StackObject* AssignFromStack_playing_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, AutoList __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Only a Value of exactly 1 reads as true. 0, 2 and -1 all become false, which matches
            // the 1/0 encoding written by CopyToStack_playing_0.
            bool @playing = ptr_of_this_method->Value == 1;
            Fish.Game.playing = @playing;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Returns the long boxed, so each read through this path allocates a new box.
        /// </summary>
        static object get_tableId_1(ref object o)
        {
            return Fish.Game.tableId;
        }

        static void set_tableId_1(ref object o, object v)
        {
            // Unboxing requires a boxed long. A boxed int such as 5 throws InvalidCastException
            // rather than widening.
            Fish.Game.tableId = (System.Int64)v;
        }

        static object get_seatId_2(ref object o)
        {
            return Fish.Game.seatId;
        }

        /// <summary>
        /// An int fits the Integer slot's Value with no conversion, so seat 3 is stored as Value 3.
        /// </summary>
        static unsafe StackObject* CopyToStack_seatId_2(ref object o, ILIntepreter __intp, StackObject* __ret, AutoList __mStack)
        {
            var result_of_this_method = Fish.Game.seatId;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        static void set_seatId_2(ref object o, object v)
        {
            // Unboxing requires a boxed int. A boxed long or short throws InvalidCastException.
            Fish.Game.seatId = (System.Int32)v;
        }

        static unsafe StackObject* AssignFromStack_seatId_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, AutoList __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Reads the slot's Value as the int directly, without checking ObjectType, and returns
            // the pointer unchanged.
            int @seatId = ptr_of_this_method->Value;
            Fish.Game.seatId = @seatId;
            return ptr_of_this_method;
        }


    }
}
