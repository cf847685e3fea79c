/*
 * Connects the static members of Fish.Config.CfgAssetUpdateTag to the ILRuntime interpreter, so
 * that interpreted code can call LoadData and read or write the four static List<Table> fields
 * through direct delegates. Register looks up each member by reflection once and hands the
 * AppDomain one redirection for the method and four handlers for each field. None of these
 * handlers are used until Register has passed them to the AppDomain. The getter and setter pairs
 * work on boxed objects. The CopyToStack and AssignFromStack pairs move the field value to and
 * from the interpreter's evaluation stack, and object references go through the __mStack list.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Other;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using AppDomain = ILRuntime.Runtime.Enviorment.AppDomain;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Fish_Config_Binding_CfgAssetUpdateTag_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly limits the lookups to members declared on CfgAssetUpdateTag itself, so
            // a member it only inherits from a base class would not be found by the GetMethod and
            // GetField calls below.
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            FieldInfo field;
            Type[] args;
            Type type = typeof(Fish.Config.CfgAssetUpdateTag);
            args = new Type[]{};
            // The empty args array selects the overload of LoadData that takes no parameters. That
            // matches LoadData_0, which pops nothing from the stack.
            method = type.GetMethod("LoadData", flag, null, args, null);
            // After this call, an interpreted call to LoadData runs LoadData_0 in place of the
            // usual reflective invoke.
            app.RegisterCLRMethodRedirection(method, LoadData_0);
            // Each field gets a boxed getter and setter plus a stack copy and assign pair. The
            // numeric suffix on each handler name only keeps the four fields' handlers apart.
            field = type.GetField("_discardTables", flag);
            app.RegisterCLRFieldGetter(field, get__discardTables_0);
            app.RegisterCLRFieldSetter(field, set__discardTables_0);
            app.RegisterCLRFieldBinding(field, CopyToStack__discardTables_0, AssignFromStack__discardTables_0);
            field = type.GetField("_normalTables", flag);
            app.RegisterCLRFieldGetter(field, get__normalTables_1);
            app.RegisterCLRFieldSetter(field, set__normalTables_1);
            app.RegisterCLRFieldBinding(field, CopyToStack__normalTables_1, AssignFromStack__normalTables_1);
            field = type.GetField("_silentTables", flag);
            app.RegisterCLRFieldGetter(field, get__silentTables_2);
            app.RegisterCLRFieldSetter(field, set__silentTables_2);
            app.RegisterCLRFieldBinding(field, CopyToStack__silentTables_2, AssignFromStack__silentTables_2);
            field = type.GetField("_roomTables", flag);
            app.RegisterCLRFieldGetter(field, get__roomTables_3);
            app.RegisterCLRFieldSetter(field, set__roomTables_3);
            app.RegisterCLRFieldBinding(field, CopyToStack__roomTables_3, AssignFromStack__roomTables_3);

        }


        /// <summary>
        /// LoadData_0 is the redirection for the static, parameterless, void LoadData. It has no
        /// receiver and no arguments to read from the stack.
        /// </summary>
        static StackObject* LoadData_0(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain __domain = __intp.AppDomain;
            // Subtracting zero slots leaves __ret equal to __esp. Because LoadData returns
            // nothing, handing back the unchanged pointer leaves the interpreter's stack top where
            // it was before the call.
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);

            Fish.Config.CfgAssetUpdateTag.LoadData();
            return __ret;
        }


        /// <summary>
        /// The field is static, so the instance reference o is ignored. The same holds for every
        /// handler in this class.
        /// </summary>
        static object get__discardTables_0(ref object o)
        {
            return Fish.Config.CfgAssetUpdateTag._discardTables;
        }

        /// <summary>
        /// PushObject stores the list reference in __mStack, records it in the slot at __ret, and
        /// returns the next free slot.
        /// </summary>
        static StackObject* CopyToStack__discardTables_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = Fish.Config.CfgAssetUpdateTag._discardTables;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set__discardTables_0(ref object o, object v)
        {
            // A null v stores null in the field. Any object that is not a List<Table> makes the
            // cast throw InvalidCastException.
            Fish.Config.CfgAssetUpdateTag._discardTables = (System.Collections.Generic.List<Fish.Config.CfgAssetUpdateTag.Table>)v;
        }

        static StackObject* AssignFromStack__discardTables_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            AppDomain __domain = __intp.AppDomain;

            // ToObject reads the value held in the slot at ptr_of_this_method. CheckCLRTypes then
            // runs it against the List<Table> type before the cast, so a value of another type
            // fails here rather than later.
            Fish.Config.CfgAssetUpdateTag._discardTables = (System.Collections.Generic.List<Fish.Config.CfgAssetUpdateTag.Table>)typeof(System.Collections.Generic.List<Fish.Config.CfgAssetUpdateTag.Table>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            // The pointer goes back unchanged. This handler only assigns the field and moves no
            // stack slots itself.
            return ptr_of_this_method;
        }

        static object get__normalTables_1(ref object o)
        {
            return Fish.Config.CfgAssetUpdateTag._normalTables;
        }

        static StackObject* CopyToStack__normalTables_1(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            // Same push as for _discardTables. The result is a reference to the live list, so
            // changes made to it from interpreted code reach the static field's list.
            var result_of_this_method = Fish.Config.CfgAssetUpdateTag._normalTables;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set__normalTables_1(ref object o, object v)
        {
            Fish.Config.CfgAssetUpdateTag._normalTables = (System.Collections.Generic.List<Fish.Config.CfgAssetUpdateTag.Table>)v;
        }

        static StackObject* AssignFromStack__normalTables_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            AppDomain __domain = __intp.AppDomain;

            // Same read, check and cast as for _discardTables, applied to _normalTables.
            Fish.Config.CfgAssetUpdateTag._normalTables = (System.Collections.Generic.List<Fish.Config.CfgAssetUpdateTag.Table>)typeof(System.Collections.Generic.List<Fish.Config.CfgAssetUpdateTag.Table>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            return ptr_of_this_method;
        }

        static object get__silentTables_2(ref object o)
        {
            return Fish.Config.CfgAssetUpdateTag._silentTables;
        }

        static StackObject* CopyToStack__silentTables_2(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = Fish.Config.CfgAssetUpdateTag._silentTables;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set__silentTables_2(ref object o, object v)
        {
            // A null v clears _silentTables. Any object that is not a List<Table> throws
            // InvalidCastException.
            Fish.Config.CfgAssetUpdateTag._silentTables = (System.Collections.Generic.List<Fish.Config.CfgAssetUpdateTag.Table>)v;
        }

        static StackObject* AssignFromStack__silentTables_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            AppDomain __domain = __intp.AppDomain;

            // Same stack read and type check as above, written into _silentTables.
            Fish.Config.CfgAssetUpdateTag._silentTables = (System.Collections.Generic.List<Fish.Config.CfgAssetUpdateTag.Table>)typeof(System.Collections.Generic.List<Fish.Config.CfgAssetUpdateTag.Table>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            return ptr_of_this_method;
        }

        static object get__roomTables_3(ref object o)
        {
            return Fish.Config.CfgAssetUpdateTag._roomTables;
        }

        static StackObject* CopyToStack__roomTables_3(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = Fish.Config.CfgAssetUpdateTag._roomTables;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set__roomTables_3(ref object o, object v)
        {
            // Same boxed-setter rule: null clears _roomTables, and any object that is not a
            // List<Table> throws.
            Fish.Config.CfgAssetUpdateTag._roomTables = (System.Collections.Generic.List<Fish.Config.CfgAssetUpdateTag.Table>)v;
        }

        static StackObject* AssignFromStack__roomTables_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            AppDomain __domain = __intp.AppDomain;

            // Same stack read and type check, written into _roomTables. The unchanged pointer goes
            // back to the interpreter.
            Fish.Config.CfgAssetUpdateTag._roomTables = (System.Collections.Generic.List<Fish.Config.CfgAssetUpdateTag.Table>)typeof(System.Collections.Generic.List<Fish.Config.CfgAssetUpdateTag.Table>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            return ptr_of_this_method;
        }



    }
}
