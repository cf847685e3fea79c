/*
 * Lets the ILRuntime interpreter read and write the public fields of Fish.Config.Cannon without
 * going through reflection at run time. Register looks up each field once by reflection and gives
 * the AppDomain up to four handlers for it. The boxed getter and setter exchange plain objects.
 * The CopyToStack and AssignFromStack pair work directly on interpreter StackObject slots. Integer
 * and bool fields go into a slot's Value as a number, while strings, arrays and lists go through
 * ILIntepreter.PushObject and StackObject.ToObject together with the managed object list __mStack.
 * Every handler is static and keeps no state of its own, so the AppDomain's registrations are the
 * only link between them.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class Fish_Config_Binding_Cannon_Binding
    {
        /// <summary>
        /// Must run against the AppDomain before interpreted code touches Cannon fields, because
        /// the handlers only take effect once they are registered here. The same FieldInfo is used
        /// as the key for all three registrations of a field, and the numeric suffix (_0 to _18)
        /// ties together the four handlers that belong to one field.
        /// </summary>
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // Public with Instance and Static matches public fields whether or not they are
            // static, and DeclaredOnly limits the lookup to fields declared on Cannon itself. An
            // inherited field would therefore not be found, and GetField would return null for it.
            BindingFlags flag = System.Reflection.BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            FieldInfo field;
            // Every handler below casts its ref object o to this type, so o must be a Cannon; any
            // other type throws InvalidCastException and null throws NullReferenceException on the
            // field access.
            Type type = typeof(Fish.Config.Cannon);

            // isLaserFury is stored as an Int32, so its stack handlers move it through the slot's
            // integer Value with no conversion.
            field = type.GetField("isLaserFury", flag);
            app.RegisterCLRFieldGetter(field, get_isLaserFury_0);
            app.RegisterCLRFieldSetter(field, set_isLaserFury_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_isLaserFury_0, AssignFromStack_isLaserFury_0);
            field = type.GetField("cannonId", flag);
            app.RegisterCLRFieldGetter(field, get_cannonId_1);
            app.RegisterCLRFieldSetter(field, set_cannonId_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_cannonId_1, AssignFromStack_cannonId_1);
            // speciality is a List<int[]>, a reference type, so its stack pair uses PushObject and
            // ToObject rather than the integer Value.
            field = type.GetField("speciality", flag);
            app.RegisterCLRFieldGetter(field, get_speciality_2);
            app.RegisterCLRFieldSetter(field, set_speciality_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_speciality_2, AssignFromStack_speciality_2);
            // width is a System.Single; its boxed setter unboxes with (System.Single)v, so a boxed
            // double or int passed in would throw InvalidCastException rather than being
            // converted.
            field = type.GetField("width", flag);
            app.RegisterCLRFieldGetter(field, get_width_3);
            app.RegisterCLRFieldSetter(field, set_width_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_width_3, AssignFromStack_width_3);
            // name is a string and is handled as a reference value, so null is carried through
            // both the boxed and the stack paths unchanged.
            field = type.GetField("name", flag);
            app.RegisterCLRFieldGetter(field, get_name_4);
            app.RegisterCLRFieldSetter(field, set_name_4);
            app.RegisterCLRFieldBinding(field, CopyToStack_name_4, AssignFromStack_name_4);
            // unlocked is a bool, so it is encoded as 1 or 0 in the integer Value of a slot.
            field = type.GetField("unlocked", flag);
            app.RegisterCLRFieldGetter(field, get_unlocked_5);
            app.RegisterCLRFieldSetter(field, set_unlocked_5);
            app.RegisterCLRFieldBinding(field, CopyToStack_unlocked_5, AssignFromStack_unlocked_5);
            field = type.GetField("curLevel", flag);
            app.RegisterCLRFieldGetter(field, get_curLevel_6);
            app.RegisterCLRFieldSetter(field, set_curLevel_6);
            app.RegisterCLRFieldBinding(field, CopyToStack_curLevel_6, AssignFromStack_curLevel_6);
            field = type.GetField("frag_id", flag);
            app.RegisterCLRFieldGetter(field, get_frag_id_7);
            app.RegisterCLRFieldSetter(field, set_frag_id_7);
            app.RegisterCLRFieldBinding(field, CopyToStack_frag_id_7, AssignFromStack_frag_id_7);
            field = type.GetField("series_id", flag);
            app.RegisterCLRFieldGetter(field, get_series_id_8);
            app.RegisterCLRFieldSetter(field, set_series_id_8);
            app.RegisterCLRFieldBinding(field, CopyToStack_series_id_8, AssignFromStack_series_id_8);
            // method is an Int32[]; the array reference itself is moved, so the interpreter and
            // the Cannon share the same array instance.
            field = type.GetField("method", flag);
            app.RegisterCLRFieldGetter(field, get_method_9);
            app.RegisterCLRFieldSetter(field, set_method_9);
            app.RegisterCLRFieldBinding(field, CopyToStack_method_9, AssignFromStack_method_9);
            field = type.GetField("tag", flag);
            app.RegisterCLRFieldGetter(field, get_tag_10);
            app.RegisterCLRFieldSetter(field, set_tag_10);
            app.RegisterCLRFieldBinding(field, CopyToStack_tag_10, AssignFromStack_tag_10);
            field = type.GetField("effect", flag);
            app.RegisterCLRFieldGetter(field, get_effect_11);
            app.RegisterCLRFieldSetter(field, set_effect_11);
            app.RegisterCLRFieldBinding(field, CopyToStack_effect_11, AssignFromStack_effect_11);
            field = type.GetField("now_open", flag);
            app.RegisterCLRFieldGetter(field, get_now_open_12);
            app.RegisterCLRFieldSetter(field, set_now_open_12);
            app.RegisterCLRFieldBinding(field, CopyToStack_now_open_12, AssignFromStack_now_open_12);
            // material holds a List of Fish.Config.Cannon.Item arrays and goes through the same
            // reference path as speciality and effect.
            field = type.GetField("material", flag);
            app.RegisterCLRFieldGetter(field, get_material_13);
            app.RegisterCLRFieldSetter(field, set_material_13);
            app.RegisterCLRFieldBinding(field, CopyToStack_material_13, AssignFromStack_material_13);
            field = type.GetField("maxLevel", flag);
            app.RegisterCLRFieldGetter(field, get_maxLevel_14);
            app.RegisterCLRFieldSetter(field, set_maxLevel_14);
            app.RegisterCLRFieldBinding(field, CopyToStack_maxLevel_14, AssignFromStack_maxLevel_14);
            field = type.GetField("quality", flag);
            app.RegisterCLRFieldGetter(field, get_quality_15);
            app.RegisterCLRFieldSetter(field, set_quality_15);
            app.RegisterCLRFieldBinding(field, CopyToStack_quality_15, AssignFromStack_quality_15);
            field = type.GetField("item_id", flag);
            app.RegisterCLRFieldGetter(field, get_item_id_16);
            app.RegisterCLRFieldSetter(field, set_item_id_16);
            app.RegisterCLRFieldBinding(field, CopyToStack_item_id_16, AssignFromStack_item_id_16);
            field = type.GetField("series_icon", flag);
            app.RegisterCLRFieldGetter(field, get_series_icon_17);
            app.RegisterCLRFieldSetter(field, set_series_icon_17);
            app.RegisterCLRFieldBinding(field, CopyToStack_series_icon_17, AssignFromStack_series_icon_17);
            // series is the last field registered; like the other Int32 fields, it uses the
            // integer Value path.
            field = type.GetField("series", flag);
            app.RegisterCLRFieldGetter(field, get_series_18);
            app.RegisterCLRFieldSetter(field, set_series_18);
            app.RegisterCLRFieldBinding(field, CopyToStack_series_18, AssignFromStack_series_18);


        }

        /// <summary>
        /// Returns the int boxed as object. For example, isLaserFury = 1 comes back as a boxed
        /// Int32 holding 1.
        /// </summary>
        static object get_isLaserFury_0(ref object o)
        {
            return ((Fish.Config.Cannon)o).isLaserFury;
        }
        /// <summary>
        /// Writes the field into the slot at __ret and returns __ret + 1, the next free slot. This
        /// pointer arithmetic is how the caller learns that exactly one slot was filled.
        /// </summary>
        static unsafe StackObject* CopyToStack_isLaserFury_0(ref object o, ILIntepreter __intp, StackObject* __ret, Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.Cannon)o).isLaserFury;
            // The type tag must be set together with Value; without ObjectTypes.Integer the
            // interpreter would not read the slot as an int.
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
        /// <summary>
        /// The unbox (System.Int32)v needs v to be exactly a boxed Int32; a boxed long, short or
        /// null throws instead of being converted.
        /// </summary>
        static void set_isLaserFury_0(ref object o, object v)
        {
            ((Fish.Config.Cannon)o).isLaserFury = (System.Int32)v;
        }
        /// <summary>
        /// Reads the new value straight from ptr_of_this_method-&gt;Value and returns the same
        /// pointer without advancing it, unlike CopyToStack, which returns one slot further on.
        /// </summary>
        static unsafe StackObject* AssignFromStack_isLaserFury_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @isLaserFury = ptr_of_this_method->Value;
            ((Fish.Config.Cannon)o).isLaserFury = isLaserFury;
            return ptr_of_this_method;
        }
        /// <summary>
        /// Same boxed read as isLaserFury, for cannonId.
        /// </summary>
        static object get_cannonId_1(ref object o)
        {
            return ((Fish.Config.Cannon)o).cannonId;
        }
        /// <summary>
        /// For example, with cannonId = 1005 the slot at __ret becomes {Integer, 1005} and the
        /// pointer to the slot after it is returned.
        /// </summary>
        static unsafe StackObject* CopyToStack_cannonId_1(ref object o, ILIntepreter __intp, StackObject* __ret, Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.Cannon)o).cannonId;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
        static void set_cannonId_1(ref object o, object v)
        {
            ((Fish.Config.Cannon)o).cannonId = (System.Int32)v;
        }
        /// <summary>
        /// Takes the int held in the slot as the new cannonId; the slot's type tag is not checked.
        /// </summary>
        static unsafe StackObject* AssignFromStack_cannonId_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @cannonId = ptr_of_this_method->Value;
            ((Fish.Config.Cannon)o).cannonId = cannonId;
            return ptr_of_this_method;
        }
        static object get_speciality_2(ref object o)
        {
            return ((Fish.Config.Cannon)o).speciality;
        }
        /// <summary>
        /// Reference fields cannot be stored in the integer Value, so the list is handed to
        /// ILIntepreter.PushObject together with __mStack, and PushObject's returned pointer is
        /// passed back.
        /// </summary>
        static unsafe StackObject* CopyToStack_speciality_2(ref object o, ILIntepreter __intp, StackObject* __ret, Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.Cannon)o).speciality;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// A reference cast, so null is accepted and stored as null, while an object of any other
        /// type throws InvalidCastException.
        /// </summary>
        static void set_speciality_2(ref object o, object v)
        {
            ((Fish.Config.Cannon)o).speciality = (System.Collections.Generic.List<System.Int32[]>)v;
        }
        /// <summary>
        /// The domain is needed here because ToObject resolves the slot into an object using both
        /// the AppDomain and __mStack.
        /// </summary>
        static unsafe StackObject* AssignFromStack_speciality_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // ToObject fetches the object the slot refers to, and CheckCLRTypes adapts it to
            // List<int[]> before the cast. A value that still does not fit makes the explicit cast
            // throw.
            System.Collections.Generic.List<System.Int32[]> @speciality = (System.Collections.Generic.List<System.Int32[]>)typeof(System.Collections.Generic.List<System.Int32[]>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.Config.Cannon)o).speciality = speciality;
            return ptr_of_this_method;
        }
        /// <summary>
        /// Boxes the float. For example, width = 1.5f is returned as a boxed Single 1.5.
        /// </summary>
        static object get_width_3(ref object o)
        {
            return ((Fish.Config.Cannon)o).width;
        }
        /// <summary>
        /// Stores the unboxed float; as noted above, only a boxed Single is accepted.
        /// </summary>
        static void set_width_3(ref object o, object v)
        {
            ((Fish.Config.Cannon)o).width = (System.Single)v;
        }
        static object get_name_4(ref object o)
        {
            return ((Fish.Config.Cannon)o).name;
        }
        /// <summary>
        /// Pushes the string reference through PushObject like the other reference fields, rather
        /// than writing it into Value.
        /// </summary>
        static unsafe StackObject* CopyToStack_name_4(ref object o, ILIntepreter __intp, StackObject* __ret, Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.Cannon)o).name;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_name_4(ref object o, object v)
        {
            ((Fish.Config.Cannon)o).name = (System.String)v;
        }
        /// <summary>
        /// Mirrors AssignFromStack_speciality_2, but checks and casts the slot's object to
        /// System.String.
        /// </summary>
        static unsafe StackObject* AssignFromStack_name_4(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @name = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.Config.Cannon)o).name = name;
            return ptr_of_this_method;
        }
        /// <summary>
        /// Returns the bool boxed, not as 1 or 0; only the stack handlers use the numeric form.
        /// </summary>
        static object get_unlocked_5(ref object o)
        {
            return ((Fish.Config.Cannon)o).unlocked;
        }
        /// <summary>
        /// Encodes the bool as an Integer slot. For example, true writes Value 1 and false writes
        /// Value 0, and the pointer then moves one slot on.
        /// </summary>
        static unsafe StackObject* CopyToStack_unlocked_5(ref object o, ILIntepreter __intp, StackObject* __ret, Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.Cannon)o).unlocked;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method ? 1 : 0;
            return __ret + 1;
        }
        static void set_unlocked_5(ref object o, object v)
        {
            ((Fish.Config.Cannon)o).unlocked = (System.Boolean)v;
        }
        /// <summary>
        /// Decodes the bool from the integer slot written by code such as CopyToStack_unlocked_5.
        /// </summary>
        static unsafe StackObject* AssignFromStack_unlocked_5(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Only a Value of exactly 1 gives true. For example, 1 gives true, while 0, 2 or -1
            // all give false.
            System.Boolean @unlocked = ptr_of_this_method->Value == 1;
            ((Fish.Config.Cannon)o).unlocked = unlocked;
            return ptr_of_this_method;
        }
        static object get_curLevel_6(ref object o)
        {
            return ((Fish.Config.Cannon)o).curLevel;
        }
        /// <summary>
        /// For example, curLevel = 7 leaves {Integer, 7} at __ret and returns __ret + 1.
        /// </summary>
        static unsafe StackObject* CopyToStack_curLevel_6(ref object o, ILIntepreter __intp, StackObject* __ret, Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.Cannon)o).curLevel;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
        static void set_curLevel_6(ref object o, object v)
        {
            ((Fish.Config.Cannon)o).curLevel = (System.Int32)v;
        }
        /// <summary>
        /// Overwrites curLevel with the slot's int without any range check, so values above
        /// maxLevel or below zero are stored as given.
        /// </summary>
        static unsafe StackObject* AssignFromStack_curLevel_6(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @curLevel = ptr_of_this_method->Value;
            ((Fish.Config.Cannon)o).curLevel = curLevel;
            return ptr_of_this_method;
        }
        static object get_frag_id_7(ref object o)
        {
            return ((Fish.Config.Cannon)o).frag_id;
        }
        /// <summary>
        /// Same integer copy for frag_id; a value of 0 is written as {Integer, 0}.
        /// </summary>
        static unsafe StackObject* CopyToStack_frag_id_7(ref object o, ILIntepreter __intp, StackObject* __ret, Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.Cannon)o).frag_id;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
        static void set_frag_id_7(ref object o, object v)
        {
            ((Fish.Config.Cannon)o).frag_id = (System.Int32)v;
        }
        /// <summary>
        /// Stores the slot's int as frag_id and leaves the pointer where it was.
        /// </summary>
        static unsafe StackObject* AssignFromStack_frag_id_7(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @frag_id = ptr_of_this_method->Value;
            ((Fish.Config.Cannon)o).frag_id = frag_id;
            return ptr_of_this_method;
        }
        static object get_series_id_8(ref object o)
        {
            return ((Fish.Config.Cannon)o).series_id;
        }
        /// <summary>
        /// Integer copy for series_id, with the same slot layout as the other Int32 fields.
        /// </summary>
        static unsafe StackObject* CopyToStack_series_id_8(ref object o, ILIntepreter __intp, StackObject* __ret, Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.Cannon)o).series_id;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
        static void set_series_id_8(ref object o, object v)
        {
            ((Fish.Config.Cannon)o).series_id = (System.Int32)v;
        }
        /// <summary>
        /// Reads series_id from the slot Value; no conversion happens because the field and Value
        /// are both int.
        /// </summary>
        static unsafe StackObject* AssignFromStack_series_id_8(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @series_id = ptr_of_this_method->Value;
            ((Fish.Config.Cannon)o).series_id = series_id;
            return ptr_of_this_method;
        }
        static object get_method_9(ref object o)
        {
            return ((Fish.Config.Cannon)o).method;
        }
        /// <summary>
        /// Pushes the int[] reference for method through PushObject; the array's elements are not
        /// copied.
        /// </summary>
        static unsafe StackObject* CopyToStack_method_9(ref object o, ILIntepreter __intp, StackObject* __ret, Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.Cannon)o).method;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_method_9(ref object o, object v)
        {
            ((Fish.Config.Cannon)o).method = (System.Int32[])v;
        }
        /// <summary>
        /// Mirrors the other reference assigners, with int[] as the target type for CheckCLRTypes
        /// and the cast.
        /// </summary>
        static unsafe StackObject* AssignFromStack_method_9(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32[] @method = (System.Int32[])typeof(System.Int32[]).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.Config.Cannon)o).method = method;
            return ptr_of_this_method;
        }
        static object get_tag_10(ref object o)
        {
            return ((Fish.Config.Cannon)o).tag;
        }
        /// <summary>
        /// Integer copy for tag; a negative tag such as -1 is written unchanged as Value -1.
        /// </summary>
        static unsafe StackObject* CopyToStack_tag_10(ref object o, ILIntepreter __intp, StackObject* __ret, Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.Cannon)o).tag;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
        static void set_tag_10(ref object o, object v)
        {
            ((Fish.Config.Cannon)o).tag = (System.Int32)v;
        }
        /// <summary>
        /// Assigns tag from the slot's int Value.
        /// </summary>
        static unsafe StackObject* AssignFromStack_tag_10(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @tag = ptr_of_this_method->Value;
            ((Fish.Config.Cannon)o).tag = tag;
            return ptr_of_this_method;
        }
        static object get_effect_11(ref object o)
        {
            return ((Fish.Config.Cannon)o).effect;
        }
        /// <summary>
        /// effect has the same List&lt;int[]&gt; type as speciality and is pushed through
        /// PushObject in the same way.
        /// </summary>
        static unsafe StackObject* CopyToStack_effect_11(ref object o, ILIntepreter __intp, StackObject* __ret, Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.Cannon)o).effect;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_effect_11(ref object o, object v)
        {
            ((Fish.Config.Cannon)o).effect = (System.Collections.Generic.List<System.Int32[]>)v;
        }
        /// <summary>
        /// Same resolve, check and cast sequence as AssignFromStack_speciality_2, applied to
        /// effect.
        /// </summary>
        static unsafe StackObject* AssignFromStack_effect_11(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Collections.Generic.List<System.Int32[]> @effect = (System.Collections.Generic.List<System.Int32[]>)typeof(System.Collections.Generic.List<System.Int32[]>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.Config.Cannon)o).effect = effect;
            return ptr_of_this_method;
        }
        static object get_now_open_12(ref object o)
        {
            return ((Fish.Config.Cannon)o).now_open;
        }
        /// <summary>
        /// Integer copy for now_open; it is an int, not a bool, so any value such as 2 is kept as
        /// is instead of being reduced to 1 or 0.
        /// </summary>
        static unsafe StackObject* CopyToStack_now_open_12(ref object o, ILIntepreter __intp, StackObject* __ret, Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.Cannon)o).now_open;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
        static void set_now_open_12(ref object o, object v)
        {
            ((Fish.Config.Cannon)o).now_open = (System.Int32)v;
        }
        /// <summary>
        /// Assigns now_open from the slot's int Value without applying the == 1 test used for
        /// unlocked.
        /// </summary>
        static unsafe StackObject* AssignFromStack_now_open_12(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @now_open = ptr_of_this_method->Value;
            ((Fish.Config.Cannon)o).now_open = now_open;
            return ptr_of_this_method;
        }
        static object get_material_13(ref object o)
        {
            return ((Fish.Config.Cannon)o).material;
        }
        /// <summary>
        /// Pushes the material list reference through PushObject, with the list of Cannon.Item
        /// arrays treated as a single object.
        /// </summary>
        static unsafe StackObject* CopyToStack_material_13(ref object o, ILIntepreter __intp, StackObject* __ret, Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.Cannon)o).material;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_material_13(ref object o, object v)
        {
            ((Fish.Config.Cannon)o).material = (System.Collections.Generic.List<Fish.Config.Cannon.Item[]>)v;
        }
        /// <summary>
        /// Resolves the slot into an object, checks it against List&lt;Cannon.Item[]&gt;, then
        /// casts and assigns it.
        /// </summary>
        static unsafe StackObject* AssignFromStack_material_13(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Collections.Generic.List<Fish.Config.Cannon.Item[]> @material = (System.Collections.Generic.List<Fish.Config.Cannon.Item[]>)typeof(System.Collections.Generic.List<Fish.Config.Cannon.Item[]>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.Config.Cannon)o).material = material;
            return ptr_of_this_method;
        }
        static object get_maxLevel_14(ref object o)
        {
            return ((Fish.Config.Cannon)o).maxLevel;
        }
        /// <summary>
        /// For example, maxLevel = 10 writes {Integer, 10} at __ret and returns the pointer to the
        /// slot after it.
        /// </summary>
        static unsafe StackObject* CopyToStack_maxLevel_14(ref object o, ILIntepreter __intp, StackObject* __ret, Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.Cannon)o).maxLevel;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
        static void set_maxLevel_14(ref object o, object v)
        {
            ((Fish.Config.Cannon)o).maxLevel = (System.Int32)v;
        }
        /// <summary>
        /// Assigns maxLevel; nothing here keeps it in step with curLevel.
        /// </summary>
        static unsafe StackObject* AssignFromStack_maxLevel_14(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @maxLevel = ptr_of_this_method->Value;
            ((Fish.Config.Cannon)o).maxLevel = maxLevel;
            return ptr_of_this_method;
        }
        static object get_quality_15(ref object o)
        {
            return ((Fish.Config.Cannon)o).quality;
        }
        /// <summary>
        /// Integer copy for quality, with the same layout as the other int fields.
        /// </summary>
        static unsafe StackObject* CopyToStack_quality_15(ref object o, ILIntepreter __intp, StackObject* __ret, Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.Cannon)o).quality;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
        static void set_quality_15(ref object o, object v)
        {
            ((Fish.Config.Cannon)o).quality = (System.Int32)v;
        }
        /// <summary>
        /// Assigns quality from the slot's int Value.
        /// </summary>
        static unsafe StackObject* AssignFromStack_quality_15(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @quality = ptr_of_this_method->Value;
            ((Fish.Config.Cannon)o).quality = quality;
            return ptr_of_this_method;
        }
        static object get_item_id_16(ref object o)
        {
            return ((Fish.Config.Cannon)o).item_id;
        }
        /// <summary>
        /// Integer copy for item_id.
        /// </summary>
        static unsafe StackObject* CopyToStack_item_id_16(ref object o, ILIntepreter __intp, StackObject* __ret, Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.Cannon)o).item_id;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
        static void set_item_id_16(ref object o, object v)
        {
            ((Fish.Config.Cannon)o).item_id = (System.Int32)v;
        }
        /// <summary>
        /// Assigns item_id from the slot's int Value and returns the pointer unchanged.
        /// </summary>
        static unsafe StackObject* AssignFromStack_item_id_16(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @item_id = ptr_of_this_method->Value;
            ((Fish.Config.Cannon)o).item_id = item_id;
            return ptr_of_this_method;
        }
        static object get_series_icon_17(ref object o)
        {
            return ((Fish.Config.Cannon)o).series_icon;
        }
        /// <summary>
        /// Integer copy for series_icon; it is an int value, not a reference.
        /// </summary>
        static unsafe StackObject* CopyToStack_series_icon_17(ref object o, ILIntepreter __intp, StackObject* __ret, Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.Cannon)o).series_icon;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
        static void set_series_icon_17(ref object o, object v)
        {
            ((Fish.Config.Cannon)o).series_icon = (System.Int32)v;
        }
        /// <summary>
        /// Assigns series_icon from the slot's int Value.
        /// </summary>
        static unsafe StackObject* AssignFromStack_series_icon_17(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @series_icon = ptr_of_this_method->Value;
            ((Fish.Config.Cannon)o).series_icon = series_icon;
            return ptr_of_this_method;
        }
        static object get_series_18(ref object o)
        {
            return ((Fish.Config.Cannon)o).series;
        }
        /// <summary>
        /// Integer copy for series, the last of the bound fields.
        /// </summary>
        static unsafe StackObject* CopyToStack_series_18(ref object o, ILIntepreter __intp, StackObject* __ret, Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.Cannon)o).series;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
        static void set_series_18(ref object o, object v)
        {
            ((Fish.Config.Cannon)o).series = (System.Int32)v;
        }
        /// <summary>
        /// Assigns series from the slot's int Value. As with every AssignFromStack here, it returns
        /// ptr_of_this_method without moving it.
        /// </summary>
        static unsafe StackObject* AssignFromStack_series_18(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @series = ptr_of_this_method->Value;
            ((Fish.Config.Cannon)o).series = series;
            return ptr_of_this_method;
        }


    }
}
