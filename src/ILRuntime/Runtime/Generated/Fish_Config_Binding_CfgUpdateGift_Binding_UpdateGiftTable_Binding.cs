/*
 * Lets scripts running in the ILRuntime interpreter read and write the public fields of
 * Fish.Config.CfgUpdateGift.UpdateGiftTable through registered handlers. Register must run on the
 * AppDomain before interpreted code touches these fields. It looks each field up by name and gives
 * the runtime a boxed getter and setter. For every field except PlayerScale it also adds a pair of
 * stack routines that move the value straight between interpreter StackObject slots and the field,
 * with reference values held in the managed object list. Every handler casts its instance argument
 * to UpdateGiftTable, so the runtime must pass an object of that type.
 */
using System.Reflection;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using ILRuntime.CLR.Utils;

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class Fish_Config_Binding_CfgUpdateGift_Binding_UpdateGiftTable_Binding
    {
        /// <summary>
        /// Fields are resolved with public, instance, static and declared-only flags, so a field
        /// declared only on a base type would not be found. The numeric suffix on each handler name
        /// ties together the three registrations for one field.
        /// </summary>
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            FieldInfo field;
            System.Type type = typeof(global::Fish.Config.CfgUpdateGift.UpdateGiftTable);

            // The single field variable is reused for each field, so every group of three
            // registrations must directly follow its own GetField call.
            field = type.GetField("BgPosList", flag);
            app.RegisterCLRFieldGetter(field, get_BgPosList_0);
            app.RegisterCLRFieldSetter(field, set_BgPosList_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_BgPosList_0, AssignFromStack_BgPosList_0);
            field = type.GetField("EffectPosList", flag);
            app.RegisterCLRFieldGetter(field, get_EffectPosList_1);
            app.RegisterCLRFieldSetter(field, set_EffectPosList_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_EffectPosList_1, AssignFromStack_EffectPosList_1);
            // PlayerScale gets only the boxed getter and setter; no CopyToStack/AssignFromStack
            // pair is registered for it.
            field = type.GetField("PlayerScale", flag);
            app.RegisterCLRFieldGetter(field, get_PlayerScale_2);
            app.RegisterCLRFieldSetter(field, set_PlayerScale_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_PlayerScale_2, AssignFromStack_PlayerScale_2);
            field = type.GetField("PlayIsOverTurn", flag);
            app.RegisterCLRFieldGetter(field, get_PlayIsOverTurn_3);
            app.RegisterCLRFieldSetter(field, set_PlayIsOverTurn_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_PlayIsOverTurn_3, AssignFromStack_PlayIsOverTurn_3);
            field = type.GetField("PlayerPosList", flag);
            app.RegisterCLRFieldGetter(field, get_PlayerPosList_4);
            app.RegisterCLRFieldSetter(field, set_PlayerPosList_4);
            app.RegisterCLRFieldBinding(field, CopyToStack_PlayerPosList_4, AssignFromStack_PlayerPosList_4);
            field = type.GetField("PanelsPosList", flag);
            app.RegisterCLRFieldGetter(field, get_PanelsPosList_5);
            app.RegisterCLRFieldSetter(field, set_PanelsPosList_5);
            app.RegisterCLRFieldBinding(field, CopyToStack_PanelsPosList_5, AssignFromStack_PanelsPosList_5);
            field = type.GetField("TitleIconName", flag);
            app.RegisterCLRFieldGetter(field, get_TitleIconName_6);
            app.RegisterCLRFieldSetter(field, set_TitleIconName_6);
            app.RegisterCLRFieldBinding(field, CopyToStack_TitleIconName_6, AssignFromStack_TitleIconName_6);
            field = type.GetField("TitleName", flag);
            app.RegisterCLRFieldGetter(field, get_TitleName_7);
            app.RegisterCLRFieldSetter(field, set_TitleName_7);
            app.RegisterCLRFieldBinding(field, CopyToStack_TitleName_7, AssignFromStack_TitleName_7);
            field = type.GetField("PlayerIconName", flag);
            app.RegisterCLRFieldGetter(field, get_PlayerIconName_8);
            app.RegisterCLRFieldSetter(field, set_PlayerIconName_8);
            app.RegisterCLRFieldBinding(field, CopyToStack_PlayerIconName_8, AssignFromStack_PlayerIconName_8);
        }
        /// <summary>
        /// Returns the List&lt;float&gt; reference the table holds, not a copy, so changes made
        /// through the result show in the table.
        /// </summary>
        static object get_BgPosList_0(ref object o)
        {
            return ((global::Fish.Config.CfgUpdateGift.UpdateGiftTable)o).BgPosList;
        }
        /// <summary>
        /// Pushes the list reference onto the interpreter stack. PushObject stores the reference in
        /// __mStack and returns the pointer past the written slot, which becomes the caller's new
        /// stack top.
        /// </summary>
        static StackObject* CopyToStack_BgPosList_0(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var result_of_this_method = ((global::Fish.Config.CfgUpdateGift.UpdateGiftTable)o).BgPosList;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// The cast throws InvalidCastException unless v is a List&lt;float&gt;; a null v is
        /// accepted and clears the field.
        /// </summary>
        static void set_BgPosList_0(ref object o, object v)
        {
            ((global::Fish.Config.CfgUpdateGift.UpdateGiftTable)o).BgPosList = (System.Collections.Generic.List<System.Single>)v;
        }
        /// <summary>
        /// Reads the value at ptr_of_this_method and stores it in the field. It returns that same
        /// pointer, so this routine itself does not pop the slot.
        /// </summary>
        static StackObject* AssignFromStack_BgPosList_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // ToObject turns the slot into a CLR object using the domain and the managed stack,
            // and CheckCLRTypes adapts it to List<float> before the cast.
            System.Collections.Generic.List<System.Single> @BgPosList = (System.Collections.Generic.List<System.Single>)typeof(System.Collections.Generic.List<System.Single>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgUpdateGift.UpdateGiftTable)o).BgPosList = @BgPosList;
            return ptr_of_this_method;
        }
        /// <summary>
        /// Same pattern as BgPosList: the live List&lt;float&gt; held by the table is returned.
        /// </summary>
        static object get_EffectPosList_1(ref object o)
        {
            return ((global::Fish.Config.CfgUpdateGift.UpdateGiftTable)o).EffectPosList;
        }
        /// <summary>
        /// Pushes the EffectPosList reference and returns the slot past it as the new stack top.
        /// </summary>
        static StackObject* CopyToStack_EffectPosList_1(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var result_of_this_method = ((global::Fish.Config.CfgUpdateGift.UpdateGiftTable)o).EffectPosList;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// The cast to List&lt;float&gt; throws on any other type; null is allowed.
        /// </summary>
        static void set_EffectPosList_1(ref object o, object v)
        {
            ((global::Fish.Config.CfgUpdateGift.UpdateGiftTable)o).EffectPosList = (System.Collections.Generic.List<System.Single>)v;
        }
        /// <summary>
        /// Converts the stack value to List&lt;float&gt;, assigns it, and leaves the stack pointer
        /// where it was.
        /// </summary>
        static StackObject* AssignFromStack_EffectPosList_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Collections.Generic.List<System.Single> @EffectPosList = (System.Collections.Generic.List<System.Single>)typeof(System.Collections.Generic.List<System.Single>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgUpdateGift.UpdateGiftTable)o).EffectPosList = @EffectPosList;
            return ptr_of_this_method;
        }
        static object get_PlayerScale_2(ref object o)
        {
            // The float is boxed into a new object on each call.
            return ((global::Fish.Config.CfgUpdateGift.UpdateGiftTable)o).PlayerScale;
        }
        /// <summary>
        /// Unboxing needs a boxed float exactly. A boxed double or int throws InvalidCastException,
        /// and a null v throws NullReferenceException.
        /// </summary>
        static void set_PlayerScale_2(ref object o, object v)
        {
            ((global::Fish.Config.CfgUpdateGift.UpdateGiftTable)o).PlayerScale = (System.Single)v;
        }
        /// <summary>
        /// The bool is returned boxed.
        /// </summary>
        static object get_PlayIsOverTurn_3(ref object o)
        {
            return ((global::Fish.Config.CfgUpdateGift.UpdateGiftTable)o).PlayIsOverTurn;
        }
        /// <summary>
        /// Writes the bool straight into the slot as an integer value, with no entry in the managed
        /// object list.
        /// </summary>
        static StackObject* CopyToStack_PlayIsOverTurn_3(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var result_of_this_method = ((global::Fish.Config.CfgUpdateGift.UpdateGiftTable)o).PlayIsOverTurn;
            __ret->ObjectType = ObjectTypes.Integer;
            // true is stored as 1 and false as 0, the encoding that
            // AssignFromStack_PlayIsOverTurn_3 expects.
            __ret->Value = result_of_this_method ? 1 : 0;
            // One slot was used, so the next free slot is one past __ret.
            return __ret + 1;
        }
        /// <summary>
        /// v must be a boxed bool; a null v throws NullReferenceException during unboxing.
        /// </summary>
        static void set_PlayIsOverTurn_3(ref object o, object v)
        {
            ((global::Fish.Config.CfgUpdateGift.UpdateGiftTable)o).PlayIsOverTurn = (System.Boolean)v;
        }
        static StackObject* AssignFromStack_PlayIsOverTurn_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Only a Value of exactly 1 reads as true. For example, a slot holding 2 gives false,
            // so booleans must reach this slot as 0 or 1, as CopyToStack_PlayIsOverTurn_3 writes
            // them.
            System.Boolean @PlayIsOverTurn = ptr_of_this_method->Value == 1;
            ((global::Fish.Config.CfgUpdateGift.UpdateGiftTable)o).PlayIsOverTurn = @PlayIsOverTurn;
            return ptr_of_this_method;
        }
        /// <summary>
        /// Returns the table's own PlayerPosList reference.
        /// </summary>
        static object get_PlayerPosList_4(ref object o)
        {
            return ((global::Fish.Config.CfgUpdateGift.UpdateGiftTable)o).PlayerPosList;
        }
        /// <summary>
        /// Pushes the PlayerPosList reference and returns the new stack top.
        /// </summary>
        static StackObject* CopyToStack_PlayerPosList_4(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var result_of_this_method = ((global::Fish.Config.CfgUpdateGift.UpdateGiftTable)o).PlayerPosList;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// Throws InvalidCastException unless v is a List&lt;float&gt; or null.
        /// </summary>
        static void set_PlayerPosList_4(ref object o, object v)
        {
            ((global::Fish.Config.CfgUpdateGift.UpdateGiftTable)o).PlayerPosList = (System.Collections.Generic.List<System.Single>)v;
        }
        /// <summary>
        /// Converts the slot to List&lt;float&gt;, assigns it, and returns the unchanged pointer.
        /// </summary>
        static StackObject* AssignFromStack_PlayerPosList_4(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Collections.Generic.List<System.Single> @PlayerPosList = (System.Collections.Generic.List<System.Single>)typeof(System.Collections.Generic.List<System.Single>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgUpdateGift.UpdateGiftTable)o).PlayerPosList = @PlayerPosList;
            return ptr_of_this_method;
        }
        /// <summary>
        /// Returns the table's own PanelsPosList reference.
        /// </summary>
        static object get_PanelsPosList_5(ref object o)
        {
            return ((global::Fish.Config.CfgUpdateGift.UpdateGiftTable)o).PanelsPosList;
        }
        /// <summary>
        /// Pushes the PanelsPosList reference through the managed object list.
        /// </summary>
        static StackObject* CopyToStack_PanelsPosList_5(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var result_of_this_method = ((global::Fish.Config.CfgUpdateGift.UpdateGiftTable)o).PanelsPosList;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// Only a List&lt;float&gt; or null passes the cast.
        /// </summary>
        static void set_PanelsPosList_5(ref object o, object v)
        {
            ((global::Fish.Config.CfgUpdateGift.UpdateGiftTable)o).PanelsPosList = (System.Collections.Generic.List<System.Single>)v;
        }
        /// <summary>
        /// Same stack-to-field path as the other float lists; the slot is not popped here.
        /// </summary>
        static StackObject* AssignFromStack_PanelsPosList_5(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Collections.Generic.List<System.Single> @PanelsPosList = (System.Collections.Generic.List<System.Single>)typeof(System.Collections.Generic.List<System.Single>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgUpdateGift.UpdateGiftTable)o).PanelsPosList = @PanelsPosList;
            return ptr_of_this_method;
        }
        /// <summary>
        /// Returns the TitleIconName string, which may be null.
        /// </summary>
        static object get_TitleIconName_6(ref object o)
        {
            return ((global::Fish.Config.CfgUpdateGift.UpdateGiftTable)o).TitleIconName;
        }
        /// <summary>
        /// Strings are reference values, so they go through PushObject and the managed object list
        /// like the lists do.
        /// </summary>
        static StackObject* CopyToStack_TitleIconName_6(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var result_of_this_method = ((global::Fish.Config.CfgUpdateGift.UpdateGiftTable)o).TitleIconName;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// The cast accepts a string or null and throws on anything else.
        /// </summary>
        static void set_TitleIconName_6(ref object o, object v)
        {
            ((global::Fish.Config.CfgUpdateGift.UpdateGiftTable)o).TitleIconName = (System.String)v;
        }
        /// <summary>
        /// Converts the slot to string and assigns it; the returned pointer is the one passed in.
        /// </summary>
        static StackObject* AssignFromStack_TitleIconName_6(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @TitleIconName = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgUpdateGift.UpdateGiftTable)o).TitleIconName = @TitleIconName;
            return ptr_of_this_method;
        }
        /// <summary>
        /// Returns the TitleName string.
        /// </summary>
        static object get_TitleName_7(ref object o)
        {
            return ((global::Fish.Config.CfgUpdateGift.UpdateGiftTable)o).TitleName;
        }
        /// <summary>
        /// Pushes TitleName through the managed object list and returns the next free slot.
        /// </summary>
        static StackObject* CopyToStack_TitleName_7(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var result_of_this_method = ((global::Fish.Config.CfgUpdateGift.UpdateGiftTable)o).TitleName;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// Accepts a string or null.
        /// </summary>
        static void set_TitleName_7(ref object o, object v)
        {
            ((global::Fish.Config.CfgUpdateGift.UpdateGiftTable)o).TitleName = (System.String)v;
        }
        /// <summary>
        /// Reads a string from the slot and assigns TitleName without popping.
        /// </summary>
        static StackObject* AssignFromStack_TitleName_7(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @TitleName = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgUpdateGift.UpdateGiftTable)o).TitleName = @TitleName;
            return ptr_of_this_method;
        }
        /// <summary>
        /// PlayerIconName is a List&lt;string&gt;, unlike the plain string TitleIconName, and the
        /// reference is returned as is.
        /// </summary>
        static object get_PlayerIconName_8(ref object o)
        {
            return ((global::Fish.Config.CfgUpdateGift.UpdateGiftTable)o).PlayerIconName;
        }
        /// <summary>
        /// Pushes the List&lt;string&gt; reference and returns the new stack top.
        /// </summary>
        static StackObject* CopyToStack_PlayerIconName_8(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var result_of_this_method = ((global::Fish.Config.CfgUpdateGift.UpdateGiftTable)o).PlayerIconName;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// A plain string passed here throws InvalidCastException; the value must be a
        /// List&lt;string&gt; or null.
        /// </summary>
        static void set_PlayerIconName_8(ref object o, object v)
        {
            ((global::Fish.Config.CfgUpdateGift.UpdateGiftTable)o).PlayerIconName = (System.Collections.Generic.List<System.String>)v;
        }
        /// <summary>
        /// Converts the slot to List&lt;string&gt; and assigns it, leaving the stack pointer
        /// unchanged.
        /// </summary>
        static StackObject* AssignFromStack_PlayerIconName_8(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Collections.Generic.List<System.String> @PlayerIconName = (System.Collections.Generic.List<System.String>)typeof(System.Collections.Generic.List<System.String>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgUpdateGift.UpdateGiftTable)o).PlayerIconName = @PlayerIconName;
            return ptr_of_this_method;
        }
    }
}
