/*
 * Routes interpreted access to the static LoadData method of Fish.Config.CfgZSGiftOne and to its
 * two static dictionaries straight to the CLR. Register looks up each member by name and registers
 * a call handler for LoadData. It also registers a getter, a setter and a stack-binding pair for
 * each dictionary: one maps string keys to ZSGiftOneVersionInfo, the other maps them to
 * ZSGiftOneBossInfo. The two handler sets differ only in the field and value type they touch.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Other;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Fish_Config_Binding_CfgZSGiftOne_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly restricts the search to members declared on CfgZSGiftOne. A mismatched
            // name or signature makes GetMethod or GetField return null.
            BindingFlags flag = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.DeclaredOnly;
            MethodBase method;
            FieldInfo field;
            Type[] args;
            Type type = typeof(Fish.Config.CfgZSGiftOne);
            // An empty argument array matches only the parameterless LoadData.
            args = new Type[]{};
            method = type.GetMethod("LoadData", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, LoadData_0);

            field = type.GetField("_zsgift_one_versions_dict", flag);
            app.RegisterCLRFieldGetter(field, get__zsgift_one_versions_dict_0);
            app.RegisterCLRFieldSetter(field, set__zsgift_one_versions_dict_0);
            // The setter writes the static field from a plain object. AssignFromStack writes it
            // from an interpreter stack slot.
            app.RegisterCLRFieldBinding(field, CopyToStack__zsgift_one_versions_dict_0, AssignFromStack__zsgift_one_versions_dict_0);

            field = type.GetField("_zsgift_one_bosses_dict", flag);
            app.RegisterCLRFieldGetter(field, get__zsgift_one_bosses_dict_1);
            app.RegisterCLRFieldSetter(field, set__zsgift_one_bosses_dict_1);
            app.RegisterCLRFieldBinding(field, CopyToStack__zsgift_one_bosses_dict_1, AssignFromStack__zsgift_one_bosses_dict_1);


        }


        static StackObject* LoadData_0(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // LoadData takes no arguments and returns void, so the return slot equals __esp and
            // the stack is left unchanged.
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);


            Fish.Config.CfgZSGiftOne.LoadData();

            return __ret;
        }


        static object get__zsgift_one_versions_dict_0(ref object o)
        {
            return Fish.Config.CfgZSGiftOne._zsgift_one_versions_dict;
        }

        /// <summary>
        /// This is a static field, so o is ignored. The dictionary is stored in __mStack and the
        /// slot after __ret is returned.
        /// </summary>
        static StackObject* CopyToStack__zsgift_one_versions_dict_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = Fish.Config.CfgZSGiftOne._zsgift_one_versions_dict;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set__zsgift_one_versions_dict_0(ref object o, object v)
        {
            // This is a direct cast, so v must be a Dictionary<string, ZSGiftOneVersionInfo> or
            // null.
            Fish.Config.CfgZSGiftOne._zsgift_one_versions_dict = (System.Collections.Generic.Dictionary<System.String, Fish.Config.CfgZSGiftOne.ZSGiftOneVersionInfo>)v;
        }
        static StackObject* AssignFromStack__zsgift_one_versions_dict_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // ToObject resolves the slot and CheckCLRTypes converts the value before the cast. The
            // incoming pointer is returned unchanged.
            Fish.Config.CfgZSGiftOne._zsgift_one_versions_dict = (System.Collections.Generic.Dictionary<System.String, Fish.Config.CfgZSGiftOne.ZSGiftOneVersionInfo>)typeof(System.Collections.Generic.Dictionary<System.String, Fish.Config.CfgZSGiftOne.ZSGiftOneVersionInfo>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            return ptr_of_this_method;
        }

        /// <summary>
        /// These four handlers mirror the versions dictionary ones, acting on the boss dictionary.
        /// </summary>
        static object get__zsgift_one_bosses_dict_1(ref object o)
        {
            return Fish.Config.CfgZSGiftOne._zsgift_one_bosses_dict;
        }

        static StackObject* CopyToStack__zsgift_one_bosses_dict_1(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = Fish.Config.CfgZSGiftOne._zsgift_one_bosses_dict;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set__zsgift_one_bosses_dict_1(ref object o, object v)
        {
            // v must already be a Dictionary<string, ZSGiftOneBossInfo> or null, because no
            // conversion happens here.
            Fish.Config.CfgZSGiftOne._zsgift_one_bosses_dict = (System.Collections.Generic.Dictionary<System.String, Fish.Config.CfgZSGiftOne.ZSGiftOneBossInfo>)v;
        }
        static StackObject* AssignFromStack__zsgift_one_bosses_dict_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The slot is converted through CheckCLRTypes before the cast, unlike the plain
            // setter.
            Fish.Config.CfgZSGiftOne._zsgift_one_bosses_dict = (System.Collections.Generic.Dictionary<System.String, Fish.Config.CfgZSGiftOne.ZSGiftOneBossInfo>)typeof(System.Collections.Generic.Dictionary<System.String, Fish.Config.CfgZSGiftOne.ZSGiftOneBossInfo>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            return ptr_of_this_method;
        }



    }
}
