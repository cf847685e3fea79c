/*
 * Exposes the public fields of Fish.Config.ItemTable to ILRuntime-interpreted code through
 * hand-written accessor delegates, so field reads and writes can run without reflection. Register
 * is the entry point: for each field it looks up the FieldInfo by name and hands the domain a
 * boxed getter and setter, plus a CopyToStack/AssignFromStack pair. That pair moves the value
 * between the object and an interpreter stack slot. Int and bool values are written inline into
 * the slot. String and string-array references go through the managed object list __mStack. The
 * long and float fields get only the boxed getter and setter here.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using ILRuntime.Runtime;
using ILRuntime.Runtime.Stack;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.CLR.Method;
using ILRuntime.Other;
using ILRuntime.CLR.Utils;
using AppDomain = ILRuntime.Runtime.Enviorment.AppDomain;

namespace ILRuntime.Runtime.Generated
{
    internal partial class Fish_Config_Binding_ItemTable_Binding
    {
        /// <summary>
        /// Wires the accessors below into app. Each field gets three calls: a getter, a setter, and
        /// a stack-level binding pair. The numeric suffix on each method name matches its position
        /// in this sequence, from 0 to 21.
        /// </summary>
        public static unsafe void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly limits the lookup to fields declared directly on ItemTable, so a field
            // inherited from a base class would not be found. Instance and Static are both set, so
            // a field matches whichever kind it is.
            BindingFlags flag = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.DeclaredOnly;
            Type type = typeof(Fish.Config.ItemTable);
            // Reused for every field. Each GetField result is assigned inside the getter
            // registration, and the setter and binding calls on the next two lines read that same
            // value. Within each triplet, the getter line must therefore stay first.
            FieldInfo field;
            // Field names are matched as exact, case-sensitive strings. Renaming a field in
            // ItemTable without changing the string here makes GetField return null for it.
            app.RegisterCLRFieldGetter(field = type.GetField("itemName", flag), get_itemName_0);
            app.RegisterCLRFieldSetter(field, set_itemName_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_itemName_0, AssignFromStack_itemName_0);
            app.RegisterCLRFieldGetter(field = type.GetField("item_type", flag), get_item_type_1);
            app.RegisterCLRFieldSetter(field, set_item_type_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_item_type_1, AssignFromStack_item_type_1);
            app.RegisterCLRFieldGetter(field = type.GetField("quality", flag), get_quality_2);
            app.RegisterCLRFieldSetter(field, set_quality_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_quality_2, AssignFromStack_quality_2);
            app.RegisterCLRFieldGetter(field = type.GetField("icon", flag), get_icon_3);
            app.RegisterCLRFieldSetter(field, set_icon_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_icon_3, AssignFromStack_icon_3);
            app.RegisterCLRFieldGetter(field = type.GetField("itemId", flag), get_itemId_4);
            app.RegisterCLRFieldSetter(field, set_itemId_4);
            app.RegisterCLRFieldBinding(field, CopyToStack_itemId_4, AssignFromStack_itemId_4);
            app.RegisterCLRFieldGetter(field = type.GetField("preview_title", flag), get_preview_title_5);
            app.RegisterCLRFieldSetter(field, set_preview_title_5);
            app.RegisterCLRFieldBinding(field, CopyToStack_preview_title_5, AssignFromStack_preview_title_5);
            app.RegisterCLRFieldGetter(field = type.GetField("preview_desc1", flag), get_preview_desc1_6);
            app.RegisterCLRFieldSetter(field, set_preview_desc1_6);
            app.RegisterCLRFieldBinding(field, CopyToStack_preview_desc1_6, AssignFromStack_preview_desc1_6);
            app.RegisterCLRFieldGetter(field = type.GetField("icon_atlas", flag), get_icon_atlas_7);
            app.RegisterCLRFieldSetter(field, set_icon_atlas_7);
            app.RegisterCLRFieldBinding(field, CopyToStack_icon_atlas_7, AssignFromStack_icon_atlas_7);
            app.RegisterCLRFieldGetter(field = type.GetField("bagDesc1", flag), get_bagDesc1_8);
            app.RegisterCLRFieldSetter(field, set_bagDesc1_8);
            app.RegisterCLRFieldBinding(field, CopyToStack_bagDesc1_8, AssignFromStack_bagDesc1_8);
            app.RegisterCLRFieldGetter(field = type.GetField("bagDesc2", flag), get_bagDesc2_9);
            app.RegisterCLRFieldSetter(field, set_bagDesc2_9);
            app.RegisterCLRFieldBinding(field, CopyToStack_bagDesc2_9, AssignFromStack_bagDesc2_9);
            // price and, further down, value are registered the same way. Their getters and
            // setters box and unbox an Int64 rather than an Int32.
            app.RegisterCLRFieldGetter(field = type.GetField("price", flag), get_price_10);
            app.RegisterCLRFieldSetter(field, set_price_10);
            app.RegisterCLRFieldBinding(field, CopyToStack_price_10, AssignFromStack_price_10);
            app.RegisterCLRFieldGetter(field = type.GetField("maxNumber", flag), get_maxNumber_11);
            app.RegisterCLRFieldSetter(field, set_maxNumber_11);
            app.RegisterCLRFieldBinding(field, CopyToStack_maxNumber_11, AssignFromStack_maxNumber_11);
            app.RegisterCLRFieldGetter(field = type.GetField("value", flag), get_value_12);
            app.RegisterCLRFieldSetter(field, set_value_12);
            app.RegisterCLRFieldBinding(field, CopyToStack_value_12, AssignFromStack_value_12);
            app.RegisterCLRFieldGetter(field = type.GetField("preview_desc2", flag), get_preview_desc2_13);
            app.RegisterCLRFieldSetter(field, set_preview_desc2_13);
            app.RegisterCLRFieldBinding(field, CopyToStack_preview_desc2_13, AssignFromStack_preview_desc2_13);
            // preview_zoom, preview_posX and preview_posY are floats. Their getters and setters
            // box and unbox System.Single.
            app.RegisterCLRFieldGetter(field = type.GetField("preview_zoom", flag), get_preview_zoom_14);
            app.RegisterCLRFieldSetter(field, set_preview_zoom_14);
            app.RegisterCLRFieldBinding(field, CopyToStack_preview_zoom_14, AssignFromStack_preview_zoom_14);
            app.RegisterCLRFieldGetter(field = type.GetField("preview_posX", flag), get_preview_posX_15);
            app.RegisterCLRFieldSetter(field, set_preview_posX_15);
            app.RegisterCLRFieldBinding(field, CopyToStack_preview_posX_15, AssignFromStack_preview_posX_15);
            app.RegisterCLRFieldGetter(field = type.GetField("preview_posY", flag), get_preview_posY_16);
            app.RegisterCLRFieldSetter(field, set_preview_posY_16);
            app.RegisterCLRFieldBinding(field, CopyToStack_preview_posY_16, AssignFromStack_preview_posY_16);
            app.RegisterCLRFieldGetter(field = type.GetField("time_limit", flag), get_time_limit_17);
            app.RegisterCLRFieldSetter(field, set_time_limit_17);
            app.RegisterCLRFieldBinding(field, CopyToStack_time_limit_17, AssignFromStack_time_limit_17);
            // award_display is a bool, but its stack pair below encodes it as an integer slot of 1
            // or 0.
            app.RegisterCLRFieldGetter(field = type.GetField("award_display", flag), get_award_display_18);
            app.RegisterCLRFieldSetter(field, set_award_display_18);
            app.RegisterCLRFieldBinding(field, CopyToStack_award_display_18, AssignFromStack_award_display_18);
            app.RegisterCLRFieldGetter(field = type.GetField("bigIcon", flag), get_bigIcon_19);
            app.RegisterCLRFieldSetter(field, set_bigIcon_19);
            app.RegisterCLRFieldBinding(field, CopyToStack_bigIcon_19, AssignFromStack_bigIcon_19);
            // actions holds a string array, so its accessors pass array references rather than
            // copies.
            app.RegisterCLRFieldGetter(field = type.GetField("actions", flag), get_actions_20);
            app.RegisterCLRFieldSetter(field, set_actions_20);
            app.RegisterCLRFieldBinding(field, CopyToStack_actions_20, AssignFromStack_actions_20);
            app.RegisterCLRFieldGetter(field = type.GetField("sort_order", flag), get_sort_order_21);
            app.RegisterCLRFieldSetter(field, set_sort_order_21);
            app.RegisterCLRFieldBinding(field, CopyToStack_sort_order_21, AssignFromStack_sort_order_21);
        }

        /// <summary>
        /// Boxed-path getter for a string field. The cast throws InvalidCastException if o is not
        /// an ItemTable. A null o passes the cast and then fails with NullReferenceException on the
        /// field access.
        /// </summary>
        static object get_itemName_0(ref object o)
        {
            return ((Fish.Config.ItemTable)o).itemName;
        }

        /// <summary>
        /// Stack-path read for a reference field. The string cannot live inside a StackObject, so
        /// ILIntepreter.PushObject records it through __mStack and returns the pointer the
        /// interpreter continues from.
        /// </summary>
        static unsafe StackObject* CopyToStack_itemName_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
			var result_of_this_method = ((Fish.Config.ItemTable)o).itemName;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Casting null to System.String yields null, so a null v clears the field. Any non-string
        /// v throws InvalidCastException before the field is touched.
        /// </summary>
        static void set_itemName_0(ref object o, object v)
        {
            ((Fish.Config.ItemTable)o).itemName = (System.String)v;
        }

        /// <summary>
        /// Stack-path write. The slot at ptr_of_this_method is turned back into an object using the
        /// domain and __mStack, passed through CheckCLRTypes for System.String, and then cast. The
        /// same pointer is returned unchanged; this method does not advance it.
        /// </summary>
        static unsafe StackObject* AssignFromStack_itemName_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            AppDomain __domain = __intp.AppDomain;
            var result_of_this_method = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.Config.ItemTable)o).itemName = result_of_this_method;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Boxed getter for an Int32 field. The result is a boxed int, which is what
        /// set_item_type_1 expects back.
        /// </summary>
        static object get_item_type_1(ref object o)
        {
            return ((Fish.Config.ItemTable)o).item_type;
        }

        /// <summary>
        /// Ints need no managed storage. The value is written straight into the slot together with
        /// the Integer type tag. Returning __ret + 1 tells the caller one slot was filled; for
        /// example, if __ret is slot n, the next value goes to slot n + 1.
        /// </summary>
        static unsafe StackObject* CopyToStack_item_type_1(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
			var result_of_this_method = ((Fish.Config.ItemTable)o).item_type;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        /// <summary>
        /// Unboxing requires v to be exactly a boxed Int32. A boxed long or short throws
        /// InvalidCastException instead of converting.
        /// </summary>
        static void set_item_type_1(ref object o, object v)
        {
            ((Fish.Config.ItemTable)o).item_type = (System.Int32)v;
        }

        /// <summary>
        /// Reads the slot's Value directly without checking its ObjectType, so the slot is assumed
        /// to already hold an integer.
        /// </summary>
        static unsafe StackObject* AssignFromStack_item_type_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            AppDomain __domain = __intp.AppDomain;
            var result_of_this_method = ptr_of_this_method->Value;
            ((Fish.Config.ItemTable)o).item_type = result_of_this_method;
            return ptr_of_this_method;
        }

        /// <summary>
        /// quality follows the same Int32 pattern as item_type: boxed get and set, with the value
        /// held inline in the stack slot.
        /// </summary>
        static object get_quality_2(ref object o)
        {
            return ((Fish.Config.ItemTable)o).quality;
        }

        /// <summary>
        /// Writes the Integer tag and the raw value into one slot, then reports one slot consumed.
        /// </summary>
        static unsafe StackObject* CopyToStack_quality_2(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
			var result_of_this_method = ((Fish.Config.ItemTable)o).quality;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        static void set_quality_2(ref object o, object v)
        {
            ((Fish.Config.ItemTable)o).quality = (System.Int32)v;
        }

        /// <summary>
        /// Copies the slot's Value straight into quality. No type conversion happens on this path.
        /// </summary>
        static unsafe StackObject* AssignFromStack_quality_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            AppDomain __domain = __intp.AppDomain;
            var result_of_this_method = ptr_of_this_method->Value;
            ((Fish.Config.ItemTable)o).quality = result_of_this_method;
            return ptr_of_this_method;
        }

        /// <summary>
        /// icon is a string field and uses the same reference-based stack path as itemName.
        /// </summary>
        static object get_icon_3(ref object o)
        {
            return ((Fish.Config.ItemTable)o).icon;
        }

        static unsafe StackObject* CopyToStack_icon_3(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
			var result_of_this_method = ((Fish.Config.ItemTable)o).icon;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_icon_3(ref object o, object v)
        {
            ((Fish.Config.ItemTable)o).icon = (System.String)v;
        }

        /// <summary>
        /// Rebuilds the string from the slot and __mStack, then casts it. A slot holding a
        /// non-string object fails at the cast.
        /// </summary>
        static unsafe StackObject* AssignFromStack_icon_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            AppDomain __domain = __intp.AppDomain;
            var result_of_this_method = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.Config.ItemTable)o).icon = result_of_this_method;
            return ptr_of_this_method;
        }

        /// <summary>
        /// itemId is an Int32 and follows the integer pattern: boxed get and set, inline stack
        /// slot.
        /// </summary>
        static object get_itemId_4(ref object o)
        {
            return ((Fish.Config.ItemTable)o).itemId;
        }

        static unsafe StackObject* CopyToStack_itemId_4(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
			var result_of_this_method = ((Fish.Config.ItemTable)o).itemId;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        static void set_itemId_4(ref object o, object v)
        {
            ((Fish.Config.ItemTable)o).itemId = (System.Int32)v;
        }

        /// <summary>
        /// Writes Value directly into itemId. The returned pointer is the one passed in.
        /// </summary>
        static unsafe StackObject* AssignFromStack_itemId_4(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            AppDomain __domain = __intp.AppDomain;
            var result_of_this_method = ptr_of_this_method->Value;
            ((Fish.Config.ItemTable)o).itemId = result_of_this_method;
            return ptr_of_this_method;
        }

        /// <summary>
        /// preview_title, preview_desc1, icon_atlas, bagDesc1 and bagDesc2 below all repeat the
        /// string pattern. They differ only in the field they touch.
        /// </summary>
        static object get_preview_title_5(ref object o)
        {
            return ((Fish.Config.ItemTable)o).preview_title;
        }

        /// <summary>
        /// Pushes the preview_title reference through PushObject, the same way as the other string
        /// fields.
        /// </summary>
        static unsafe StackObject* CopyToStack_preview_title_5(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
			var result_of_this_method = ((Fish.Config.ItemTable)o).preview_title;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_preview_title_5(ref object o, object v)
        {
            ((Fish.Config.ItemTable)o).preview_title = (System.String)v;
        }

        static unsafe StackObject* AssignFromStack_preview_title_5(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            AppDomain __domain = __intp.AppDomain;
            var result_of_this_method = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.Config.ItemTable)o).preview_title = result_of_this_method;
            return ptr_of_this_method;
        }

        static object get_preview_desc1_6(ref object o)
        {
            return ((Fish.Config.ItemTable)o).preview_desc1;
        }

        static unsafe StackObject* CopyToStack_preview_desc1_6(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
			var result_of_this_method = ((Fish.Config.ItemTable)o).preview_desc1;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// A null v stores null in preview_desc1. A non-string v throws.
        /// </summary>
        static void set_preview_desc1_6(ref object o, object v)
        {
            ((Fish.Config.ItemTable)o).preview_desc1 = (System.String)v;
        }

        static unsafe StackObject* AssignFromStack_preview_desc1_6(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            AppDomain __domain = __intp.AppDomain;
            var result_of_this_method = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.Config.ItemTable)o).preview_desc1 = result_of_this_method;
            return ptr_of_this_method;
        }

        static object get_icon_atlas_7(ref object o)
        {
            return ((Fish.Config.ItemTable)o).icon_atlas;
        }

        static unsafe StackObject* CopyToStack_icon_atlas_7(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
			var result_of_this_method = ((Fish.Config.ItemTable)o).icon_atlas;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_icon_atlas_7(ref object o, object v)
        {
            ((Fish.Config.ItemTable)o).icon_atlas = (System.String)v;
        }

        /// <summary>
        /// Same conversion chain as the other string fields: ToObject, then CheckCLRTypes for
        /// System.String, then the cast into icon_atlas.
        /// </summary>
        static unsafe StackObject* AssignFromStack_icon_atlas_7(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            AppDomain __domain = __intp.AppDomain;
            var result_of_this_method = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.Config.ItemTable)o).icon_atlas = result_of_this_method;
            return ptr_of_this_method;
        }

        static object get_bagDesc1_8(ref object o)
        {
            return ((Fish.Config.ItemTable)o).bagDesc1;
        }

        static unsafe StackObject* CopyToStack_bagDesc1_8(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
			var result_of_this_method = ((Fish.Config.ItemTable)o).bagDesc1;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_bagDesc1_8(ref object o, object v)
        {
            ((Fish.Config.ItemTable)o).bagDesc1 = (System.String)v;
        }

        /// <summary>
        /// Stores the converted string into bagDesc1 and leaves ptr_of_this_method where it was.
        /// </summary>
        static unsafe StackObject* AssignFromStack_bagDesc1_8(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            AppDomain __domain = __intp.AppDomain;
            var result_of_this_method = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.Config.ItemTable)o).bagDesc1 = result_of_this_method;
            return ptr_of_this_method;
        }

        static object get_bagDesc2_9(ref object o)
        {
            return ((Fish.Config.ItemTable)o).bagDesc2;
        }

        static unsafe StackObject* CopyToStack_bagDesc2_9(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
			var result_of_this_method = ((Fish.Config.ItemTable)o).bagDesc2;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_bagDesc2_9(ref object o, object v)
        {
            ((Fish.Config.ItemTable)o).bagDesc2 = (System.String)v;
        }

        /// <summary>
        /// bagDesc2 is written through the same string path as bagDesc1.
        /// </summary>
        static unsafe StackObject* AssignFromStack_bagDesc2_9(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            AppDomain __domain = __intp.AppDomain;
            var result_of_this_method = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.Config.ItemTable)o).bagDesc2 = result_of_this_method;
            return ptr_of_this_method;
        }

        /// <summary>
        /// The getter boxes price as an Int64.
        /// </summary>
        static object get_price_10(ref object o)
        {
            return ((Fish.Config.ItemTable)o).price;
        }

        /// <summary>
        /// Requires a boxed Int64. For example, a boxed int 5 throws InvalidCastException here even
        /// though the value would fit.
        /// </summary>
        static void set_price_10(ref object o, object v)
        {
            ((Fish.Config.ItemTable)o).price = (System.Int64)v;
        }

        /// <summary>
        /// maxNumber is an Int32 and follows the inline-integer pattern.
        /// </summary>
        static object get_maxNumber_11(ref object o)
        {
            return ((Fish.Config.ItemTable)o).maxNumber;
        }

        /// <summary>
        /// Tags the slot as Integer, copies maxNumber into it, and reports one slot used.
        /// </summary>
        static unsafe StackObject* CopyToStack_maxNumber_11(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
			var result_of_this_method = ((Fish.Config.ItemTable)o).maxNumber;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        static void set_maxNumber_11(ref object o, object v)
        {
            ((Fish.Config.ItemTable)o).maxNumber = (System.Int32)v;
        }

        /// <summary>
        /// Takes maxNumber from the slot's Value as-is.
        /// </summary>
        static unsafe StackObject* AssignFromStack_maxNumber_11(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            AppDomain __domain = __intp.AppDomain;
            var result_of_this_method = ptr_of_this_method->Value;
            ((Fish.Config.ItemTable)o).maxNumber = result_of_this_method;
            return ptr_of_this_method;
        }

        /// <summary>
        /// value is an Int64 like price and is boxed on read.
        /// </summary>
        static object get_value_12(ref object o)
        {
            return ((Fish.Config.ItemTable)o).value;
        }

        /// <summary>
        /// Only a boxed Int64 is accepted; any other boxed numeric type throws at the unbox.
        /// </summary>
        static void set_value_12(ref object o, object v)
        {
            ((Fish.Config.ItemTable)o).value = (System.Int64)v;
        }

        /// <summary>
        /// preview_desc2 is another string field using the reference-based stack path.
        /// </summary>
        static object get_preview_desc2_13(ref object o)
        {
            return ((Fish.Config.ItemTable)o).preview_desc2;
        }

        static unsafe StackObject* CopyToStack_preview_desc2_13(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
			var result_of_this_method = ((Fish.Config.ItemTable)o).preview_desc2;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_preview_desc2_13(ref object o, object v)
        {
            ((Fish.Config.ItemTable)o).preview_desc2 = (System.String)v;
        }

        /// <summary>
        /// Converts the slot back to a string and stores it in preview_desc2.
        /// </summary>
        static unsafe StackObject* AssignFromStack_preview_desc2_13(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            AppDomain __domain = __intp.AppDomain;
            var result_of_this_method = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.Config.ItemTable)o).preview_desc2 = result_of_this_method;
            return ptr_of_this_method;
        }

        /// <summary>
        /// The getter boxes preview_zoom as a Single.
        /// </summary>
        static object get_preview_zoom_14(ref object o)
        {
            return ((Fish.Config.ItemTable)o).preview_zoom;
        }

        /// <summary>
        /// Unboxing needs an exact boxed Single. A boxed double such as 1.0 throws
        /// InvalidCastException.
        /// </summary>
        static void set_preview_zoom_14(ref object o, object v)
        {
            ((Fish.Config.ItemTable)o).preview_zoom = (System.Single)v;
        }

        static object get_preview_posX_15(ref object o)
        {
            return ((Fish.Config.ItemTable)o).preview_posX;
        }

        /// <summary>
        /// preview_posX accepts only a boxed Single, the same as preview_zoom.
        /// </summary>
        static void set_preview_posX_15(ref object o, object v)
        {
            ((Fish.Config.ItemTable)o).preview_posX = (System.Single)v;
        }

        static object get_preview_posY_16(ref object o)
        {
            return ((Fish.Config.ItemTable)o).preview_posY;
        }

        /// <summary>
        /// preview_posY has the same exact-Single requirement as the other float fields.
        /// </summary>
        static void set_preview_posY_16(ref object o, object v)
        {
            ((Fish.Config.ItemTable)o).preview_posY = (System.Single)v;
        }

        /// <summary>
        /// time_limit is an Int32 and follows the inline-integer pattern.
        /// </summary>
        static object get_time_limit_17(ref object o)
        {
            return ((Fish.Config.ItemTable)o).time_limit;
        }

        /// <summary>
        /// Writes time_limit inline with the Integer tag and advances one slot.
        /// </summary>
        static unsafe StackObject* CopyToStack_time_limit_17(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
			var result_of_this_method = ((Fish.Config.ItemTable)o).time_limit;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        static void set_time_limit_17(ref object o, object v)
        {
            ((Fish.Config.ItemTable)o).time_limit = (System.Int32)v;
        }

        /// <summary>
        /// Copies the slot's Value directly into time_limit.
        /// </summary>
        static unsafe StackObject* AssignFromStack_time_limit_17(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            AppDomain __domain = __intp.AppDomain;
            var result_of_this_method = ptr_of_this_method->Value;
            ((Fish.Config.ItemTable)o).time_limit = result_of_this_method;
            return ptr_of_this_method;
        }

        /// <summary>
        /// The getter returns award_display as a boxed bool, not as the integer form used on the
        /// stack path.
        /// </summary>
        static object get_award_display_18(ref object o)
        {
            return ((Fish.Config.ItemTable)o).award_display;
        }

        /// <summary>
        /// The stack has no separate bool slot type here, so the flag is stored as an Integer slot.
        /// </summary>
        static unsafe StackObject* CopyToStack_award_display_18(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
			var result_of_this_method = ((Fish.Config.ItemTable)o).award_display;
            __ret->ObjectType = ObjectTypes.Integer;
            // true is stored as 1 and false as 0.
            __ret->Value = result_of_this_method ? 1 : 0;
            return __ret + 1;
        }

        /// <summary>
        /// Needs a boxed Boolean. A boxed int 1 is not accepted and throws InvalidCastException.
        /// </summary>
        static void set_award_display_18(ref object o, object v)
        {
            ((Fish.Config.ItemTable)o).award_display = (System.Boolean)v;
        }

        static unsafe StackObject* AssignFromStack_award_display_18(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            AppDomain __domain = __intp.AppDomain;
            // Only a slot value of exactly 1 becomes true. Any other value, such as 2 or -1,
            // becomes false, so 1 and 0 are the only values that round-trip unchanged.
            var result_of_this_method = ptr_of_this_method->Value == 1;
            ((Fish.Config.ItemTable)o).award_display = result_of_this_method;
            return ptr_of_this_method;
        }

        /// <summary>
        /// bigIcon is a string field with the same accessor set as icon.
        /// </summary>
        static object get_bigIcon_19(ref object o)
        {
            return ((Fish.Config.ItemTable)o).bigIcon;
        }

        static unsafe StackObject* CopyToStack_bigIcon_19(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
			var result_of_this_method = ((Fish.Config.ItemTable)o).bigIcon;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_bigIcon_19(ref object o, object v)
        {
            ((Fish.Config.ItemTable)o).bigIcon = (System.String)v;
        }

        /// <summary>
        /// Rebuilds bigIcon's string from the stack slot and __mStack before assigning it.
        /// </summary>
        static unsafe StackObject* AssignFromStack_bigIcon_19(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            AppDomain __domain = __intp.AppDomain;
            var result_of_this_method = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.Config.ItemTable)o).bigIcon = result_of_this_method;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Returns the field's array reference itself. Changes a caller makes to its elements show
        /// up in this ItemTable's actions.
        /// </summary>
        static object get_actions_20(ref object o)
        {
            return ((Fish.Config.ItemTable)o).actions;
        }

        /// <summary>
        /// The array is pushed by reference through PushObject, as the strings are. No copy of the
        /// elements is made.
        /// </summary>
        static unsafe StackObject* CopyToStack_actions_20(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
			var result_of_this_method = ((Fish.Config.ItemTable)o).actions;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Stores the caller's array reference, so the table and the caller share one array
        /// afterwards. A null v clears the field.
        /// </summary>
        static void set_actions_20(ref object o, object v)
        {
            ((Fish.Config.ItemTable)o).actions = (System.String[])v;
        }

        /// <summary>
        /// Converts the slot back to an object and checks it as System.String[] before casting. An
        /// array of a different element type fails at the cast.
        /// </summary>
        static unsafe StackObject* AssignFromStack_actions_20(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            AppDomain __domain = __intp.AppDomain;
            var result_of_this_method = (System.String[])typeof(System.String[]).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.Config.ItemTable)o).actions = result_of_this_method;
            return ptr_of_this_method;
        }

        /// <summary>
        /// sort_order is an Int32 and follows the inline-integer pattern.
        /// </summary>
        static object get_sort_order_21(ref object o)
        {
            return ((Fish.Config.ItemTable)o).sort_order;
        }

        /// <summary>
        /// Writes sort_order into the slot as an Integer and returns the next slot.
        /// </summary>
        static unsafe StackObject* CopyToStack_sort_order_21(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
			var result_of_this_method = ((Fish.Config.ItemTable)o).sort_order;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        static void set_sort_order_21(ref object o, object v)
        {
            ((Fish.Config.ItemTable)o).sort_order = (System.Int32)v;
        }

        /// <summary>
        /// Reads the slot's Value without checking its type tag and stores it in sort_order,
        /// returning the original pointer.
        /// </summary>
        static unsafe StackObject* AssignFromStack_sort_order_21(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            AppDomain __domain = __intp.AppDomain;
            var result_of_this_method = ptr_of_this_method->Value;
            ((Fish.Config.ItemTable)o).sort_order = result_of_this_method;
            return ptr_of_this_method;
        }
    }
}
