/*
 * Binds the Content0CoinNumber field of CfgTeamBuyingGift.Table so interpreted code can read and
 * write it on host Table instances, through a boxed getter and setter plus a stack-level pair.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class Fish_Config_Binding_CfgTeamBuyingGift_Binding_Table_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly restricts the lookup to fields declared directly on Table.
            BindingFlags flag = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            FieldInfo field;
            Type[] args;
            Type type = typeof(global::Fish.Config.CfgTeamBuyingGift.Table);

            field = type.GetField("Content0CoinNumber", flag);
            app.RegisterCLRFieldGetter(field, get_Content0CoinNumber_0);
            app.RegisterCLRFieldSetter(field, set_Content0CoinNumber_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_Content0CoinNumber_0, AssignFromStack_Content0CoinNumber_0);
        }

        /// <summary>
        /// Casts o to Table and boxes the long field as object.
        /// </summary>
        static object get_Content0CoinNumber_0(ref object o)
        {
            return ((global::Fish.Config.CfgTeamBuyingGift.Table)o).Content0CoinNumber;
        }

        /// <summary>
        /// v must be a boxed Int64: (object)100L works, while (object)100 throws
        /// InvalidCastException.
        /// </summary>
        static void set_Content0CoinNumber_0(ref object o, object v)
        {
            ((global::Fish.Config.CfgTeamBuyingGift.Table)o).Content0CoinNumber = (System.Int64)v;
        }
    }
}
