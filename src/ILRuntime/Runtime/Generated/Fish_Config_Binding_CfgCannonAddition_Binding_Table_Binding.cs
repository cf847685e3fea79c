/*
 * Lets interpreted code read and write the PrivilegeList field of CfgCannonAddition.Table objects.
 * Register looks the field up once and gives the AppDomain four delegates. A getter and setter
 * pass the value as a plain object. A second pair moves it directly between the field and the
 * interpreter's evaluation stack. Every accessor casts the instance it receives to Table, so it
 * must be given that type.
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
namespace ILRuntime.Runtime.Generated
{
    unsafe class Fish_Config_Binding_CfgCannonAddition_Binding_Table_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly restricts the lookup to members declared on Table itself; public
            // instance and static members both qualify.
            BindingFlags flag = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public;
            FieldInfo field;
            Type[] args;
            Type type = typeof(Fish.Config.CfgCannonAddition.Table);
            field = type.GetField("PrivilegeList", flag);
            app.RegisterCLRFieldGetter(field, get_PrivilegeList_0);
            app.RegisterCLRFieldSetter(field, set_PrivilegeList_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_PrivilegeList_0, AssignFromStack_PrivilegeList_0);


        }


        static object get_PrivilegeList_0(ref object o)
        {
            return ((Fish.Config.CfgCannonAddition.Table)o).PrivilegeList;
        }

        static StackObject* CopyToStack_PrivilegeList_0(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgCannonAddition.Table)o).PrivilegeList;
            // The list reference is pushed into the result slot at __ret, and the pointer
            // PushObject returns is handed back to the interpreter.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_PrivilegeList_0(ref object o, object v)
        {
            ((Fish.Config.CfgCannonAddition.Table)o).PrivilegeList = (System.Collections.Generic.List<System.Int32>)v;
        }

        static StackObject* AssignFromStack_PrivilegeList_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // ToObject reads the slot as an object and CheckCLRTypes converts it to the CLR list
            // type before the cast; the field then holds that same list reference.
            System.Collections.Generic.List<System.Int32> @PrivilegeList = (System.Collections.Generic.List<System.Int32>)typeof(System.Collections.Generic.List<System.Int32>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.Config.CfgCannonAddition.Table)o).PrivilegeList = @PrivilegeList;
            // The incoming slot pointer is returned unchanged because the assignment produces no
            // result.
            return ptr_of_this_method;
        }




    }
}
