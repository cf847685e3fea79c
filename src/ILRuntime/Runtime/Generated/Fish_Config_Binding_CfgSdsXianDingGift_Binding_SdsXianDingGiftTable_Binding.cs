/*
 * Binds the HeroImagePos field, a List<float>, of
 * Fish.Config.CfgSdsXianDingGift.SdsXianDingGiftTable so interpreted code can read and assign it.
 * Register installs a boxed getter and setter plus a pair of stack accessors. Because the value is
 * a reference type, the stack accessors move it through PushObject and StackObject.ToObject on the
 * managed stack rather than storing it inline.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using ILRuntime.CLR.Utils;
using ILRuntime.Other;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Fish_Config_Binding_CfgSdsXianDingGift_Binding_SdsXianDingGiftTable_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;
            FieldInfo field;
            Type[] args;
            Type type = typeof(global::Fish.Config.CfgSdsXianDingGift.SdsXianDingGiftTable);

            field = type.GetField("HeroImagePos", flag);
            app.RegisterCLRFieldGetter(field, get_HeroImagePos_0);
            app.RegisterCLRFieldSetter(field, set_HeroImagePos_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_HeroImagePos_0, AssignFromStack_HeroImagePos_0);


        }

        static object get_HeroImagePos_0(ref object o)
        {
            return ((global::Fish.Config.CfgSdsXianDingGift.SdsXianDingGiftTable)o).HeroImagePos;
        }
        static StackObject* CopyToStack_HeroImagePos_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgSdsXianDingGift.SdsXianDingGiftTable)o).HeroImagePos;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// A null v is stored as null, while an object of any type other than List&lt;float&gt;
        /// throws InvalidCastException.
        /// </summary>
        static void set_HeroImagePos_0(ref object o, object v)
        {
            ((global::Fish.Config.CfgSdsXianDingGift.SdsXianDingGiftTable)o).HeroImagePos = (System.Collections.Generic.List<System.Single>)v;
        }
        /// <summary>
        /// CheckCLRTypes adapts the object taken from the slot to List&lt;float&gt; before the
        /// cast, and the slot pointer is returned unchanged.
        /// </summary>
        static StackObject* AssignFromStack_HeroImagePos_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Collections.Generic.List<System.Single> @HeroImagePos = (System.Collections.Generic.List<System.Single>)typeof(System.Collections.Generic.List<System.Single>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgSdsXianDingGift.SdsXianDingGiftTable)o).HeroImagePos = @HeroImagePos;
            return ptr_of_this_method;
        }



    }
}
