/*
 * Lets ILRuntime-interpreted code call List<FishGroup>.Add and the parameterless List<FishGroup>
 * constructor through native handlers. Register looks up both members by reflection and registers
 * Add_0 and Ctor_0 as their redirections on the given AppDomain, so it has to run before
 * interpreted code reaches them. Each handler reads its arguments from the interpreter stack,
 * calls the real member and returns the new stack top.
 */
using ILRuntime.CLR.Method;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using ILRuntime.Other;
using System;
using System.Reflection;
namespace ILRuntime.Runtime.Generated
{
    unsafe class System_Collections_Generic_List_1_FishGroup_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            Type[] args;
            Type type = typeof(System.Collections.Generic.List<global::Fish.FishGroup>);
            args = new Type[]{typeof(global::Fish.FishGroup)};
            method = type.GetMethod("Add", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Add_0);
            args = new Type[]{};
            method = type.GetConstructor(flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Ctor_0);
        }

        static StackObject* Add_0(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // The list sits at esp-2 and the item at esp-1; because Add returns nothing, the
            // result pointer is esp-2, which pops both.
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            global::Fish.FishGroup @item = (global::Fish.FishGroup)typeof(global::Fish.FishGroup).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            // Each stack slot is freed as soon as its value has been read.
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            System.Collections.Generic.List<global::Fish.FishGroup> instance_of_this_method = (System.Collections.Generic.List<global::Fish.FishGroup>)typeof(System.Collections.Generic.List<global::Fish.FishGroup>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            instance_of_this_method.Add(@item);

            return __ret;
        }

        static StackObject* Ctor_0(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The constructor takes no arguments, so the new list is pushed at the current top of
            // the stack.
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);

            var result_of_this_method = new System.Collections.Generic.List<global::Fish.FishGroup>();

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
    }
}
