/*
 * Lets interpreted ILRuntime code read and write public fields of four config classes through
 * typed delegates instead of reflection. Each binding class has a Register method that finds each
 * field by name with reflection and registers four delegates for it with the AppDomain: a boxed
 * getter, a boxed setter, a routine that copies the field onto the interpreter stack and one that
 * assigns it from the stack. Int32 fields are written straight into a StackObject slot tagged
 * Integer. String fields go through ILIntepreter.PushObject and the managed object list __mStack.
 * The classes keep no state of their own; everything they touch is the AppDomain passed to
 * Register and the target object passed by ref.
 */
using System;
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
    /// <summary>
    /// Binds the two Int32 fields of Fish.Config.BigMonsterReward; the same getter, setter, copy
    /// and assign pattern repeats in each class below.
    /// </summary>
    unsafe class Fish_Config_Binding_BigMonsterReward_Binding
    {
        /// <summary>
        /// Does one lookup and three registrations per field, each pairing a reflected FieldInfo
        /// with delegates that cast the object themselves, so the reflected field is only needed at
        /// registration time.
        /// </summary>
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly limits GetField to fields declared on the type itself, so a field
            // inherited from a base class would not be found. Instance and Static together let
            // either kind of public field match.
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            FieldInfo field;
            Type type = typeof(Fish.Config.BigMonsterReward);

            // The string must match the field name exactly; GetField is case-sensitive with these
            // flags.
            field = type.GetField("reward_number_1", flag);
            // The getter returns the field boxed as object, so reading an int field allocates a
            // boxed Int32 on each call.
            app.RegisterCLRFieldGetter(field, get_reward_number_1_0);
            // The setter takes a boxed value and unboxes it, so the caller must pass a boxed Int32
            // for an int field.
            app.RegisterCLRFieldSetter(field, set_reward_number_1_0);
            // The stack-level pair moves the value between the field and a StackObject slot
            // without boxing it.
            app.RegisterCLRFieldBinding(field, CopyToStack_reward_number_1_0, AssignFromStack_reward_number_1_0);
            field = type.GetField("reward_number_2", flag);
            app.RegisterCLRFieldGetter(field, get_reward_number_2_1);
            app.RegisterCLRFieldSetter(field, set_reward_number_2_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_reward_number_2_1, AssignFromStack_reward_number_2_1);


        }



        /// <summary>
        /// Throws InvalidCastException if o is not a BigMonsterReward, and NullReferenceException
        /// if o is null.
        /// </summary>
        static object get_reward_number_1_0(ref object o)
        {
            return ((global::Fish.Config.BigMonsterReward)o).reward_number_1;
        }

        /// <summary>
        /// Writes the field into the slot at __ret and returns the slot after it, which is where
        /// the caller writes next.
        /// </summary>
        static StackObject* CopyToStack_reward_number_1_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.BigMonsterReward)o).reward_number_1;
            // The Integer tag tells the interpreter to read the slot's Value as an int. For
            // example, with reward_number_1 = 7 the slot becomes Integer/7 and __ret + 1 is
            // returned.
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            // Exactly one slot is used because an Int32 fits in Value; __mStack is not touched for
            // int fields.
            return __ret + 1;
        }

        /// <summary>
        /// Unboxing needs an exact boxed Int32: a boxed long or short throws InvalidCastException
        /// instead of converting. The assignment compiles only because the config type is a class,
        /// so the write reaches the object held in o.
        /// </summary>
        static void set_reward_number_1_0(ref object o, object v)
        {
            ((global::Fish.Config.BigMonsterReward)o).reward_number_1 = (System.Int32)v;
        }

        /// <summary>
        /// Reads the value from the slot at ptr_of_this_method and stores it in the field. The same
        /// pointer is returned, so this routine does not move the stack position.
        /// </summary>
        static StackObject* AssignFromStack_reward_number_1_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Value is read without checking ObjectType, so the slot is assumed to already hold an
            // int.
            var result_of_this_method = ptr_of_this_method->Value;
            ((global::Fish.Config.BigMonsterReward)o).reward_number_1 = result_of_this_method;
            // Handing back the input pointer leaves any stack adjustment to the caller.
            return ptr_of_this_method;
        }

        /// <summary>
        /// Same as the reward_number_1 getter, for the second field.
        /// </summary>
        static object get_reward_number_2_1(ref object o)
        {
            return ((global::Fish.Config.BigMonsterReward)o).reward_number_2;
        }

        /// <summary>
        /// Same one-slot Integer write as CopyToStack_reward_number_1_0; for example,
        /// reward_number_2 = 3 leaves Integer/3 at __ret and returns __ret + 1.
        /// </summary>
        static StackObject* CopyToStack_reward_number_2_1(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.BigMonsterReward)o).reward_number_2;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        /// <summary>
        /// Needs a boxed Int32, exactly like set_reward_number_1_0.
        /// </summary>
        static void set_reward_number_2_1(ref object o, object v)
        {
            ((global::Fish.Config.BigMonsterReward)o).reward_number_2 = (System.Int32)v;
        }

        /// <summary>
        /// Reads the int from the slot's Value without checking its tag, and leaves the pointer
        /// where it was.
        /// </summary>
        static StackObject* AssignFromStack_reward_number_2_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var result_of_this_method = ptr_of_this_method->Value;
            ((global::Fish.Config.BigMonsterReward)o).reward_number_2 = result_of_this_method;
            return ptr_of_this_method;
        }



    }
}
namespace ILRuntime.Runtime.Generated
{
    /// <summary>
    /// Binds four string fields of Fish.Config.CannonEffect. Strings are references, so they travel
    /// through the managed object list rather than the slot's Value.
    /// </summary>
    unsafe class Fish_Config_Binding_CannonEffect_Binding
    {
        /// <summary>
        /// Registers desc, detail, name and icon in that order, using the same three calls per
        /// field as the int bindings.
        /// </summary>
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            FieldInfo field;
            Type type = typeof(Fish.Config.CannonEffect);

            field = type.GetField("desc", flag);
            app.RegisterCLRFieldGetter(field, get_desc_0);
            app.RegisterCLRFieldSetter(field, set_desc_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_desc_0, AssignFromStack_desc_0);
            field = type.GetField("detail", flag);
            app.RegisterCLRFieldGetter(field, get_detail_1);
            app.RegisterCLRFieldSetter(field, set_detail_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_detail_1, AssignFromStack_detail_1);
            field = type.GetField("name", flag);
            app.RegisterCLRFieldGetter(field, get_name_2);
            app.RegisterCLRFieldSetter(field, set_name_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_name_2, AssignFromStack_name_2);
            field = type.GetField("icon", flag);
            app.RegisterCLRFieldGetter(field, get_icon_3);
            app.RegisterCLRFieldSetter(field, set_icon_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_icon_3, AssignFromStack_icon_3);
        }



        static object get_desc_0(ref object o)
        {
            return ((global::Fish.Config.CannonEffect)o).desc;
        }

        /// <summary>
        /// A string cannot be stored in the slot's int Value, so it is handed to PushObject along
        /// with __mStack.
        /// </summary>
        static StackObject* CopyToStack_desc_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CannonEffect)o).desc;
            // The pointer returned by PushObject is passed back unchanged, so the caller continues
            // from wherever PushObject leaves the stack.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// The cast from object to string accepts null, so a boxed-setter call with null clears the
        /// field.
        /// </summary>
        static void set_desc_0(ref object o, object v)
        {
            ((global::Fish.Config.CannonEffect)o).desc = (System.String)v;
        }

        /// <summary>
        /// Rebuilds the object held in the slot with StackObject.ToObject, which needs both the
        /// domain and __mStack to resolve it, then converts it through CheckCLRTypes for
        /// System.String.
        /// </summary>
        static StackObject* AssignFromStack_desc_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The outer cast throws InvalidCastException if the slot resolves to something other
            // than a string.
            var result_of_this_method = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            ((global::Fish.Config.CannonEffect)o).desc = result_of_this_method;
            // Like the int version, this does not advance the stack pointer.
            return ptr_of_this_method;
        }

        static object get_detail_1(ref object o)
        {
            return ((global::Fish.Config.CannonEffect)o).detail;
        }

        static StackObject* CopyToStack_detail_1(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CannonEffect)o).detail;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_detail_1(ref object o, object v)
        {
            ((global::Fish.Config.CannonEffect)o).detail = (System.String)v;
        }

        /// <summary>
        /// Same resolve, convert and cast sequence as AssignFromStack_desc_0, writing detail
        /// instead.
        /// </summary>
        static StackObject* AssignFromStack_detail_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var result_of_this_method = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            ((global::Fish.Config.CannonEffect)o).detail = result_of_this_method;
            return ptr_of_this_method;
        }

        static object get_name_2(ref object o)
        {
            return ((global::Fish.Config.CannonEffect)o).name;
        }

        static StackObject* CopyToStack_name_2(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CannonEffect)o).name;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_name_2(ref object o, object v)
        {
            ((global::Fish.Config.CannonEffect)o).name = (System.String)v;
        }

        /// <summary>
        /// Same sequence again for name; these routines differ only in the target field.
        /// </summary>
        static StackObject* AssignFromStack_name_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var result_of_this_method = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            ((global::Fish.Config.CannonEffect)o).name = result_of_this_method;
            return ptr_of_this_method;
        }

        static object get_icon_3(ref object o)
        {
            return ((global::Fish.Config.CannonEffect)o).icon;
        }

        static StackObject* CopyToStack_icon_3(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CannonEffect)o).icon;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_icon_3(ref object o, object v)
        {
            ((global::Fish.Config.CannonEffect)o).icon = (System.String)v;
        }

        /// <summary>
        /// Same sequence for icon, the last of the four CannonEffect fields registered.
        /// </summary>
        static StackObject* AssignFromStack_icon_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var result_of_this_method = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            ((global::Fish.Config.CannonEffect)o).icon = result_of_this_method;
            return ptr_of_this_method;
        }



    }
}
namespace ILRuntime.Runtime.Generated
{
    /// <summary>
    /// Binds Fish.Config.CannonMethod, which mixes two string fields with one Int32 field, so both
    /// stack styles appear in one class.
    /// </summary>
    unsafe class Fish_Config_Binding_CannonMethod_Binding
    {
        /// <summary>
        /// Registers icon, desc, then action; each one's delegate style matches its field type, not
        /// its position.
        /// </summary>
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            FieldInfo field;
            Type type = typeof(Fish.Config.CannonMethod);

            field = type.GetField("icon", flag);
            app.RegisterCLRFieldGetter(field, get_icon_0);
            app.RegisterCLRFieldSetter(field, set_icon_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_icon_0, AssignFromStack_icon_0);
            field = type.GetField("desc", flag);
            app.RegisterCLRFieldGetter(field, get_desc_1);
            app.RegisterCLRFieldSetter(field, set_desc_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_desc_1, AssignFromStack_desc_1);
            field = type.GetField("action", flag);
            app.RegisterCLRFieldGetter(field, get_action_2);
            app.RegisterCLRFieldSetter(field, set_action_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_action_2, AssignFromStack_action_2);


        }



        static object get_icon_0(ref object o)
        {
            return ((global::Fish.Config.CannonMethod)o).icon;
        }

        /// <summary>
        /// icon here belongs to CannonMethod, so its delegates cast to CannonMethod even though the
        /// field name matches CannonEffect's icon.
        /// </summary>
        static StackObject* CopyToStack_icon_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CannonMethod)o).icon;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_icon_0(ref object o, object v)
        {
            ((global::Fish.Config.CannonMethod)o).icon = (System.String)v;
        }

        static StackObject* AssignFromStack_icon_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var result_of_this_method = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            ((global::Fish.Config.CannonMethod)o).icon = result_of_this_method;
            return ptr_of_this_method;
        }

        static object get_desc_1(ref object o)
        {
            return ((global::Fish.Config.CannonMethod)o).desc;
        }

        static StackObject* CopyToStack_desc_1(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CannonMethod)o).desc;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_desc_1(ref object o, object v)
        {
            ((global::Fish.Config.CannonMethod)o).desc = (System.String)v;
        }

        static StackObject* AssignFromStack_desc_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var result_of_this_method = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            ((global::Fish.Config.CannonMethod)o).desc = result_of_this_method;
            return ptr_of_this_method;
        }

        static object get_action_2(ref object o)
        {
            return ((global::Fish.Config.CannonMethod)o).action;
        }

        /// <summary>
        /// action is an Int32, so this uses the direct one-slot write instead of PushObject.
        /// </summary>
        static StackObject* CopyToStack_action_2(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CannonMethod)o).action;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        /// <summary>
        /// Unboxes to Int32, so a boxed value of any other numeric type throws here.
        /// </summary>
        static void set_action_2(ref object o, object v)
        {
            ((global::Fish.Config.CannonMethod)o).action = (System.Int32)v;
        }

        /// <summary>
        /// Reads the slot's int Value straight into action and returns the same pointer.
        /// </summary>
        static StackObject* AssignFromStack_action_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var result_of_this_method = ptr_of_this_method->Value;
            ((global::Fish.Config.CannonMethod)o).action = result_of_this_method;
            return ptr_of_this_method;
        }



    }
}
namespace ILRuntime.Runtime.Generated
{
    /// <summary>
    /// Binds the single Int32 field level of Fish.Config.CannonSpecialityLevel.
    /// </summary>
    unsafe class Fish_Config_Binding_CannonSpecialityLevel_Binding
    {
        /// <summary>
        /// Only one field is looked up, so this method makes three registrations in all.
        /// </summary>
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            FieldInfo field;
            Type type = typeof(Fish.Config.CannonSpecialityLevel);

            field = type.GetField("level", flag);
            app.RegisterCLRFieldGetter(field, get_level_0);
            app.RegisterCLRFieldSetter(field, set_level_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_level_0, AssignFromStack_level_0);


        }



        static object get_level_0(ref object o)
        {
            return ((global::Fish.Config.CannonSpecialityLevel)o).level;
        }

        /// <summary>
        /// For example, level = 2 leaves the slot tagged Integer with Value 2 and returns __ret +
        /// 1.
        /// </summary>
        static StackObject* CopyToStack_level_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CannonSpecialityLevel)o).level;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        /// <summary>
        /// Like every int setter here, this requires v to be a boxed Int32.
        /// </summary>
        static void set_level_0(ref object o, object v)
        {
            ((global::Fish.Config.CannonSpecialityLevel)o).level = (System.Int32)v;
        }

        /// <summary>
        /// Writes the slot's int into level and leaves the pointer unchanged, which ends the last
        /// of the four bindings.
        /// </summary>
        static StackObject* AssignFromStack_level_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var result_of_this_method = ptr_of_this_method->Value;
            ((global::Fish.Config.CannonSpecialityLevel)o).level = result_of_this_method;
            return ptr_of_this_method;
        }



    }
}
