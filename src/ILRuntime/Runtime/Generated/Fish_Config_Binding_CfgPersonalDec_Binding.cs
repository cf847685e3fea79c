/*
 * Lets ILRuntime-interpreted code call the static methods of Fish.Config.CfgPersonalDec and read
 * or write its two static tables directly on the interpreter stack. Register looks up each method
 * by name and exact parameter types and installs a redirection, so a call from interpreted code
 * runs the matching static function here instead of going through reflection. Each such function
 * reads its arguments from the slots below __esp, calls the real method, and writes any result
 * into the first argument's slot. The two static fields, a list of decoration tables and an
 * int-to-int lookup, get boxed accessors plus stack bindings that move them as object references.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using ILRuntime.CLR.Utils;

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class Fish_Config_Binding_CfgPersonalDec_Binding
    {
        /// <summary>
        /// Each method lookup passes an explicit Type[], so overloads are told apart; the empty
        /// array matches only a parameterless LoadData.
        /// </summary>
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            MethodBase method;
            FieldInfo field;
            Type[] args;
            Type __type = typeof(Fish.Config.CfgPersonalDec);
            args = new Type[]{};
            // GetMethod returns null when the name or the parameter list does not match, so these
            // strings and type lists must mirror the declarations exactly.
            method = __type.GetMethod("LoadData", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, LoadData_0);

            // GetDecorationTable and GetDecorationType each take a single Int64. Their argument is
            // therefore a long on the stack, not an int like ItemID2DecID's.
            args = new Type[]{typeof(System.Int64)};
            method = __type.GetMethod("GetDecorationTable", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetDecorationTable_1);

            args = new Type[]{typeof(System.Int64)};
            method = __type.GetMethod("GetDecorationType", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetDecorationType_2);

            args = new Type[]{typeof(System.Int32)};
            method = __type.GetMethod("ItemID2DecID", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, ItemID2DecID_3);

            // The parameter order here, Int32 then ETitleSuitType, matches how HasTitleSuit_4
            // reads its arguments: suitId two slots below __esp and the enum one slot below.
            args = new Type[]{typeof(System.Int32), typeof(Fish.Config.CfgPersonalDec.ETitleSuitType)};
            method = __type.GetMethod("HasTitleSuit", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, HasTitleSuit_4);


            // Both fields are static, so their getters, setters and bindings below ignore the o
            // argument.
            field = __type.GetField("_decorationTables", flag);
            app.RegisterCLRFieldGetter(field, get__decorationTables_0);
            app.RegisterCLRFieldSetter(field, set__decorationTables_0);
            app.RegisterCLRFieldBinding(field, CopyToStack__decorationTables_0, AssignFromStack__decorationTables_0);
            field = __type.GetField("_itemId2DecIdLookup", flag);
            app.RegisterCLRFieldGetter(field, get__itemId2DecIdLookup_1);
            app.RegisterCLRFieldSetter(field, set__itemId2DecIdLookup_1);
            app.RegisterCLRFieldBinding(field, CopyToStack__itemId2DecIdLookup_1, AssignFromStack__itemId2DecIdLookup_1);

        }


        /// <summary>
        /// LoadData takes no arguments and returns nothing. Subtracting 0 leaves __ret equal to
        /// __esp, and nothing is pushed, so the caller's stack height is unchanged.
        /// </summary>
        static StackObject* LoadData_0(ILIntepreter __intp, StackObject* __esp, ILRuntime.Other.UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);

            Fish.Config.CfgPersonalDec.LoadData();
            return __ret;
        }

        /// <summary>
        /// The single int argument sits at __esp - 1, and __ret points at that same slot. The
        /// returned int therefore overwrites the argument, and __ret + 1 leaves the stack one slot
        /// tall. For example, an item id of 5 in that slot is replaced by the result of
        /// ItemID2DecID(5).
        /// </summary>
        static StackObject* ItemID2DecID_3(ILIntepreter __intp, StackObject* __esp, ILRuntime.Other.UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            System.Int32 @itemId = ptr_of_this_method->Value;
            var result_of_this_method = Fish.Config.CfgPersonalDec.ItemID2DecID(@itemId);
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        /// <summary>
        /// Arguments are read last to first: the enum at __esp - 1, then suitId at __esp - 2, which
        /// is also where the result goes.
        /// </summary>
        static StackObject* HasTitleSuit_4(ILIntepreter __intp, StackObject* __esp, ILRuntime.Other.UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // The enum arrives as an object. It is fetched with StackObject.ToObject and passed
            // through CheckCLRTypes, with the enum and value-type flags, before the cast.
            Fish.Config.CfgPersonalDec.ETitleSuitType @type = (Fish.Config.CfgPersonalDec.ETitleSuitType)typeof(Fish.Config.CfgPersonalDec.ETitleSuitType).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), ILRuntime.CLR.Utils.Extensions.TypeFlags.IsEnum | ILRuntime.CLR.Utils.Extensions.TypeFlags.IsValueType);
            // Free releases the enum's slot once its value has been copied into @type, before that
            // slot range is reused for the result.
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            System.Int32 @suitId = ptr_of_this_method->Value;
            var result_of_this_method = Fish.Config.CfgPersonalDec.HasTitleSuit(@suitId, @type);
            // The bool result overwrites the suitId slot as Integer 1 or 0. __ret + 1 then leaves
            // one slot where there were two arguments.
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method ? 1 : 0;
            return __ret + 1;
        }


        static object get__decorationTables_0(ref object o)
        {
            return Fish.Config.CfgPersonalDec._decorationTables;
        }

        /// <summary>
        /// The list is a reference type, so PushObject stores it on the managed stack __mStack and
        /// makes the slot at __ret refer to it, instead of writing into Value.
        /// </summary>
        static StackObject* CopyToStack__decorationTables_0(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = Fish.Config.CfgPersonalDec._decorationTables;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Replaces the whole list reference. A null v sets the field to null, and a value of any
        /// other type throws on the cast.
        /// </summary>
        static void set__decorationTables_0(ref object o, object v)
        {
            Fish.Config.CfgPersonalDec._decorationTables = (System.Collections.Generic.List<Fish.Config.CfgPersonalDec.DecorationTable>)v;
        }

        /// <summary>
        /// Turns the slot back into an object with ToObject, checks it against
        /// List&lt;DecorationTable&gt; with CheckCLRTypes, and assigns it to the static field. The
        /// stack pointer is returned unchanged.
        /// </summary>
        static StackObject* AssignFromStack__decorationTables_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Collections.Generic.List<Fish.Config.CfgPersonalDec.DecorationTable> @_decorationTables = (System.Collections.Generic.List<Fish.Config.CfgPersonalDec.DecorationTable>)typeof(System.Collections.Generic.List<Fish.Config.CfgPersonalDec.DecorationTable>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            Fish.Config.CfgPersonalDec._decorationTables = @_decorationTables;
            return ptr_of_this_method;
        }

        static object get__itemId2DecIdLookup_1(ref object o)
        {
            return Fish.Config.CfgPersonalDec._itemId2DecIdLookup;
        }

        /// <summary>
        /// Pushes the dictionary reference the same way as the list: one slot is filled and the
        /// pointer advances.
        /// </summary>
        static StackObject* CopyToStack__itemId2DecIdLookup_1(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = Fish.Config.CfgPersonalDec._itemId2DecIdLookup;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set__itemId2DecIdLookup_1(ref object o, object v)
        {
            // A null v clears the lookup; a Dictionary with other key or value types throws
            // InvalidCastException.
            Fish.Config.CfgPersonalDec._itemId2DecIdLookup = (System.Collections.Generic.Dictionary<System.Int32, System.Int32>)v;
        }

        /// <summary>
        /// Resolves the slot to an object, converts it to Dictionary&lt;Int32, Int32&gt; and stores
        /// it in the static lookup without advancing the pointer.
        /// </summary>
        static StackObject* AssignFromStack__itemId2DecIdLookup_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Collections.Generic.Dictionary<System.Int32, System.Int32> @_itemId2DecIdLookup = (System.Collections.Generic.Dictionary<System.Int32, System.Int32>)typeof(System.Collections.Generic.Dictionary<System.Int32, System.Int32>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            Fish.Config.CfgPersonalDec._itemId2DecIdLookup = @_itemId2DecIdLookup;
            return ptr_of_this_method;
        }



    }
}
