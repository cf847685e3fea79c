/*
 * Connects interpreted script code to static members of CfgStarCheckinIcon. Register resolves the
 * LoadData and GetIconNameByNum methods by reflection and redirects them to native wrappers. It
 * also registers getter, setter and stack accessors for the static _tables list. Because _tables
 * is static, the field accessors ignore their o argument, and every script sees the same list.
 */
using System;
using System.Collections.Generic;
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
    unsafe partial class Fish_Config_Binding_CfgStarCheckinIcon_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // NonPublic is included so the underscore-prefixed field is found even if it is
            // private. DeclaredOnly keeps the lookups to members declared on CfgStarCheckinIcon.
            BindingFlags flag = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            FieldInfo field;
            Type[] args;
            Type type = typeof(global::Fish.Config.CfgStarCheckinIcon);
            // An empty Type array selects the parameterless LoadData overload. The Int64 array
            // below picks the GetIconNameByNum overload that takes a single long.
            args = new Type[]{};
            method = type.GetMethod("LoadData", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, LoadData_0);
            args = new Type[]{typeof(System.Int64)};
            method = type.GetMethod("GetIconNameByNum", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetIconNameByNum_1);

            field = type.GetField("_tables", flag);
            app.RegisterCLRFieldGetter(field, get__tables_0);
            app.RegisterCLRFieldSetter(field, set__tables_0);
            app.RegisterCLRFieldBinding(field, CopyToStack__tables_0, AssignFromStack__tables_0);


        }


        /// <summary>
        /// Minus(__esp, 0) leaves the stack pointer where it is, because LoadData takes no
        /// arguments and returns nothing. The returned __ret is therefore the unchanged stack top.
        /// </summary>
        static StackObject* LoadData_0(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);


            global::Fish.Config.CfgStarCheckinIcon.LoadData();

            return __ret;
        }


        /// <summary>
        /// o is ignored since _tables is static. The list reference itself is returned, so scripts
        /// share it rather than getting a copy.
        /// </summary>
        static object get__tables_0(ref object o)
        {
            return global::Fish.Config.CfgStarCheckinIcon._tables;
        }
        /// <summary>
        /// Pushes the shared list reference onto the interpreter stack at __ret and returns the
        /// pointer PushObject gives back.
        /// </summary>
        static StackObject* CopyToStack__tables_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = global::Fish.Config.CfgStarCheckinIcon._tables;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// Replaces the list for every caller at once. v must be a List of Table or null, or the
        /// cast throws.
        /// </summary>
        static void set__tables_0(ref object o, object v)
        {
            global::Fish.Config.CfgStarCheckinIcon._tables = (System.Collections.Generic.List<global::Fish.Config.CfgStarCheckinIcon.Table>)v;
        }
        /// <summary>
        /// Converts the stack slot to the list type through CheckCLRTypes before assigning it. The
        /// pointer comes back unchanged.
        /// </summary>
        static StackObject* AssignFromStack__tables_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Collections.Generic.List<global::Fish.Config.CfgStarCheckinIcon.Table> @_tables = (System.Collections.Generic.List<global::Fish.Config.CfgStarCheckinIcon.Table>)typeof(System.Collections.Generic.List<global::Fish.Config.CfgStarCheckinIcon.Table>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, (ILRuntime.Runtime.Enviorment.AppDomain)__domain, __mStack));
            global::Fish.Config.CfgStarCheckinIcon._tables = @_tables;
            return ptr_of_this_method;
        }
    }
}
