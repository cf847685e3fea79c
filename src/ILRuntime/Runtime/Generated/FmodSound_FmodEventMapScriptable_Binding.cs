/*
 * Lets interpreted script call FmodSound.FmodEventMapScriptable.GetSoundEventParam and access its
 * bankNames field. Register finds the overload of GetSoundEventParam that takes one string, and
 * the public bankNames field. The method handler takes the string argument and the instance off
 * the interpreter stack, calls the real method, and pushes its result. The field handlers read and
 * replace the whole string array reference, so element changes made through one side are seen by
 * the other.
 */
using System;
using System.Reflection;


using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;

namespace ILRuntime.Runtime.Generated
{
    unsafe class FmodSound_FmodEventMapScriptable_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance;
            MethodBase method;
            FieldInfo field;
            Type[] args;
            Type type = typeof(FmodSound.FmodEventMapScriptable);

            args = new Type[]{typeof(System.String)};
            method = type.GetMethod("GetSoundEventParam", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetSoundEventParam_0);

            field = type.GetField("bankNames", flag);
            app.RegisterCLRFieldGetter(field, get_bankNames_0);
            app.RegisterCLRFieldSetter(field, set_bankNames_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_bankNames_0, AssignFromStack_bankNames_0);


        }


        static StackObject* GetSoundEventParam_0(ILIntepreter __intp, StackObject* __esp, ILRuntime.Other.UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // For an instance call, the instance sits below its argument, so two slots are
            // consumed. __ret, at __esp-2, is the instance's slot, and the result is later written
            // there.
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            System.String @eventName = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            // Each slot is freed right after its value is read, before the lower slot is
            // overwritten by the result.
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            FmodSound.FmodEventMapScriptable instance_of_this_method = (FmodSound.FmodEventMapScriptable)typeof(FmodSound.FmodEventMapScriptable).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.GetSoundEventParam(@eventName);

            // The result is pushed where the instance was, leaving the stack one slot lower than
            // on entry: two values consumed, one pushed.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }


        static object get_bankNames_0(ref object o)
        {
            return ((FmodSound.FmodEventMapScriptable)o).bankNames;
        }

        static StackObject* CopyToStack_bankNames_0(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((FmodSound.FmodEventMapScriptable)o).bankNames;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Assigning replaces the array reference itself. A non-null v that is not a string[] makes
        /// the cast throw InvalidCastException.
        /// </summary>
        static void set_bankNames_0(ref object o, object v)
        {
            ((FmodSound.FmodEventMapScriptable)o).bankNames = (System.String[])v;
        }

        static StackObject* AssignFromStack_bankNames_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The whole array arrives as a single object from the stack slot and is cast back to
            // string[] before it replaces the field.
            System.String[] @bankNames = (System.String[])typeof(System.String[]).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((FmodSound.FmodEventMapScriptable)o).bankNames = bankNames;
            return ptr_of_this_method;
        }



    }
}
