/*
 * Exposes the static check-in configuration of CfgStarCheckin to interpreted script code. Register
 * redirects the two parameterless loaders, LoadData31 and LoadData30. It then registers accessors
 * for four static fields: two dictionaries keyed by Int32 and two lists, all holding CheckinTable
 * entries, split between names ending in 31 and 30. Every member is static, so each accessor
 * ignores its instance argument o and works on the class-level collections shared by all scripts.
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
    unsafe class Fish_Config_Binding_CfgStarCheckin_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // NonPublic lets GetMethod and GetField reach the underscore-prefixed fields even if
            // they are private. DeclaredOnly restricts the lookups to CfgStarCheckin itself.
            BindingFlags flag = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            FieldInfo field;
            Type[] args;
            Type type = typeof(global::Fish.Config.CfgStarCheckin);
            // An empty Type array matches only the parameterless overload of each loader. The
            // array is rebuilt before each lookup even though both are empty.
            args = new Type[]{};
            method = type.GetMethod("LoadData31", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, LoadData31_0);
            args = new Type[]{};
            method = type.GetMethod("LoadData30", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, LoadData30_1);

            // The four field blocks share the field local, so each GetField result must be
            // registered before the next lookup replaces it.
            field = type.GetField("_daysLookUp31", flag);
            app.RegisterCLRFieldGetter(field, get__daysLookUp31_0);
            app.RegisterCLRFieldSetter(field, set__daysLookUp31_0);
            app.RegisterCLRFieldBinding(field, CopyToStack__daysLookUp31_0, AssignFromStack__daysLookUp31_0);
            field = type.GetField("_tables31", flag);
            app.RegisterCLRFieldGetter(field, get__tables31_1);
            app.RegisterCLRFieldSetter(field, set__tables31_1);
            app.RegisterCLRFieldBinding(field, CopyToStack__tables31_1, AssignFromStack__tables31_1);
            field = type.GetField("_daysLookUp30", flag);
            app.RegisterCLRFieldGetter(field, get__daysLookUp30_2);
            app.RegisterCLRFieldSetter(field, set__daysLookUp30_2);
            app.RegisterCLRFieldBinding(field, CopyToStack__daysLookUp30_2, AssignFromStack__daysLookUp30_2);
            field = type.GetField("_tables30", flag);
            app.RegisterCLRFieldGetter(field, get__tables30_3);
            app.RegisterCLRFieldSetter(field, set__tables30_3);
            app.RegisterCLRFieldBinding(field, CopyToStack__tables30_3, AssignFromStack__tables30_3);


        }


        /// <summary>
        /// Nothing is popped (Minus by 0) and nothing is pushed, because LoadData31 is void and
        /// parameterless. The stack top is returned unchanged.
        /// </summary>
        static StackObject* LoadData31_0(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);


            global::Fish.Config.CfgStarCheckin.LoadData31();

            return __ret;
        }

        /// <summary>
        /// Same shape as LoadData31_0, but calls LoadData30, so each loader is redirected through
        /// its own wrapper.
        /// </summary>
        static StackObject* LoadData30_1(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);


            global::Fish.Config.CfgStarCheckin.LoadData30();

            return __ret;
        }


        /// <summary>
        /// Returns the dictionary reference itself, so any lookup or edit a script makes through it
        /// acts on the shared static instance.
        /// </summary>
        static object get__daysLookUp31_0(ref object o)
        {
            return global::Fish.Config.CfgStarCheckin._daysLookUp31;
        }
        /// <summary>
        /// Pushes the dictionary reference onto the interpreter stack at __ret. o is never read
        /// because the field is static.
        /// </summary>
        static StackObject* CopyToStack__daysLookUp31_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = global::Fish.Config.CfgStarCheckin._daysLookUp31;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// Replaces the whole dictionary. v must be a Dictionary&lt;int, CheckinTable&gt; or null.
        /// A dictionary keyed by long, for example, fails the cast even if its entries look the
        /// same.
        /// </summary>
        static void set__daysLookUp31_0(ref object o, object v)
        {
            global::Fish.Config.CfgStarCheckin._daysLookUp31 = (System.Collections.Generic.Dictionary<System.Int32, global::Fish.Config.CfgStarCheckin.CheckinTable>)v;
        }
        /// <summary>
        /// Reads the object at ptr_of_this_method, runs it through CheckCLRTypes for the dictionary
        /// type and stores it. The pointer comes back unchanged.
        /// </summary>
        static StackObject* AssignFromStack__daysLookUp31_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Collections.Generic.Dictionary<System.Int32, global::Fish.Config.CfgStarCheckin.CheckinTable> @_daysLookUp31 = (System.Collections.Generic.Dictionary<System.Int32, global::Fish.Config.CfgStarCheckin.CheckinTable>)typeof(System.Collections.Generic.Dictionary<System.Int32, global::Fish.Config.CfgStarCheckin.CheckinTable>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            global::Fish.Config.CfgStarCheckin._daysLookUp31 = @_daysLookUp31;
            return ptr_of_this_method;
        }
        /// <summary>
        /// Returns the shared list reference, not a copy.
        /// </summary>
        static object get__tables31_1(ref object o)
        {
            return global::Fish.Config.CfgStarCheckin._tables31;
        }
        /// <summary>
        /// Pushes the list reference onto the interpreter stack, ignoring o as the field is static.
        /// </summary>
        static StackObject* CopyToStack__tables31_1(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = global::Fish.Config.CfgStarCheckin._tables31;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// v must be a List&lt;CheckinTable&gt; or null. Assigning it does not touch _daysLookUp31,
        /// so after a script replaces one, the two fields can hold different contents.
        /// </summary>
        static void set__tables31_1(ref object o, object v)
        {
            global::Fish.Config.CfgStarCheckin._tables31 = (System.Collections.Generic.List<global::Fish.Config.CfgStarCheckin.CheckinTable>)v;
        }
        /// <summary>
        /// Same conversion path as AssignFromStack__daysLookUp31_0, but targeting the list type and
        /// _tables31.
        /// </summary>
        static StackObject* AssignFromStack__tables31_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Collections.Generic.List<global::Fish.Config.CfgStarCheckin.CheckinTable> @_tables31 = (System.Collections.Generic.List<global::Fish.Config.CfgStarCheckin.CheckinTable>)typeof(System.Collections.Generic.List<global::Fish.Config.CfgStarCheckin.CheckinTable>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            global::Fish.Config.CfgStarCheckin._tables31 = @_tables31;
            return ptr_of_this_method;
        }
        /// <summary>
        /// Returns the 30-suffixed dictionary, which is a separate field from _daysLookUp31.
        /// </summary>
        static object get__daysLookUp30_2(ref object o)
        {
            return global::Fish.Config.CfgStarCheckin._daysLookUp30;
        }
        /// <summary>
        /// Pushes the 30-suffixed dictionary reference at __ret, as CopyToStack__daysLookUp31_0
        /// does for its own field.
        /// </summary>
        static StackObject* CopyToStack__daysLookUp30_2(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = global::Fish.Config.CfgStarCheckin._daysLookUp30;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// Same type rule as set__daysLookUp31_0: only a Dictionary&lt;int, CheckinTable&gt; or
        /// null passes the cast.
        /// </summary>
        static void set__daysLookUp30_2(ref object o, object v)
        {
            global::Fish.Config.CfgStarCheckin._daysLookUp30 = (System.Collections.Generic.Dictionary<System.Int32, global::Fish.Config.CfgStarCheckin.CheckinTable>)v;
        }
        /// <summary>
        /// Converts and stores the stack value into _daysLookUp30, returning the input pointer
        /// unchanged.
        /// </summary>
        static StackObject* AssignFromStack__daysLookUp30_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Collections.Generic.Dictionary<System.Int32, global::Fish.Config.CfgStarCheckin.CheckinTable> @_daysLookUp30 = (System.Collections.Generic.Dictionary<System.Int32, global::Fish.Config.CfgStarCheckin.CheckinTable>)typeof(System.Collections.Generic.Dictionary<System.Int32, global::Fish.Config.CfgStarCheckin.CheckinTable>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            global::Fish.Config.CfgStarCheckin._daysLookUp30 = @_daysLookUp30;
            return ptr_of_this_method;
        }
        /// <summary>
        /// Returns the shared _tables30 list reference.
        /// </summary>
        static object get__tables30_3(ref object o)
        {
            return global::Fish.Config.CfgStarCheckin._tables30;
        }
        /// <summary>
        /// Pushes _tables30 onto the interpreter stack at __ret and returns PushObject's pointer.
        /// </summary>
        static StackObject* CopyToStack__tables30_3(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = global::Fish.Config.CfgStarCheckin._tables30;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// v must be a List&lt;CheckinTable&gt; or null. Replacing it leaves _daysLookUp30 as it
        /// was.
        /// </summary>
        static void set__tables30_3(ref object o, object v)
        {
            global::Fish.Config.CfgStarCheckin._tables30 = (System.Collections.Generic.List<global::Fish.Config.CfgStarCheckin.CheckinTable>)v;
        }
        /// <summary>
        /// Converts the stack value through CheckCLRTypes to the list type and assigns _tables30,
        /// leaving the pointer unmoved.
        /// </summary>
        static StackObject* AssignFromStack__tables30_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Collections.Generic.List<global::Fish.Config.CfgStarCheckin.CheckinTable> @_tables30 = (System.Collections.Generic.List<global::Fish.Config.CfgStarCheckin.CheckinTable>)typeof(System.Collections.Generic.List<global::Fish.Config.CfgStarCheckin.CheckinTable>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            global::Fish.Config.CfgStarCheckin._tables30 = @_tables30;
            return ptr_of_this_method;
        }
    }
}
