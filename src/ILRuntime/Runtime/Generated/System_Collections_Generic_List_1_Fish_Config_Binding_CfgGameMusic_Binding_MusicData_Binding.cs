/*
 * Binds the List<CfgGameMusic.MusicData> operations that script code uses so the interpreter calls
 * the real CLR list: Clear, Add, Sort with a Comparison, the indexer, Count, RemoveAt and the
 * parameterless constructor. Register resolves each member by name and exact parameter types and
 * attaches a static handler, and the redirection only applies once it has run on the AppDomain.
 * The handlers read arguments at fixed offsets below __esp, with the instance lowest, and convert
 * and free each object slot before calling the list. They return the new stack top: the instance
 * slot for void members, or one past it when a value is left there.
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
    unsafe class System_Collections_Generic_List_1_Fish_Config_Binding_CfgGameMusic_Binding_MusicData_Binding
    {
        public static unsafe void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            Type[] args;
            Type type = typeof(global::System.Collections.Generic.List<global::Fish.Config.CfgGameMusic.MusicData>);

            args = new Type[] {};
            method = type.GetMethod("Clear", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Clear_0);
            args = new Type[]{typeof(global::Fish.Config.CfgGameMusic.MusicData)};
            method = type.GetMethod("Add", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Add_1);
            // Sort is looked up by its Comparison<MusicData> parameter, so this overload is
            // redirected and not Sort() or Sort(IComparer<T>).
            args = new Type[]{typeof(global::System.Comparison<global::Fish.Config.CfgGameMusic.MusicData>)};
            method = type.GetMethod("Sort", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Sort_2);
            args = new Type[]{typeof(System.Int32)};
            method = type.GetMethod("get_Item", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_Item_3);
            args = new Type[]{};
            method = type.GetMethod("get_Count", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_Count_4);
            args = new Type[]{typeof(System.Int32)};
            method = type.GetMethod("RemoveAt", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, RemoveAt_5);

            // An empty argument array makes GetConstructor pick List<T>() rather than the capacity
            // or collection overloads.
            args = new Type[]{};
            method = type.GetConstructor(flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Ctor_0);
        }


        static unsafe StackObject* Clear_0(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Clear consumes only the instance at __esp-1; returning that slot pops it and leaves
            // no result.
            var ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            var ptr_of_this_method_1 = ILIntepreter.Minus(__esp, 1);
            System.Collections.Generic.List<Fish.Config.CfgGameMusic.MusicData> instance_of_this_method = (System.Collections.Generic.List<Fish.Config.CfgGameMusic.MusicData>)typeof(System.Collections.Generic.List<Fish.Config.CfgGameMusic.MusicData>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_1, __domain, __mStack));
            __intp.Free(ptr_of_this_method_1);

            instance_of_this_method.Clear();

            return ptr_of_this_method;
        }

        static unsafe StackObject* Add_1(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            var ptr_of_this_method_1 = ILIntepreter.Minus(__esp, 1);
            Fish.Config.CfgGameMusic.MusicData @item = (Fish.Config.CfgGameMusic.MusicData)typeof(Fish.Config.CfgGameMusic.MusicData).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_1, __domain, __mStack));
            __intp.Free(ptr_of_this_method_1);
            // The item at __esp-1 has already been converted and freed; the list below it is
            // resolved next, and its slot becomes the return pointer, popping both.
            var ptr_of_this_method_2 = ILIntepreter.Minus(__esp, 2);
            System.Collections.Generic.List<Fish.Config.CfgGameMusic.MusicData> instance_of_this_method = (System.Collections.Generic.List<Fish.Config.CfgGameMusic.MusicData>)typeof(System.Collections.Generic.List<Fish.Config.CfgGameMusic.MusicData>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_2, __domain, __mStack));
            __intp.Free(ptr_of_this_method_2);

            // Add appends at the end, growing the backing array when Count reaches the current
            // capacity.
            instance_of_this_method.Add(@item);

            return ptr_of_this_method;
        }

        static unsafe StackObject* Sort_2(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            var ptr_of_this_method_1 = ILIntepreter.Minus(__esp, 1);
            // Unlike the list and item casts, this one passes IsDelegate so the checked value is
            // handled as a delegate when it is converted to Comparison<MusicData>.
            System.Comparison<Fish.Config.CfgGameMusic.MusicData> comparison = (System.Comparison<Fish.Config.CfgGameMusic.MusicData>)typeof(System.Comparison<Fish.Config.CfgGameMusic.MusicData>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_1, __domain, __mStack), ILRuntime.CLR.Utils.Extensions.TypeFlags.IsDelegate);
            __intp.Free(ptr_of_this_method_1);
            var ptr_of_this_method_2 = ILIntepreter.Minus(__esp, 2);
            System.Collections.Generic.List<Fish.Config.CfgGameMusic.MusicData> instance_of_this_method = (System.Collections.Generic.List<Fish.Config.CfgGameMusic.MusicData>)typeof(System.Collections.Generic.List<Fish.Config.CfgGameMusic.MusicData>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_2, __domain, __mStack));
            __intp.Free(ptr_of_this_method_2);

            // Sorting is in place and not stable, so MusicData entries that compare equal may
            // change order; a null comparison makes List<T>.Sort throw ArgumentNullException.
            instance_of_this_method.Sort(comparison);

            return ptr_of_this_method;
        }

        static unsafe StackObject* get_Item_3(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The list at __esp-2 is replaced by the element at the index taken from __esp-1; e.g.
            // with __esp at slot 6, the list is in 4 and the index in 5, so the element ends in 4
            // and 5 is the new top.
            var ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            var ptr_of_this_method_1 = ILIntepreter.Minus(__esp, 1);
            System.Int32 index = ptr_of_this_method_1->Value;
            var ptr_of_this_method_2 = ILIntepreter.Minus(__esp, 2);
            System.Collections.Generic.List<Fish.Config.CfgGameMusic.MusicData> instance_of_this_method = (System.Collections.Generic.List<Fish.Config.CfgGameMusic.MusicData>)typeof(System.Collections.Generic.List<Fish.Config.CfgGameMusic.MusicData>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_2, __domain, __mStack));
            __intp.Free(ptr_of_this_method_2);

            var result_of_this_method = instance_of_this_method[index];

            return ILIntepreter.PushObject(ptr_of_this_method, __mStack, result_of_this_method);
        }

        static unsafe StackObject* get_Count_4(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            var ptr_of_this_method_1 = ILIntepreter.Minus(__esp, 1);
            System.Collections.Generic.List<Fish.Config.CfgGameMusic.MusicData> instance_of_this_method = (System.Collections.Generic.List<Fish.Config.CfgGameMusic.MusicData>)typeof(System.Collections.Generic.List<Fish.Config.CfgGameMusic.MusicData>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_1, __domain, __mStack));
            __intp.Free(ptr_of_this_method_1);

            var result_of_this_method = instance_of_this_method.Count;

            // Count is written as an Integer into the slot the list reference held, and the
            // pointer past it exposes that one value.
            ptr_of_this_method->ObjectType = ObjectTypes.Integer;
            ptr_of_this_method->Value = result_of_this_method;
            return ptr_of_this_method + 1;
        }

        static unsafe StackObject* RemoveAt_5(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            var ptr_of_this_method_1 = ILIntepreter.Minus(__esp, 1);
            // The index is taken raw from the slot's Value; RemoveAt with an index below 0 or at
            // or above Count throws ArgumentOutOfRangeException from List<T>.
            System.Int32 index = ptr_of_this_method_1->Value;
            var ptr_of_this_method_2 = ILIntepreter.Minus(__esp, 2);
            System.Collections.Generic.List<Fish.Config.CfgGameMusic.MusicData> instance_of_this_method = (System.Collections.Generic.List<Fish.Config.CfgGameMusic.MusicData>)typeof(System.Collections.Generic.List<Fish.Config.CfgGameMusic.MusicData>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_2, __domain, __mStack));
            __intp.Free(ptr_of_this_method_2);

            instance_of_this_method.RemoveAt(index);

            // RemoveAt returns nothing, so the stack top drops back to the former list slot,
            // popping both arguments.
            return ptr_of_this_method;
        }


        static unsafe StackObject* Ctor_0(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // With no arguments and no instance the offset is zero, so the new list is pushed at
            // the current top, __esp itself.
            var ptr_of_this_method = ILIntepreter.Minus(__esp, 0);

            var result_of_this_method = new global::System.Collections.Generic.List<global::Fish.Config.CfgGameMusic.MusicData>();

            return ILIntepreter.PushObject(ptr_of_this_method, __mStack, result_of_this_method);
        }
    }
}
