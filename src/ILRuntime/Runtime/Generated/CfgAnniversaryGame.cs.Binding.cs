/*
 * Gives interpreted script code direct access to the static CLR methods LoadData and
 * GetMiniGameInfo of CfgAnniversaryGame, and to its static _miniGameData dictionary keyed by
 * string. Register must be called on the AppDomain before script code uses these members; after
 * that, calls and field accesses go to the stubs here instead of reflection.
 */
using System.Collections.Generic;
using System;
using System.Reflection;
using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.CLR.Utils;
using ILRuntime.Other;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Fish_Config_Binding_CfgAnniversaryGame_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance | BindingFlags.DeclaredOnly;
            MethodBase method;
            FieldInfo field;
            Type[] args;
            Type type = typeof(global::Fish.Config.CfgAnniversaryGame);
            args = new Type[]{};
            method = type.GetMethod("LoadData", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, LoadData_0);
            // The single string parameter type selects the GetMiniGameInfo overload that takes one
            // string.
            args = new Type[]{typeof(System.String)};
            method = type.GetMethod("GetMiniGameInfo", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetMiniGameInfo_1);

            field = type.GetField("_miniGameData", flag);
            app.RegisterCLRFieldGetter(field, get__miniGameData_0);
            app.RegisterCLRFieldSetter(field, set__miniGameData_0);
            app.RegisterCLRFieldBinding(field, CopyToStack__miniGameData_0, AssignFromStack__miniGameData_0);


        }


        static StackObject* LoadData_0(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // Nothing is popped or pushed, so the returned pointer is __esp itself.
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);

            global::Fish.Config.CfgAnniversaryGame.LoadData();
            return __ret;
        }

        static StackObject* GetMiniGameInfo_1(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // Unlike an Int32, a string is held on the managed object stack __mStack, so ToObject
            // resolves the slot to its object before CheckCLRTypes converts it.
            System.String gameName = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            // The string has already been copied into gameName, so the argument slot can be
            // released before the result is pushed into that same slot.
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = global::Fish.Config.CfgAnniversaryGame.GetMiniGameInfo(gameName);

            // The result replaces the argument at __ret: one value in and one value out, so the
            // stack height is unchanged.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }


        static object get__miniGameData_0(ref object o)
        {
            return global::Fish.Config.CfgAnniversaryGame._miniGameData;
        }

        static StackObject* CopyToStack__miniGameData_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var result_of_this_method = global::Fish.Config.CfgAnniversaryGame._miniGameData;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set__miniGameData_0(ref object o, object v)
        {
            // Null passes through the cast; a value of any other type throws InvalidCastException.
            global::Fish.Config.CfgAnniversaryGame._miniGameData = (System.Collections.Generic.Dictionary<System.String, global::Fish.Config.CfgAnniversaryGame.ConfigData>)v;
        }

        static StackObject* AssignFromStack__miniGameData_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The stack value is converted to the field's dictionary type and stored in the static
            // field; o is not read because the field is static.
            global::Fish.Config.CfgAnniversaryGame._miniGameData = (System.Collections.Generic.Dictionary<System.String, global::Fish.Config.CfgAnniversaryGame.ConfigData>)typeof(System.Collections.Generic.Dictionary<System.String, global::Fish.Config.CfgAnniversaryGame.ConfigData>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            return ptr_of_this_method;
        }



    }
}
