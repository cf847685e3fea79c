/*
 * Lets interpreted scripts call the static members of Fish.Config.CfgPetCannon directly, without
 * going through reflection at run time. Register looks up LoadData(), GetList(int) and the field
 * _dataPetCannon once, and hands the static functions below to the AppDomain. After that, the
 * interpreter calls those functions whenever a script uses one of these members. The method
 * wrappers take their arguments from the interpreter's evaluation stack and write any result back
 * onto it. The field wrappers read or write the static dictionary, either as a boxed object or
 * through a stack slot.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Other;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Fish_Config_Binding_CfgPetCannon_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly limits the lookup to members declared on CfgPetCannon itself, of any
            // visibility and whether static or not; if nothing matches, GetMethod or GetField
            // returns null.
            BindingFlags flag = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            FieldInfo field;
            Type[] args;
            Type type = typeof(Fish.Config.CfgPetCannon);
            // An empty argument array selects the parameterless LoadData overload; the Int32 array
            // below selects GetList(int).
            args = new Type[]{};
            method = type.GetMethod("LoadData", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, LoadData_0);
            args = new Type[]{typeof(System.Int32)};
            method = type.GetMethod("GetList", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetList_1);

            // The field gets four accessors: the boxed getter and setter, plus the pair that
            // copies it to a stack slot and assigns it from one.
            field = type.GetField("_dataPetCannon", flag);
            app.RegisterCLRFieldGetter(field, get__dataPetCannon_0);
            app.RegisterCLRFieldSetter(field, set__dataPetCannon_0);
            app.RegisterCLRFieldBinding(field, CopyToStack__dataPetCannon_0, AssignFromStack__dataPetCannon_0);


        }


        static StackObject* LoadData_0(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Minus by 0: LoadData takes no arguments and returns nothing, so the stack top passed
            // in is returned unchanged.
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);

            Fish.Config.CfgPetCannon.LoadData();
            return __ret;
        }

        static StackObject* GetList_1(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // The single int argument occupies the slot one below __esp, and that same slot
            // becomes the return slot, so the result overwrites the argument.
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // An Int32 argument is stored inline in the slot's Value, so it is read without
            // unboxing.
            System.Int32 @cfgId = ptr_of_this_method->Value;

            var result_of_this_method = Fish.Config.CfgPetCannon.GetList(@cfgId);

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }


        /// <summary>
        /// The receiver o is ignored here and in the other accessors because _dataPetCannon is
        /// static.
        /// </summary>
        static object get__dataPetCannon_0(ref object o)
        {
            return Fish.Config.CfgPetCannon._dataPetCannon;
        }

        static StackObject* CopyToStack__dataPetCannon_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = Fish.Config.CfgPetCannon._dataPetCannon;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set__dataPetCannon_0(ref object o, object v)
        {
            // This is a reference cast: null is accepted, and an object of any other type throws
            // InvalidCastException.
            Fish.Config.CfgPetCannon._dataPetCannon = (System.Collections.Generic.Dictionary<System.Int32, Fish.Config.CfgPetCannon.DataPetCannon>)v;
        }

        static StackObject* AssignFromStack__dataPetCannon_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The slot is turned into a CLR object and passed through CheckCLRTypes before the
            // cast; the pointer returned is the same slot that was read.
            Fish.Config.CfgPetCannon._dataPetCannon = (System.Collections.Generic.Dictionary<System.Int32, Fish.Config.CfgPetCannon.DataPetCannon>)typeof(System.Collections.Generic.Dictionary<System.Int32, Fish.Config.CfgPetCannon.DataPetCannon>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            return ptr_of_this_method;
        }



    }
}
