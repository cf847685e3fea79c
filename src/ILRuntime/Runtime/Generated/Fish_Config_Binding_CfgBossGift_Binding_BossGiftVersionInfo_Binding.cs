/*
 * Exposes eight fields of Fish.Config.CfgBossGift.BossGiftVersionInfo to interpreted script code:
 * six strings and two floats, lihui_pos_x and lihui_pos_y. Register looks up each field by name
 * and registers a getter, a setter and a stack copy and assign pair with the app domain, so the
 * interpreter can read or write the field without reflecting on each access. The string accessors
 * follow one pattern: cast the object to BossGiftVersionInfo, then read or write the field. An
 * object of another type passed as o throws InvalidCastException.
 */
using System;
using System.Reflection;
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class Fish_Config_Binding_CfgBossGift_Binding_BossGiftVersionInfo_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // The flags match public and non-public, instance and static fields, but DeclaredOnly
            // excludes any field inherited from a base type of BossGiftVersionInfo.
            BindingFlags flag = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            Type classType = typeof(global::Fish.Config.CfgBossGift.BossGiftVersionInfo);
            System.Reflection.FieldInfo field;
            Type[] args;
            Type type;

            // Suffix numbers pair each delegate with its field in registration order, from _0 for
            // activity_atlas to _7 for dock_hall_sprite.
            field = classType.GetField("activity_atlas", flag);
            app.RegisterCLRFieldGetter(field, get_activity_atlas_0);
            app.RegisterCLRFieldSetter(field, set_activity_atlas_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_activity_atlas_0, AssignFromStack_activity_atlas_0);
            field = classType.GetField("activity_sprite", flag);
            app.RegisterCLRFieldGetter(field, get_activity_sprite_1);
            app.RegisterCLRFieldSetter(field, set_activity_sprite_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_activity_sprite_1, AssignFromStack_activity_sprite_1);
            field = classType.GetField("title", flag);
            app.RegisterCLRFieldGetter(field, get_title_2);
            app.RegisterCLRFieldSetter(field, set_title_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_title_2, AssignFromStack_title_2);
            // lihui_pos_x and lihui_pos_y are float fields; their binding pair is registered the
            // same way as the strings, while their getter and setter box and unbox the value.
            field = classType.GetField("lihui_pos_x", flag);
            app.RegisterCLRFieldGetter(field, get_lihui_pos_x_3);
            app.RegisterCLRFieldSetter(field, set_lihui_pos_x_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_lihui_pos_x_3, AssignFromStack_lihui_pos_x_3);
            field = classType.GetField("lihui_pos_y", flag);
            app.RegisterCLRFieldGetter(field, get_lihui_pos_y_4);
            app.RegisterCLRFieldSetter(field, set_lihui_pos_y_4);
            app.RegisterCLRFieldBinding(field, CopyToStack_lihui_pos_y_4, AssignFromStack_lihui_pos_y_4);
            field = classType.GetField("avatar", flag);
            app.RegisterCLRFieldGetter(field, get_avatar_5);
            app.RegisterCLRFieldSetter(field, set_avatar_5);
            app.RegisterCLRFieldBinding(field, CopyToStack_avatar_5, AssignFromStack_avatar_5);
            field = classType.GetField("dock_game_sprite", flag);
            app.RegisterCLRFieldGetter(field, get_dock_game_sprite_6);
            app.RegisterCLRFieldSetter(field, set_dock_game_sprite_6);
            app.RegisterCLRFieldBinding(field, CopyToStack_dock_game_sprite_6, AssignFromStack_dock_game_sprite_6);
            field = classType.GetField("dock_hall_sprite", flag);
            app.RegisterCLRFieldGetter(field, get_dock_hall_sprite_7);
            app.RegisterCLRFieldSetter(field, set_dock_hall_sprite_7);
            app.RegisterCLRFieldBinding(field, CopyToStack_dock_hall_sprite_7, AssignFromStack_dock_hall_sprite_7);


        }



        /// <summary>
        /// Returns the string reference stored in activity_atlas; strings are immutable, so the
        /// caller cannot change the field through it.
        /// </summary>
        static object get_activity_atlas_0(ref object o)
        {
            return ((Fish.Config.CfgBossGift.BossGiftVersionInfo)o).activity_atlas;
        }

        /// <summary>
        /// Pushes activity_atlas at __ret into the interpreter stack and returns the pointer
        /// PushObject gives back, just past the pushed value.
        /// </summary>
        static StackObject* CopyToStack_activity_atlas_0(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgBossGift.BossGiftVersionInfo)o).activity_atlas;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// The cast lets null through and throws InvalidCastException when v is not a string, in
        /// which case the field keeps its old value.
        /// </summary>
        static void set_activity_atlas_0(ref object o, object v)
        {
            ((Fish.Config.CfgBossGift.BossGiftVersionInfo)o).activity_atlas = (System.String)v;
        }

        /// <summary>
        /// Reads the new value from the slot ptr_of_this_method and writes it into activity_atlas;
        /// returning the same pointer means this method does not move the stack position.
        /// </summary>
        static StackObject* AssignFromStack_activity_atlas_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // CheckCLRTypes converts the interpreter-side object to the CLR string type before the
            // explicit cast.
            System.String @activity_atlas = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            ((Fish.Config.CfgBossGift.BossGiftVersionInfo)o).activity_atlas = @activity_atlas;
            return ptr_of_this_method;
        }
        /// <summary>
        /// activity_sprite uses the same four accessors as activity_atlas, against its own field.
        /// </summary>
        static object get_activity_sprite_1(ref object o)
        {
            return ((Fish.Config.CfgBossGift.BossGiftVersionInfo)o).activity_sprite;
        }

        static StackObject* CopyToStack_activity_sprite_1(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgBossGift.BossGiftVersionInfo)o).activity_sprite;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_activity_sprite_1(ref object o, object v)
        {
            ((Fish.Config.CfgBossGift.BossGiftVersionInfo)o).activity_sprite = (System.String)v;
        }

        static StackObject* AssignFromStack_activity_sprite_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @activity_sprite = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            ((Fish.Config.CfgBossGift.BossGiftVersionInfo)o).activity_sprite = @activity_sprite;
            return ptr_of_this_method;
        }
        /// <summary>
        /// title follows the same string pattern.
        /// </summary>
        static object get_title_2(ref object o)
        {
            return ((Fish.Config.CfgBossGift.BossGiftVersionInfo)o).title;
        }

        static StackObject* CopyToStack_title_2(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgBossGift.BossGiftVersionInfo)o).title;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_title_2(ref object o, object v)
        {
            ((Fish.Config.CfgBossGift.BossGiftVersionInfo)o).title = (System.String)v;
        }

        static StackObject* AssignFromStack_title_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @title = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            ((Fish.Config.CfgBossGift.BossGiftVersionInfo)o).title = @title;
            return ptr_of_this_method;
        }
        /// <summary>
        /// Reading the float field boxes it into a new object on each call; a stored 1.5f comes
        /// back as a boxed float holding 1.5f.
        /// </summary>
        static object get_lihui_pos_x_3(ref object o)
        {
            return ((Fish.Config.CfgBossGift.BossGiftVersionInfo)o).lihui_pos_x;
        }

        /// <summary>
        /// Unboxing with (System.Single) requires v to be a boxed float exactly: a boxed double 1.5
        /// or a boxed int 1 throws InvalidCastException instead of converting, and a null v throws
        /// NullReferenceException.
        /// </summary>
        static void set_lihui_pos_x_3(ref object o, object v)
        {
            ((Fish.Config.CfgBossGift.BossGiftVersionInfo)o).lihui_pos_x = (System.Single)v;
        }

        /// <summary>
        /// lihui_pos_y mirrors lihui_pos_x: the getter boxes the float and the setter unboxes it.
        /// </summary>
        static object get_lihui_pos_y_4(ref object o)
        {
            return ((Fish.Config.CfgBossGift.BossGiftVersionInfo)o).lihui_pos_y;
        }

        /// <summary>
        /// Same unboxing rule as the lihui_pos_x setter: only a boxed float is accepted.
        /// </summary>
        static void set_lihui_pos_y_4(ref object o, object v)
        {
            ((Fish.Config.CfgBossGift.BossGiftVersionInfo)o).lihui_pos_y = (System.Single)v;
        }

        /// <summary>
        /// avatar and the fields after it go back to the string pattern used by activity_atlas.
        /// </summary>
        static object get_avatar_5(ref object o)
        {
            return ((Fish.Config.CfgBossGift.BossGiftVersionInfo)o).avatar;
        }

        static StackObject* CopyToStack_avatar_5(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgBossGift.BossGiftVersionInfo)o).avatar;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_avatar_5(ref object o, object v)
        {
            ((Fish.Config.CfgBossGift.BossGiftVersionInfo)o).avatar = (System.String)v;
        }

        /// <summary>
        /// Writes the value from the slot into avatar and returns ptr_of_this_method unchanged.
        /// </summary>
        static StackObject* AssignFromStack_avatar_5(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @avatar = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            ((Fish.Config.CfgBossGift.BossGiftVersionInfo)o).avatar = @avatar;
            return ptr_of_this_method;
        }
        static object get_dock_game_sprite_6(ref object o)
        {
            return ((Fish.Config.CfgBossGift.BossGiftVersionInfo)o).dock_game_sprite;
        }

        static StackObject* CopyToStack_dock_game_sprite_6(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgBossGift.BossGiftVersionInfo)o).dock_game_sprite;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_dock_game_sprite_6(ref object o, object v)
        {
            ((Fish.Config.CfgBossGift.BossGiftVersionInfo)o).dock_game_sprite = (System.String)v;
        }

        /// <summary>
        /// Same assignment path as the other string fields, against dock_game_sprite.
        /// </summary>
        static StackObject* AssignFromStack_dock_game_sprite_6(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @dock_game_sprite = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            ((Fish.Config.CfgBossGift.BossGiftVersionInfo)o).dock_game_sprite = @dock_game_sprite;
            return ptr_of_this_method;
        }
        /// <summary>
        /// dock_hall_sprite is the last field registered, matching suffix _7.
        /// </summary>
        static object get_dock_hall_sprite_7(ref object o)
        {
            return ((Fish.Config.CfgBossGift.BossGiftVersionInfo)o).dock_hall_sprite;
        }

        static StackObject* CopyToStack_dock_hall_sprite_7(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgBossGift.BossGiftVersionInfo)o).dock_hall_sprite;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_dock_hall_sprite_7(ref object o, object v)
        {
            ((Fish.Config.CfgBossGift.BossGiftVersionInfo)o).dock_hall_sprite = (System.String)v;
        }

        /// <summary>
        /// As with every assign in this class, the returned pointer equals the one passed in.
        /// </summary>
        static StackObject* AssignFromStack_dock_hall_sprite_7(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @dock_hall_sprite = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            ((Fish.Config.CfgBossGift.BossGiftVersionInfo)o).dock_hall_sprite = @dock_hall_sprite;
            return ptr_of_this_method;
        }



    }
}
