/*
 * Lets interpreted code read and write the two public instance fields of
 * CfgPersonalInfoPath.DecorationPathTable: the string MethodDesc and the bool Jump. Register pairs
 * each field with boxed get/set delegates and with stack copy/assign delegates. Every accessor
 * casts its object argument o to DecorationPathTable and reaches the field through it. The string
 * travels as a reference on the managed object stack. The bool is stored inline in a stack slot as
 * the integer 1 or 0.
 */
using System;
using System.Reflection;
using ILRuntime.CLR.Utils;
using ILRuntime.Other;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Fish_Config_Binding_CfgPersonalInfoPath_Binding_DecorationPathTable_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // Public with DeclaredOnly matches only public fields declared on DecorationPathTable
            // itself, not inherited ones.
            BindingFlags flag = System.Reflection.BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            FieldInfo field;
            Type type = typeof(global::Fish.Config.CfgPersonalInfoPath.DecorationPathTable);
            // Fields are looked up by exact name, so renaming MethodDesc in DecorationPathTable
            // without changing this string leaves the lookup unmatched.
            field = type.GetField("MethodDesc", flag);
            app.RegisterCLRFieldGetter(field, get_MethodDesc_0);
            app.RegisterCLRFieldSetter(field, set_MethodDesc_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_MethodDesc_0, AssignFromStack_MethodDesc_0);

            field = type.GetField("Jump", flag);
            app.RegisterCLRFieldGetter(field, get_Jump_1);
            app.RegisterCLRFieldSetter(field, set_Jump_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_Jump_1, AssignFromStack_Jump_1);


        }



        static object get_MethodDesc_0(ref object o)
        {
            // Casting o throws InvalidCastException when o is not a DecorationPathTable, and a
            // null o throws NullReferenceException on the field read. The same holds for every
            // accessor below.
            return ((global::Fish.Config.CfgPersonalInfoPath.DecorationPathTable)o).MethodDesc;
        }
        static StackObject* CopyToStack_MethodDesc_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgPersonalInfoPath.DecorationPathTable)o).MethodDesc;
            // The string is pushed by reference onto the managed object stack, not stored inline
            // in the slot.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_MethodDesc_0(ref object o, object v)
        {
            ((global::Fish.Config.CfgPersonalInfoPath.DecorationPathTable)o).MethodDesc = (System.String)v;
        }
        static StackObject* AssignFromStack_MethodDesc_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The slot's object is fetched with ToObject and normalised with CheckCLRTypes, then
            // cast to string; any non-string object throws here.
            System.String result_of_this_method = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            ((global::Fish.Config.CfgPersonalInfoPath.DecorationPathTable)o).MethodDesc = result_of_this_method;
            // Writing the field uses no extra slot, so the same pointer is handed back.
            return ptr_of_this_method;
        }
        static object get_Jump_1(ref object o)
        {
            // The bool is returned boxed as object, so each call yields a new box.
            return ((global::Fish.Config.CfgPersonalInfoPath.DecorationPathTable)o).Jump;
        }
        static StackObject* CopyToStack_Jump_1(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgPersonalInfoPath.DecorationPathTable)o).Jump;

            // The bool takes one integer slot: the tag is set to Integer and Value to 1 for true
            // or 0 for false. The returned pointer is one slot past __ret.
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method ? 1 : 0;
            return __ret + 1;
        }
        /// <summary>
        /// Unboxing needs a boxed Boolean exactly; a boxed int such as (object)1 throws
        /// InvalidCastException.
        /// </summary>
        static void set_Jump_1(ref object o, object v)
        {
            ((global::Fish.Config.CfgPersonalInfoPath.DecorationPathTable)o).Jump = (System.Boolean)v;
        }
        static StackObject* AssignFromStack_Jump_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Only a stored value of exactly 1 reads as true: a slot holding 0 gives false, and so
            // does one holding 2 or -1. The slot's tag is not checked.
            System.Boolean result_of_this_method = ptr_of_this_method->Value == 1;
            ((global::Fish.Config.CfgPersonalInfoPath.DecorationPathTable)o).Jump = result_of_this_method;
            return ptr_of_this_method;
        }


    }
}
