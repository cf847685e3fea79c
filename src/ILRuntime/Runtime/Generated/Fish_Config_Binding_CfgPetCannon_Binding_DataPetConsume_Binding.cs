/*
 * Exposes the int fields itemId and getEnergy of Fish.Config.CfgPetCannon.DataPetConsume to
 * ILRuntime-interpreted code without going through reflection. Register looks up each field by
 * name and gives the AppDomain two pairs of delegates for it. The first pair is a boxed getter and
 * setter that take and return object. The second pair moves the int straight between the instance
 * and an interpreter StackObject slot. Both pairs cast the target to DataPetConsume, so passing
 * any other object throws InvalidCastException.
 */
using System;
using System.Reflection;

using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Other;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Fish_Config_Binding_CfgPetCannon_Binding_DataPetConsume_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly limits the lookups by name to fields declared on DataPetConsume itself,
            // so a field inherited from a base type would not be found.
            BindingFlags flag = BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;
            FieldInfo field;
            Type[] args;
            Type type = typeof(global::Fish.Config.CfgPetCannon.DataPetConsume);

            field = type.GetField("itemId", flag);
            app.RegisterCLRFieldGetter(field, get_itemId_0);
            app.RegisterCLRFieldSetter(field, set_itemId_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_itemId_0, AssignFromStack_itemId_0);
            field = type.GetField("getEnergy", flag);
            app.RegisterCLRFieldGetter(field, get_getEnergy_1);
            app.RegisterCLRFieldSetter(field, set_getEnergy_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_getEnergy_1, AssignFromStack_getEnergy_1);


        }

        static object get_itemId_0(ref object o)
        {
            return ((global::Fish.Config.CfgPetCannon.DataPetConsume)o).itemId;
        }
        /// <summary>
        /// Writes the field into the slot at __ret, tagging it Integer and storing the value
        /// inline. It returns __ret + 1 as the next free slot, so one read grows the stack by
        /// exactly one entry.
        /// </summary>
        static StackObject* CopyToStack_itemId_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgPetCannon.DataPetConsume)o).itemId;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
        /// <summary>
        /// v must be a boxed int. Unboxing a boxed long or short throws InvalidCastException, and a
        /// null v throws NullReferenceException.
        /// </summary>
        static void set_itemId_0(ref object o, object v)
        {
            ((global::Fish.Config.CfgPetCannon.DataPetConsume)o).itemId = (System.Int32)v;
        }
        /// <summary>
        /// Takes the int stored inline in the slot's Value without checking ObjectType, and returns
        /// the same pointer unchanged.
        /// </summary>
        static StackObject* AssignFromStack_itemId_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @itemId = ptr_of_this_method->Value;
            ((global::Fish.Config.CfgPetCannon.DataPetConsume)o).itemId = @itemId;
            return ptr_of_this_method;
        }

        static object get_getEnergy_1(ref object o)
        {
            return ((global::Fish.Config.CfgPetCannon.DataPetConsume)o).getEnergy;
        }
        /// <summary>
        /// Uses the same inline Integer write as CopyToStack_itemId_0, here for getEnergy.
        /// </summary>
        static StackObject* CopyToStack_getEnergy_1(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgPetCannon.DataPetConsume)o).getEnergy;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
        static void set_getEnergy_1(ref object o, object v)
        {
            ((global::Fish.Config.CfgPetCannon.DataPetConsume)o).getEnergy = (System.Int32)v;
        }
        static StackObject* AssignFromStack_getEnergy_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @getEnergy = ptr_of_this_method->Value;
            ((global::Fish.Config.CfgPetCannon.DataPetConsume)o).getEnergy = @getEnergy;
            return ptr_of_this_method;
        }



    }
}
