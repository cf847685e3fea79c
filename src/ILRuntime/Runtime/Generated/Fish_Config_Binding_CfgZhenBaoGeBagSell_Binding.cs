/*
 * Lets interpreted ILRuntime code call the static CfgZhenBaoGeBagSell.LoadData and read or write
 * its static _passDatas dictionary, which maps int to string, without reflection. Register
 * replaces the interpreted LoadData call with the LoadData_0 redirection. It also attaches a boxed
 * and a stack accessor pair to _passDatas, and none of these accessors use their receiver o
 * because the field is static.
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
    unsafe class Fish_Config_Binding_CfgZhenBaoGeBagSell_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            System.Reflection.BindingFlags flag = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly;
            Type type = typeof(global::Fish.Config.CfgZhenBaoGeBagSell);
            FieldInfo field;
            Type[] args;
            MethodBase method;

            args = new Type[]{};
            // The empty args array selects only the LoadData overload that takes no parameters.
            method = type.GetMethod("LoadData", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, LoadData_0);

            field = type.GetField("_passDatas", flag);
            app.RegisterCLRFieldGetter(field, get__passDatas_0);
            app.RegisterCLRFieldSetter(field, set__passDatas_0);
            app.RegisterCLRFieldBinding(field, CopyToStack__passDatas_0, AssignFromStack__passDatas_0);


        }

        /// <summary>
        /// Runs in place of LoadData. Minus(__esp, 0) steps back over zero argument slots, so __ret
        /// equals __esp. LoadData returns nothing, so nothing is pushed, and __ret is returned as
        /// the stack top.
        /// </summary>
        static StackObject* LoadData_0(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);


            global::Fish.Config.CfgZhenBaoGeBagSell.LoadData();
            return __ret;
        }

        /// <summary>
        /// o is ignored, and the static dictionary is returned by reference.
        /// </summary>
        static object get__passDatas_0(ref object o)
        {
            return global::Fish.Config.CfgZhenBaoGeBagSell._passDatas;
        }
        static StackObject* CopyToStack__passDatas_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = global::Fish.Config.CfgZhenBaoGeBagSell._passDatas;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// A value that is not Dictionary&lt;int, string&gt; throws InvalidCastException, and null
        /// clears the static field.
        /// </summary>
        static void set__passDatas_0(ref object o, object v)
        {
            global::Fish.Config.CfgZhenBaoGeBagSell._passDatas = (System.Collections.Generic.Dictionary<System.Int32, System.String>)v;
        }
        /// <summary>
        /// Stores the converted dictionary reference, so both sides share one dictionary
        /// afterwards. The slot pointer is returned unchanged.
        /// </summary>
        static StackObject* AssignFromStack__passDatas_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Collections.Generic.Dictionary<System.Int32, System.String> @_passDatas = (System.Collections.Generic.Dictionary<System.Int32, System.String>)typeof(System.Collections.Generic.Dictionary<System.Int32, System.String>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            global::Fish.Config.CfgZhenBaoGeBagSell._passDatas = @_passDatas;
            return ptr_of_this_method;
        }


    }
}
