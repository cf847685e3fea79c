/*
 * Lets interpreted script code read, write and create Fish.Config.Item objects through direct
 * delegates instead of reflection. Register finds each field by name and gives the app domain two
 * routes per field. One is a getter and setter that work on boxed objects. The other is a stack
 * pair that copies the field onto, or assigns it from, an interpreter StackObject slot. String and
 * string-array fields travel as references through the managed object list __mStack, while int
 * fields are written inline into the slot's Value. The parameterless constructor is redirected to
 * Ctor_0, so a script's `new Item()` builds a native instance.
 */
using System;
using System.Reflection;
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
namespace ILRuntime.Runtime.Generated
{
    unsafe partial class Fish_Config_Binding_Item_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly limits the name lookups to fields declared on Item itself, so a field
            // inherited from a base class would not be found here; Instance and Static together
            // let either kind match.
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            FieldInfo field;
            Type[] args;
            // Every registration below reuses this Type and the shared field variable, which is
            // reassigned for each field name in turn.
            Type type = typeof(global::Fish.Config.Item);
            field = type.GetField("itemName", flag);
            app.RegisterCLRFieldGetter(field, get_itemName_0);
            app.RegisterCLRFieldSetter(field, set_itemName_0);
            // The getter and setter take and return boxed objects, while the pair handed to
            // RegisterCLRFieldBinding works directly on StackObject pointers.
            app.RegisterCLRFieldBinding(field, CopyToStack_itemName_0, AssignFromStack_itemName_0);
            field = type.GetField("itemDesc", flag);
            app.RegisterCLRFieldGetter(field, get_itemDesc_1);
            app.RegisterCLRFieldSetter(field, set_itemDesc_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_itemDesc_1, AssignFromStack_itemDesc_1);
            field = type.GetField("icon", flag);
            app.RegisterCLRFieldGetter(field, get_icon_2);
            app.RegisterCLRFieldSetter(field, set_icon_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_icon_2, AssignFromStack_icon_2);
            field = type.GetField("itemId", flag);
            app.RegisterCLRFieldGetter(field, get_itemId_3);
            app.RegisterCLRFieldSetter(field, set_itemId_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_itemId_3, AssignFromStack_itemId_3);
            field = type.GetField("value", flag);
            app.RegisterCLRFieldGetter(field, get_value_4);
            app.RegisterCLRFieldSetter(field, set_value_4);
            app.RegisterCLRFieldBinding(field, CopyToStack_value_4, AssignFromStack_value_4);
            field = type.GetField("serve_id", flag);
            app.RegisterCLRFieldGetter(field, get_serve_id_5);
            app.RegisterCLRFieldSetter(field, set_serve_id_5);
            app.RegisterCLRFieldBinding(field, CopyToStack_serve_id_5, AssignFromStack_serve_id_5);
            field = type.GetField("bigIcon", flag);
            app.RegisterCLRFieldGetter(field, get_bigIcon_6);
            app.RegisterCLRFieldSetter(field, set_bigIcon_6);
            app.RegisterCLRFieldBinding(field, CopyToStack_bigIcon_6, AssignFromStack_bigIcon_6);
            field = type.GetField("actions", flag);
            app.RegisterCLRFieldGetter(field, get_actions_7);
            app.RegisterCLRFieldSetter(field, set_actions_7);
            app.RegisterCLRFieldBinding(field, CopyToStack_actions_7, AssignFromStack_actions_7);
            field = type.GetField("price", flag);
            app.RegisterCLRFieldGetter(field, get_price_8);
            app.RegisterCLRFieldSetter(field, set_price_8);
            app.RegisterCLRFieldBinding(field, CopyToStack_price_8, AssignFromStack_price_8);
            field = type.GetField("maxNumber", flag);
            app.RegisterCLRFieldGetter(field, get_maxNumber_9);
            app.RegisterCLRFieldSetter(field, set_maxNumber_9);
            app.RegisterCLRFieldBinding(field, CopyToStack_maxNumber_9, AssignFromStack_maxNumber_9);
            // An empty Type array makes GetConstructor match only the constructor with no
            // parameters.
            args = new Type[] { };
            method = type.GetConstructor(flag, null, args, null);
            // A redirection replaces the constructor call itself, so Ctor_0 follows the
            // method-call convention: it takes the stack top __esp and returns the new top.
            app.RegisterCLRMethodRedirection(method, Ctor_0);
        }


        /// <summary>
        /// Casts the boxed target straight to Item, so a target of any other type throws
        /// InvalidCastException; the string is returned as is, null included.
        /// </summary>
        static object get_itemName_0(ref object o)
        {
            return ((global::Fish.Config.Item)o).itemName;
        }
        /// <summary>
        /// A string is a reference and cannot sit inline in a slot, so PushObject stores it through
        /// __mStack and returns the slot after the one it wrote.
        /// </summary>
        static StackObject* CopyToStack_itemName_0(ref object o, ILIntepreter __intp, StackObject* __ret, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.Item)o).itemName;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// Hard cast: v must be a string or null, or InvalidCastException is thrown.
        /// </summary>
        static void set_itemName_0(ref object o, object v)
        {
            ((global::Fish.Config.Item)o).itemName = (System.String)v;
        }
        /// <summary>
        /// Resolves the slot at ptr_of_this_method to an object through __mStack, matches it to
        /// System.String with CheckCLRTypes, then casts and stores it. The pointer comes back
        /// unchanged, so popping the slot is up to the caller.
        /// </summary>
        static StackObject* AssignFromStack_itemName_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var @itemName = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.Item)o).itemName = @itemName;
            return ptr_of_this_method;
        }


        /// <summary>
        /// The itemDesc accessors follow the same string pattern as itemName.
        /// </summary>
        static object get_itemDesc_1(ref object o)
        {
            return ((global::Fish.Config.Item)o).itemDesc;
        }
        static StackObject* CopyToStack_itemDesc_1(ref object o, ILIntepreter __intp, StackObject* __ret, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.Item)o).itemDesc;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_itemDesc_1(ref object o, object v)
        {
            ((global::Fish.Config.Item)o).itemDesc = (System.String)v;
        }
        static StackObject* AssignFromStack_itemDesc_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var @itemDesc = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.Item)o).itemDesc = @itemDesc;
            return ptr_of_this_method;
        }


        /// <summary>
        /// icon is another string field and uses the same __mStack route as itemName.
        /// </summary>
        static object get_icon_2(ref object o)
        {
            return ((global::Fish.Config.Item)o).icon;
        }
        static StackObject* CopyToStack_icon_2(ref object o, ILIntepreter __intp, StackObject* __ret, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.Item)o).icon;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_icon_2(ref object o, object v)
        {
            ((global::Fish.Config.Item)o).icon = (System.String)v;
        }
        static StackObject* AssignFromStack_icon_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var @icon = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.Item)o).icon = @icon;
            return ptr_of_this_method;
        }


        static object get_itemId_3(ref object o)
        {
            return ((global::Fish.Config.Item)o).itemId;
        }
        /// <summary>
        /// Int fields skip __mStack: the slot is tagged ObjectTypes.Integer and the number goes
        /// into Value. For example, itemId 1001 becomes the slot {Integer, 1001}, and __ret + 1 is
        /// returned as the next free slot.
        /// </summary>
        static StackObject* CopyToStack_itemId_3(ref object o, ILIntepreter __intp, StackObject* __ret, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.Item)o).itemId;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
        /// <summary>
        /// Unboxing needs an exact boxed Int32; a boxed long or short throws InvalidCastException.
        /// </summary>
        static void set_itemId_3(ref object o, object v)
        {
            ((global::Fish.Config.Item)o).itemId = (System.Int32)v;
        }
        /// <summary>
        /// Takes the int straight from the slot's Value with no type check, so the slot must
        /// already hold an integer.
        /// </summary>
        static StackObject* AssignFromStack_itemId_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var @itemId = ptr_of_this_method->Value;
            ((global::Fish.Config.Item)o).itemId = @itemId;
            return ptr_of_this_method;
        }


        /// <summary>
        /// Returns the Int64 boxed as object.
        /// </summary>
        static object get_value_4(ref object o)
        {
            return ((global::Fish.Config.Item)o).value;
        }
        /// <summary>
        /// Unboxing needs an exact boxed Int64: (object)5L works, but a boxed int such as (object)5
        /// throws InvalidCastException.
        /// </summary>
        static void set_value_4(ref object o, object v)
        {
            ((global::Fish.Config.Item)o).value = (System.Int64)v;
        }


        /// <summary>
        /// serve_id is an int field and mirrors the itemId accessors: it is written inline on copy
        /// and read from Value on assign.
        /// </summary>
        static object get_serve_id_5(ref object o)
        {
            return ((global::Fish.Config.Item)o).serve_id;
        }
        static StackObject* CopyToStack_serve_id_5(ref object o, ILIntepreter __intp, StackObject* __ret, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.Item)o).serve_id;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
        static void set_serve_id_5(ref object o, object v)
        {
            ((global::Fish.Config.Item)o).serve_id = (System.Int32)v;
        }
        static StackObject* AssignFromStack_serve_id_5(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var @serve_id = ptr_of_this_method->Value;
            ((global::Fish.Config.Item)o).serve_id = @serve_id;
            return ptr_of_this_method;
        }


        /// <summary>
        /// bigIcon is a string field and uses the same accessors as itemName.
        /// </summary>
        static object get_bigIcon_6(ref object o)
        {
            return ((global::Fish.Config.Item)o).bigIcon;
        }
        static StackObject* CopyToStack_bigIcon_6(ref object o, ILIntepreter __intp, StackObject* __ret, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.Item)o).bigIcon;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_bigIcon_6(ref object o, object v)
        {
            ((global::Fish.Config.Item)o).bigIcon = (System.String)v;
        }
        static StackObject* AssignFromStack_bigIcon_6(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var @bigIcon = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.Item)o).bigIcon = @bigIcon;
            return ptr_of_this_method;
        }


        static object get_actions_7(ref object o)
        {
            return ((global::Fish.Config.Item)o).actions;
        }
        /// <summary>
        /// The string[] is pushed as a single object entry, like the string fields; its elements
        /// are not spread across slots.
        /// </summary>
        static StackObject* CopyToStack_actions_7(ref object o, ILIntepreter __intp, StackObject* __ret, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.Item)o).actions;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_actions_7(ref object o, object v)
        {
            ((global::Fish.Config.Item)o).actions = (System.String[])v;
        }
        static StackObject* AssignFromStack_actions_7(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // CheckCLRTypes is asked for System.String[], so the value is matched to the array
            // type before the cast.
            var @actions = (System.String[])typeof(System.String[]).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.Item)o).actions = @actions;
            return ptr_of_this_method;
        }


        /// <summary>
        /// price is an int field with the same inline handling as itemId.
        /// </summary>
        static object get_price_8(ref object o)
        {
            return ((global::Fish.Config.Item)o).price;
        }
        static StackObject* CopyToStack_price_8(ref object o, ILIntepreter __intp, StackObject* __ret, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.Item)o).price;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
        static void set_price_8(ref object o, object v)
        {
            ((global::Fish.Config.Item)o).price = (System.Int32)v;
        }
        static StackObject* AssignFromStack_price_8(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var @price = ptr_of_this_method->Value;
            ((global::Fish.Config.Item)o).price = @price;
            return ptr_of_this_method;
        }


        /// <summary>
        /// maxNumber is an int field with the same inline handling as itemId.
        /// </summary>
        static object get_maxNumber_9(ref object o)
        {
            return ((global::Fish.Config.Item)o).maxNumber;
        }
        static StackObject* CopyToStack_maxNumber_9(ref object o, ILIntepreter __intp, StackObject* __ret, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.Item)o).maxNumber;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
        static void set_maxNumber_9(ref object o, object v)
        {
            ((global::Fish.Config.Item)o).maxNumber = (System.Int32)v;
        }
        static StackObject* AssignFromStack_maxNumber_9(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var @maxNumber = ptr_of_this_method->Value;
            ((global::Fish.Config.Item)o).maxNumber = @maxNumber;
            return ptr_of_this_method;
        }


        /// <summary>
        /// Runs in place of a script's `new Item()`. The constructor takes no arguments, so
        /// Minus(__esp, 0) leaves __ret at __esp and nothing is popped. The new instance is pushed
        /// there through __mStack, and the slot after it is returned as the new stack top.
        /// </summary>
        static StackObject* Ctor_0(ILIntepreter __intp, StackObject* __esp, global::ILRuntime.Other.UncheckedList<object> __mStack, global::ILRuntime.CLR.Method.CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);

            var result_of_this_method = new global::Fish.Config.Item();

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }



    }
}
