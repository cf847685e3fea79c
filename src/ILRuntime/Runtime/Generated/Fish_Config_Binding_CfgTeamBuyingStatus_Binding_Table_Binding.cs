/*
 * Binds the PersonTitle and PersonBonus fields of CfgTeamBuyingStatus.Table for the ILRuntime
 * interpreter. For each field, Register installs a boxed getter and setter plus a stack pair that
 * copies between the field and an interpreter slot. The string field moves through the managed
 * list __mStack, while the float field is only shown with boxed access.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Other;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class Fish_Config_Binding_CfgTeamBuyingStatus_Binding_Table_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly limits the lookup to fields declared on Table itself, and NonPublic
            // makes private fields findable.
            BindingFlags flag = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            FieldInfo field;
            Type[] args;
            Type type = typeof(global::Fish.Config.CfgTeamBuyingStatus.Table);

            // GetField returns null if PersonTitle is not declared under these flags.
            field = type.GetField("PersonTitle", flag);
            app.RegisterCLRFieldGetter(field, get_PersonTitle_0);
            app.RegisterCLRFieldSetter(field, set_PersonTitle_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_PersonTitle_0, AssignFromStack_PersonTitle_0);
            field = type.GetField("PersonBonus", flag);
            app.RegisterCLRFieldGetter(field, get_PersonBonus_1);
            app.RegisterCLRFieldSetter(field, set_PersonBonus_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_PersonBonus_1, AssignFromStack_PersonBonus_1);
        }

        /// <summary>
        /// Casts o to Table, which throws if o is another type, and returns the string reference,
        /// which may be null.
        /// </summary>
        static object get_PersonTitle_0(ref object o)
        {
            return ((global::Fish.Config.CfgTeamBuyingStatus.Table)o).PersonTitle;
        }
        /// <summary>
        /// The string reference is kept in __mStack and the slot after __ret becomes the new top.
        /// </summary>
        static StackObject* CopyToStack_PersonTitle_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgTeamBuyingStatus.Table)o).PersonTitle;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Assigning a null v sets PersonTitle to null.
        /// </summary>
        static void set_PersonTitle_0(ref object o, object v)
        {
            ((global::Fish.Config.CfgTeamBuyingStatus.Table)o).PersonTitle = (System.String)v;
        }
        /// <summary>
        /// The value is read from the slot, adapted by CheckCLRTypes to System.String, and stored.
        /// The same pointer is returned, so the caller pops the slot.
        /// </summary>
        static StackObject* AssignFromStack_PersonTitle_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @PersonTitle = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgTeamBuyingStatus.Table)o).PersonTitle = PersonTitle;
            return ptr_of_this_method;
        }

        /// <summary>
        /// PersonBonus is a float, so each read allocates a boxed Single.
        /// </summary>
        static object get_PersonBonus_1(ref object o)
        {
            return ((global::Fish.Config.CfgTeamBuyingStatus.Table)o).PersonBonus;
        }

        /// <summary>
        /// Unboxing needs a boxed Single exactly: (object)1.5f works, while a boxed double
        /// (object)1.5 throws InvalidCastException.
        /// </summary>
        static void set_PersonBonus_1(ref object o, object v)
        {
            ((global::Fish.Config.CfgTeamBuyingStatus.Table)o).PersonBonus = (System.Single)v;
        }
    }
}
