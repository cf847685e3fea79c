/*
 * Exposes the static class Fish.Config.Cfg3rdCheckIn to ILRuntime-interpreted code. The static
 * list field _passDatas gets getter, setter and stack-copy handlers. The static methods
 * LoadData(string) and GetCheckInInfo(int) get redirections that take their argument off the
 * interpreter stack and call the real CLR method. Because the field is static, the field handlers
 * ignore their object argument, and every caller shares one list. None of this takes effect until
 * Register runs on the AppDomain.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Fish_Config_Binding_Cfg3rdCheckIn_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            Type type = typeof(global::Fish.Config.Cfg3rdCheckIn);
            MethodBase method;
            FieldInfo field;
            Type[] args;
            field = type.GetField("_passDatas", flag);
            app.RegisterCLRFieldGetter(field, get__passDatas_0);
            app.RegisterCLRFieldSetter(field, set__passDatas_0);
            app.RegisterCLRFieldBinding(field, CopyToStack__passDatas_0, AssignFromStack__passDatas_0);

            // The exact parameter types choose the overload, so only a LoadData that takes a
            // single string is redirected.
            args = new Type[]{typeof(System.String)};
            method = type.GetMethod("LoadData", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, LoadData_0);

            args = new Type[]{typeof(System.Int32)};
            method = type.GetMethod("GetCheckInInfo", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetCheckInInfo_1);


        }


        static StackObject* LoadData_0(ILIntepreter __intp, StackObject* __esp, ILRuntime.Other.UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // With one argument, the argument sits at esp - 1. The method returns nothing, so
            // handing back that same slot pops the argument without pushing a result.
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            ILRuntime.Runtime.Stack.StackObject* ptr_of_this_method;
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            System.String @path = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            // The string reference is held through __mStack; Free releases the slot once the value
            // has been copied into path.
            __intp.Free(ptr_of_this_method);
            global::Fish.Config.Cfg3rdCheckIn.LoadData(@path);
            return __ret;
        }

        static StackObject* GetCheckInInfo_1(ILIntepreter __intp, StackObject* __esp, ILRuntime.Other.UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            ILRuntime.Runtime.Stack.StackObject* ptr_of_this_method;
            // The result overwrites the single argument slot. For example, with esp at slot 8, the
            // index is read from slot 7, the result is pushed into slot 7, and slot 8 is returned.
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // An Int32 argument is stored inline in Value, so it is read without touching
            // __mStack.
            System.Int32 @index = ptr_of_this_method->Value;
            
            var result_of_this_method = global::Fish.Config.Cfg3rdCheckIn.GetCheckInInfo(@index);
            
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }


        static object get__passDatas_0(ref object o)
        {
            // o is ignored because _passDatas is static.
            return global::Fish.Config.Cfg3rdCheckIn._passDatas;
        }
        static StackObject* CopyToStack__passDatas_0(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = global::Fish.Config.Cfg3rdCheckIn._passDatas;
            // The list is a reference, so PushObject records it through __mStack rather than in
            // Value and returns the slot after __ret.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set__passDatas_0(ref object o, object v)
        {
            // Replaces the list that every reader shares; a non-null v of any other type makes the
            // cast throw InvalidCastException.
            global::Fish.Config.Cfg3rdCheckIn._passDatas = (System.Collections.Generic.List<global::Fish.Config.Cfg3rdCheckIn.PassData>)v;
        }
        static StackObject* AssignFromStack__passDatas_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // CheckCLRTypes adapts the object pulled from the slot to the declared list type
            // before the cast; the pointer is returned unchanged.
            System.Collections.Generic.List<global::Fish.Config.Cfg3rdCheckIn.PassData> @_passDatas = (System.Collections.Generic.List<global::Fish.Config.Cfg3rdCheckIn.PassData>)typeof(System.Collections.Generic.List<global::Fish.Config.Cfg3rdCheckIn.PassData>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            global::Fish.Config.Cfg3rdCheckIn._passDatas = _passDatas;
            return ptr_of_this_method;
        }



    }
}
