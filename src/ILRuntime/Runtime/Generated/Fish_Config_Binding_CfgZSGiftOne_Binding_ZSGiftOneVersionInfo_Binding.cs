/*
 * Exposes six public string fields of ZSGiftOneVersionInfo to ILRuntime-interpreted code, so
 * scripts can read and write them through precompiled delegates instead of reflection. Register
 * must run against the AppDomain before interpreted code touches these fields. It looks up each
 * field by name and attaches four accessors to it. The plain getter and setter work on boxed
 * objects, while CopyToStack and AssignFromStack move the value directly between the field and the
 * interpreter's evaluation stack. Every accessor casts the incoming instance to
 * ZSGiftOneVersionInfo, so a target of any other type throws InvalidCastException.
 */
using System;
using System.Reflection;

using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    /// <summary>
    /// Marked unsafe because the stack accessors take and return raw StackObject pointers into the
    /// interpreter's stack.
    /// </summary>
    unsafe class Fish_Config_Binding_CfgZSGiftOne_Binding_ZSGiftOneVersionInfo_Binding
    {
        /// <summary>
        /// Pairs each field with its accessors in one fixed pattern. The numeric suffix on each
        /// accessor name only keeps the six sets distinct and follows the order of registration.
        /// </summary>
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly means a field inherited from a base class would not be found. Instance
            // and Static together let the same flags match either kind of field.
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            FieldInfo field;
            Type type = typeof(global::Fish.Config.CfgZSGiftOne.ZSGiftOneVersionInfo);

            // The lookup uses the exact name string. Renaming a field on the config class means
            // changing this string as well as the member access in the matching accessors below.
            field = type.GetField("activity_atlas", flag);
            // The getter and setter serve the boxed-object access path. The binding registered two
            // lines down serves direct stack reads and writes.
            app.RegisterCLRFieldGetter(field, get_activity_atlas_0);
            app.RegisterCLRFieldSetter(field, set_activity_atlas_0);
            // CopyToStack runs when a script loads the field onto its stack. AssignFromStack runs
            // when a script stores a stack value into the field.
            app.RegisterCLRFieldBinding(field, CopyToStack_activity_atlas_0, AssignFromStack_activity_atlas_0);
            field = type.GetField("activity_sprite", flag);
            app.RegisterCLRFieldGetter(field, get_activity_sprite_1);
            app.RegisterCLRFieldSetter(field, set_activity_sprite_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_activity_sprite_1, AssignFromStack_activity_sprite_1);
            field = type.GetField("title", flag);
            app.RegisterCLRFieldGetter(field, get_title_2);
            app.RegisterCLRFieldSetter(field, set_title_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_title_2, AssignFromStack_title_2);
            field = type.GetField("avatar_boss_tab", flag);
            app.RegisterCLRFieldGetter(field, get_avatar_boss_tab_3);
            app.RegisterCLRFieldSetter(field, set_avatar_boss_tab_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_avatar_boss_tab_3, AssignFromStack_avatar_boss_tab_3);
            field = type.GetField("dock_game_sprite", flag);
            app.RegisterCLRFieldGetter(field, get_dock_game_sprite_4);
            app.RegisterCLRFieldSetter(field, set_dock_game_sprite_4);
            app.RegisterCLRFieldBinding(field, CopyToStack_dock_game_sprite_4, AssignFromStack_dock_game_sprite_4);
            field = type.GetField("dock_hall_sprite", flag);
            app.RegisterCLRFieldGetter(field, get_dock_hall_sprite_5);
            app.RegisterCLRFieldSetter(field, set_dock_hall_sprite_5);
            app.RegisterCLRFieldBinding(field, CopyToStack_dock_hall_sprite_5, AssignFromStack_dock_hall_sprite_5);


        }


        /// <summary>
        /// Returns the field value boxed as object. o is taken by ref only to fit the delegate
        /// signature and is just read here.
        /// </summary>
        static object get_activity_atlas_0(ref object o)
        {
            return ((global::Fish.Config.CfgZSGiftOne.ZSGiftOneVersionInfo)o).activity_atlas;
        }

        /// <summary>
        /// PushObject writes the string at __ret, using __mStack to hold the managed reference, and
        /// returns the stack position after the pushed value.
        /// </summary>
        static StackObject* CopyToStack_activity_atlas_0(ref object o, ILIntepreter __intp, StackObject* __ret, Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgZSGiftOne.ZSGiftOneVersionInfo)o).activity_atlas;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// The string cast lets null through unchanged but throws InvalidCastException for any
        /// value that is not a string.
        /// </summary>
        static void set_activity_atlas_0(ref object o, object v)
        {
            ((global::Fish.Config.CfgZSGiftOne.ZSGiftOneVersionInfo)o).activity_atlas = (System.String)v;
        }

        /// <summary>
        /// Reads the slot at ptr_of_this_method as an object, passes it through CheckCLRTypes for
        /// the string type, and stores it. The same pointer is returned, so this method does not
        /// release the slot and does not move the stack top.
        /// </summary>
        static StackObject* AssignFromStack_activity_atlas_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @activity_atlas = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgZSGiftOne.ZSGiftOneVersionInfo)o).activity_atlas = @activity_atlas;
            return ptr_of_this_method;
        }

        static object get_activity_sprite_1(ref object o)
        {
            return ((global::Fish.Config.CfgZSGiftOne.ZSGiftOneVersionInfo)o).activity_sprite;
        }

        static StackObject* CopyToStack_activity_sprite_1(ref object o, ILIntepreter __intp, StackObject* __ret, Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgZSGiftOne.ZSGiftOneVersionInfo)o).activity_sprite;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_activity_sprite_1(ref object o, object v)
        {
            ((global::Fish.Config.CfgZSGiftOne.ZSGiftOneVersionInfo)o).activity_sprite = (System.String)v;
        }

        /// <summary>
        /// Mirrors AssignFromStack_activity_atlas_0 line for line. The six copies share no code, so
        /// any change to this stack-handling pattern must be made in each of them.
        /// </summary>
        static StackObject* AssignFromStack_activity_sprite_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @activity_sprite = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgZSGiftOne.ZSGiftOneVersionInfo)o).activity_sprite = @activity_sprite;
            return ptr_of_this_method;
        }

        /// <summary>
        /// A null in the field comes back as a null object, not an empty string.
        /// </summary>
        static object get_title_2(ref object o)
        {
            return ((global::Fish.Config.CfgZSGiftOne.ZSGiftOneVersionInfo)o).title;
        }

        static StackObject* CopyToStack_title_2(ref object o, ILIntepreter __intp, StackObject* __ret, Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgZSGiftOne.ZSGiftOneVersionInfo)o).title;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// This is an instance field, so the setter replaces the reference on this one object only.
        /// Other ZSGiftOneVersionInfo instances keep their own title.
        /// </summary>
        static void set_title_2(ref object o, object v)
        {
            ((global::Fish.Config.CfgZSGiftOne.ZSGiftOneVersionInfo)o).title = (System.String)v;
        }

        static StackObject* AssignFromStack_title_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @title = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgZSGiftOne.ZSGiftOneVersionInfo)o).title = @title;
            return ptr_of_this_method;
        }

        static object get_avatar_boss_tab_3(ref object o)
        {
            return ((global::Fish.Config.CfgZSGiftOne.ZSGiftOneVersionInfo)o).avatar_boss_tab;
        }

        static StackObject* CopyToStack_avatar_boss_tab_3(ref object o, ILIntepreter __intp, StackObject* __ret, Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgZSGiftOne.ZSGiftOneVersionInfo)o).avatar_boss_tab;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_avatar_boss_tab_3(ref object o, object v)
        {
            ((global::Fish.Config.CfgZSGiftOne.ZSGiftOneVersionInfo)o).avatar_boss_tab = (System.String)v;
        }

        /// <summary>
        /// If the stack slot holds something other than a string, the cast after CheckCLRTypes
        /// throws rather than storing the value.
        /// </summary>
        static StackObject* AssignFromStack_avatar_boss_tab_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @avatar_boss_tab = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgZSGiftOne.ZSGiftOneVersionInfo)o).avatar_boss_tab = @avatar_boss_tab;
            return ptr_of_this_method;
        }

        static object get_dock_game_sprite_4(ref object o)
        {
            return ((global::Fish.Config.CfgZSGiftOne.ZSGiftOneVersionInfo)o).dock_game_sprite;
        }

        static StackObject* CopyToStack_dock_game_sprite_4(ref object o, ILIntepreter __intp, StackObject* __ret, Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgZSGiftOne.ZSGiftOneVersionInfo)o).dock_game_sprite;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_dock_game_sprite_4(ref object o, object v)
        {
            ((global::Fish.Config.CfgZSGiftOne.ZSGiftOneVersionInfo)o).dock_game_sprite = (System.String)v;
        }

        static StackObject* AssignFromStack_dock_game_sprite_4(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @dock_game_sprite = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgZSGiftOne.ZSGiftOneVersionInfo)o).dock_game_sprite = @dock_game_sprite;
            return ptr_of_this_method;
        }

        /// <summary>
        /// dock_hall_sprite is the last of the six bindings. Its suffix 5 matches its place in
        /// Register.
        /// </summary>
        static object get_dock_hall_sprite_5(ref object o)
        {
            return ((global::Fish.Config.CfgZSGiftOne.ZSGiftOneVersionInfo)o).dock_hall_sprite;
        }

        static StackObject* CopyToStack_dock_hall_sprite_5(ref object o, ILIntepreter __intp, StackObject* __ret, Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgZSGiftOne.ZSGiftOneVersionInfo)o).dock_hall_sprite;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_dock_hall_sprite_5(ref object o, object v)
        {
            ((global::Fish.Config.CfgZSGiftOne.ZSGiftOneVersionInfo)o).dock_hall_sprite = (System.String)v;
        }

        /// <summary>
        /// Like the other AssignFromStack methods, it returns the pointer it was given, so the
        /// interpreter's view of the stack top stays the same.
        /// </summary>
        static StackObject* AssignFromStack_dock_hall_sprite_5(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @dock_hall_sprite = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgZSGiftOne.ZSGiftOneVersionInfo)o).dock_hall_sprite = @dock_hall_sprite;
            return ptr_of_this_method;
        }



    }
}
