/*
 * Exposes Fish.Config.CfgBossDrop to interpreted code. Calls to the static LoadData are redirected
 * to a native delegate. The static _bossDropTables dictionary, keyed by Int32 and holding
 * CfgBossDropTable values, gets boxed and stack-based accessors. Register must run on the
 * AppDomain before interpreted code uses these members.
 */
using System;
using System.Reflection;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Fish_Config_Binding_CfgBossDrop_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.DeclaredOnly;
            MethodBase method;
            FieldInfo field;
            Type[] args;
            Type type = typeof(global::Fish.Config.CfgBossDrop);
            args = new Type[]{};
            method = type.GetMethod("LoadData", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, LoadData_0);


            // GetField finds _bossDropTables only if it is a public field declared on CfgBossDrop
            // itself, because of the Public and DeclaredOnly flags.
            field = type.GetField("_bossDropTables", flag);
            app.RegisterCLRFieldGetter(field, get__bossDropTables_0);
            app.RegisterCLRFieldSetter(field, set__bossDropTables_0);
            app.RegisterCLRFieldBinding(field, CopyToStack__bossDropTables_0, AssignFromStack__bossDropTables_0);



        }


        /// <summary>
        /// The method has no arguments and no return value, so the returned pointer is __esp
        /// unchanged.
        /// </summary>
        static StackObject* LoadData_0(ILIntepreter __intp, StackObject* __esp, ILRuntime.Other.UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);

            global::Fish.Config.CfgBossDrop.LoadData();

            return __ret;
        }


        /// <summary>
        /// The field is static, so none of its four delegates reads the instance reference o.
        /// </summary>
        static object get__bossDropTables_0(ref object o)
        {
            return global::Fish.Config.CfgBossDrop._bossDropTables;
        }
        /// <summary>
        /// Pushes the dictionary reference as an object slot and returns the next free slot.
        /// </summary>
        static StackObject* CopyToStack__bossDropTables_0(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = global::Fish.Config.CfgBossDrop._bossDropTables;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set__bossDropTables_0(ref object o, object v)
        {
            global::Fish.Config.CfgBossDrop._bossDropTables = (System.Collections.Generic.Dictionary<System.Int32, global::Fish.Config.CfgBossDrop.CfgBossDropTable>)v;
        }
        /// <summary>
        /// The slot's object goes through CheckCLRTypes before the cast. If the result is not this
        /// dictionary type, the cast throws InvalidCastException.
        /// </summary>
        static StackObject* AssignFromStack__bossDropTables_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            global::Fish.Config.CfgBossDrop._bossDropTables = (System.Collections.Generic.Dictionary<System.Int32, global::Fish.Config.CfgBossDrop.CfgBossDropTable>)typeof(System.Collections.Generic.Dictionary<System.Int32, global::Fish.Config.CfgBossDrop.CfgBossDropTable>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            return ptr_of_this_method;
        }



    }
}
