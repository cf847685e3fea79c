/*
 * Redirects interpreted calls to the static Fish.Config.CfgBossGift.LoadData to a native delegate.
 * It also binds two static string-keyed dictionaries: _bossgift_versions_dict holds
 * BossGiftVersionInfo values and _bossgift_bosses_dict holds BossGiftBossInfo values. Register
 * must run on the AppDomain before interpreted code uses them. Each dictionary gets a boxed getter
 * and setter plus stack-slot copy and assign delegates. Everything bound here is static, so the o
 * parameter is never read.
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
    unsafe class Fish_Config_Binding_CfgBossGift_Binding
    {
        /// <summary>
        /// All three lookups share one flag set, which matches public members declared on
        /// CfgBossGift, static or instance.
        /// </summary>
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.DeclaredOnly;
            MethodBase method;
            FieldInfo field;
            Type[] args;
            Type type = typeof(global::Fish.Config.CfgBossGift);
            args = new Type[]{};
            // The empty argument array picks the parameterless LoadData overload.
            method = type.GetMethod("LoadData", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, LoadData_0);


            // Each field gets four delegates: the getter and setter work with boxed objects, and
            // the binding pair works with stack slots.
            field = type.GetField("_bossgift_versions_dict", flag);
            app.RegisterCLRFieldGetter(field, get__bossgift_versions_dict_0);
            app.RegisterCLRFieldSetter(field, set__bossgift_versions_dict_0);
            app.RegisterCLRFieldBinding(field, CopyToStack__bossgift_versions_dict_0, AssignFromStack__bossgift_versions_dict_0);
            field = type.GetField("_bossgift_bosses_dict", flag);
            app.RegisterCLRFieldGetter(field, get__bossgift_bosses_dict_1);
            app.RegisterCLRFieldSetter(field, set__bossgift_bosses_dict_1);
            app.RegisterCLRFieldBinding(field, CopyToStack__bossgift_bosses_dict_1, AssignFromStack__bossgift_bosses_dict_1);



        }


        /// <summary>
        /// LoadData takes no arguments and returns nothing, so __ret is __esp itself and the stack
        /// top stays in place after the call.
        /// </summary>
        static StackObject* LoadData_0(ILIntepreter __intp, StackObject* __esp, ILRuntime.Other.UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);

            global::Fish.Config.CfgBossGift.LoadData();

            return __ret;
        }


        /// <summary>
        /// Returns the current dictionary reference, or null if nothing has been assigned yet.
        /// </summary>
        static object get__bossgift_versions_dict_0(ref object o)
        {
            return global::Fish.Config.CfgBossGift._bossgift_versions_dict;
        }
        /// <summary>
        /// Pushes the reference into __ret as an object slot and returns the slot after it.
        /// </summary>
        static StackObject* CopyToStack__bossgift_versions_dict_0(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = global::Fish.Config.CfgBossGift._bossgift_versions_dict;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// This is a plain reference cast: null is stored as null, and any object that is not this
        /// dictionary type throws InvalidCastException.
        /// </summary>
        static void set__bossgift_versions_dict_0(ref object o, object v)
        {
            global::Fish.Config.CfgBossGift._bossgift_versions_dict = (System.Collections.Generic.Dictionary<System.String, global::Fish.Config.CfgBossGift.BossGiftVersionInfo>)v;
        }
        /// <summary>
        /// Takes the object from the given slot, adapts it with CheckCLRTypes to the target
        /// dictionary type, casts and stores it, then returns the same pointer.
        /// </summary>
        static StackObject* AssignFromStack__bossgift_versions_dict_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            global::Fish.Config.CfgBossGift._bossgift_versions_dict = (System.Collections.Generic.Dictionary<System.String, global::Fish.Config.CfgBossGift.BossGiftVersionInfo>)typeof(System.Collections.Generic.Dictionary<System.String, global::Fish.Config.CfgBossGift.BossGiftVersionInfo>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            return ptr_of_this_method;
        }

        static object get__bossgift_bosses_dict_1(ref object o)
        {
            return global::Fish.Config.CfgBossGift._bossgift_bosses_dict;
        }
        static StackObject* CopyToStack__bossgift_bosses_dict_1(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = global::Fish.Config.CfgBossGift._bossgift_bosses_dict;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// Follows the same rule as the versions setter: null is accepted, and other types throw on
        /// the cast.
        /// </summary>
        static void set__bossgift_bosses_dict_1(ref object o, object v)
        {
            global::Fish.Config.CfgBossGift._bossgift_bosses_dict = (System.Collections.Generic.Dictionary<System.String, global::Fish.Config.CfgBossGift.BossGiftBossInfo>)v;
        }
        /// <summary>
        /// Mirrors the versions assign path, but targets the BossGiftBossInfo dictionary.
        /// </summary>
        static StackObject* AssignFromStack__bossgift_bosses_dict_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            global::Fish.Config.CfgBossGift._bossgift_bosses_dict = (System.Collections.Generic.Dictionary<System.String, global::Fish.Config.CfgBossGift.BossGiftBossInfo>)typeof(System.Collections.Generic.Dictionary<System.String, global::Fish.Config.CfgBossGift.BossGiftBossInfo>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            return ptr_of_this_method;
        }



    }
}
