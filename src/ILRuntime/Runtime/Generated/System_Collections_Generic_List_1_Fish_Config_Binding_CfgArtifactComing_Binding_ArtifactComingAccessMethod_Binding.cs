/*
 * Redirects the List<CfgArtifactComing.ArtifactComingAccessMethod> members that script code calls
 * to static handlers that call the CLR list directly: Clear, Add, the indexer, Count and the
 * capacity constructor. Register binds each reflected member to its handler, and the redirection
 * only takes effect once it has run on the AppDomain. Every handler follows the same stack
 * discipline. Arguments were pushed left to right with the instance first, so they are read at
 * fixed offsets below __esp, and object slots are freed once converted. The returned pointer marks
 * the new top after the arguments are popped and any result is pushed.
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
    unsafe class System_Collections_Generic_List_1_Fish_Config_Binding_CfgArtifactComing_Binding_ArtifactComingAccessMethod_Binding
    {
        public static unsafe void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            Type[] args;
            Type type = typeof(global::System.Collections.Generic.List<global::Fish.Config.CfgArtifactComing.ArtifactComingAccessMethod>);

            args = new Type[] {};
            method = type.GetMethod("Clear", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Clear_0);
            args = new Type[]{typeof(global::Fish.Config.CfgArtifactComing.ArtifactComingAccessMethod)};
            method = type.GetMethod("Add", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Add_1);
            args = new Type[]{typeof(System.Int32)};
            method = type.GetMethod("get_Item", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_Item_2);
            args = new Type[]{};
            method = type.GetMethod("get_Count", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_Count_3);

            // GetConstructor with a single Int32 selects the List(int capacity) overload rather
            // than the parameterless or collection overloads.
            args = new Type[]{typeof(System.Int32)};
            method = type.GetConstructor(flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Ctor_0);
        }


        static unsafe StackObject* Clear_0(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Clear takes only the instance, at __esp-1; returning that slot pops it and pushes
            // nothing, as a void method must.
            var ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            var ptr_of_this_method_1 = ILIntepreter.Minus(__esp, 1);
            System.Collections.Generic.List<Fish.Config.CfgArtifactComing.ArtifactComingAccessMethod> instance_of_this_method = (System.Collections.Generic.List<Fish.Config.CfgArtifactComing.ArtifactComingAccessMethod>)typeof(System.Collections.Generic.List<Fish.Config.CfgArtifactComing.ArtifactComingAccessMethod>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_1, __domain, __mStack));
            __intp.Free(ptr_of_this_method_1);

            instance_of_this_method.Clear();

            return ptr_of_this_method;
        }

        static unsafe StackObject* Add_1(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Two slots are consumed, the list at __esp-2 and the item at __esp-1, and the return
            // pointer is the list slot, so both are popped and no value remains.
            var ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            var ptr_of_this_method_1 = ILIntepreter.Minus(__esp, 1);
            // The item is converted and its slot freed before the list slot is touched, working
            // from the top of the stack down.
            Fish.Config.CfgArtifactComing.ArtifactComingAccessMethod @item = (Fish.Config.CfgArtifactComing.ArtifactComingAccessMethod)typeof(Fish.Config.CfgArtifactComing.ArtifactComingAccessMethod).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_1, __domain, __mStack));
            __intp.Free(ptr_of_this_method_1);
            var ptr_of_this_method_2 = ILIntepreter.Minus(__esp, 2);
            System.Collections.Generic.List<Fish.Config.CfgArtifactComing.ArtifactComingAccessMethod> instance_of_this_method = (System.Collections.Generic.List<Fish.Config.CfgArtifactComing.ArtifactComingAccessMethod>)typeof(System.Collections.Generic.List<Fish.Config.CfgArtifactComing.ArtifactComingAccessMethod>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_2, __domain, __mStack));
            __intp.Free(ptr_of_this_method_2);

            instance_of_this_method.Add(@item);

            return ptr_of_this_method;
        }

        static unsafe StackObject* get_Item_2(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The list at __esp-2 is overwritten by the fetched element; an index outside
            // 0..Count-1 throws ArgumentOutOfRangeException from List<T>.
            var ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            var ptr_of_this_method_1 = ILIntepreter.Minus(__esp, 1);
            System.Int32 index = ptr_of_this_method_1->Value;
            var ptr_of_this_method_2 = ILIntepreter.Minus(__esp, 2);
            System.Collections.Generic.List<Fish.Config.CfgArtifactComing.ArtifactComingAccessMethod> instance_of_this_method = (System.Collections.Generic.List<Fish.Config.CfgArtifactComing.ArtifactComingAccessMethod>)typeof(System.Collections.Generic.List<Fish.Config.CfgArtifactComing.ArtifactComingAccessMethod>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_2, __domain, __mStack));
            __intp.Free(ptr_of_this_method_2);

            var result_of_this_method = instance_of_this_method[index];

            return ILIntepreter.PushObject(ptr_of_this_method, __mStack, result_of_this_method);
        }

        static unsafe StackObject* get_Count_3(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            var ptr_of_this_method_1 = ILIntepreter.Minus(__esp, 1);
            System.Collections.Generic.List<Fish.Config.CfgArtifactComing.ArtifactComingAccessMethod> instance_of_this_method = (System.Collections.Generic.List<Fish.Config.CfgArtifactComing.ArtifactComingAccessMethod>)typeof(System.Collections.Generic.List<Fish.Config.CfgArtifactComing.ArtifactComingAccessMethod>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_1, __domain, __mStack));
            __intp.Free(ptr_of_this_method_1);

            var result_of_this_method = instance_of_this_method.Count;

            // Count replaces the list reference in its own slot as an Integer, so the caller sees
            // one int where the instance was.
            ptr_of_this_method->ObjectType = ObjectTypes.Integer;
            ptr_of_this_method->Value = result_of_this_method;
            return ptr_of_this_method + 1;
        }


        static unsafe StackObject* Ctor_0(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // A constructor call has no instance on the stack, so the only slot is the capacity at
            // __esp-1, and the new list replaces it.
            var ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            System.Int32 capacity = ptr_of_this_method->Value;

            // A negative capacity makes the List<T> constructor throw ArgumentOutOfRangeException;
            // zero gives an empty list that allocates on the first Add.
            var result_of_this_method = new global::System.Collections.Generic.List<global::Fish.Config.CfgArtifactComing.ArtifactComingAccessMethod>(capacity);

            return ILIntepreter.PushObject(ptr_of_this_method, __mStack, result_of_this_method);
        }
    }
}
