/*
 * Gives interpreted code direct CLR access to four string fields on CfgZSGiftOne.ZSGiftOneBossInfo
 * instances: fish_book_atlas, fish_book_sprite, name and icon_catch_target. Register looks up each
 * field by name and registers a getter, a setter and a CopyToStack/AssignFromStack pair for it.
 * Every handler casts its o argument to ZSGiftOneBossInfo, so each call needs an instance of that
 * type. The four handler sets are identical apart from the field they touch.
 */
using System;
using System.Reflection;

using ILRuntime.CLR.Utils;
using ILRuntime.Other;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Fish_Config_Binding_CfgZSGiftOne_Binding_ZSGiftOneBossInfo_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly limits the lookup to fields declared on ZSGiftOneBossInfo itself. A
            // field inherited from a base type would come back null.
            BindingFlags flag = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.DeclaredOnly;

            FieldInfo field;
            Type type = typeof(Fish.Config.CfgZSGiftOne.ZSGiftOneBossInfo);

            field = type.GetField("fish_book_atlas", flag);
            app.RegisterCLRFieldGetter(field, get_fish_book_atlas_0);
            app.RegisterCLRFieldSetter(field, set_fish_book_atlas_0);
            // The getter and setter serve object-based access. The binding pair moves the value
            // between the field and an interpreter stack slot.
            app.RegisterCLRFieldBinding(field, CopyToStack_fish_book_atlas_0, AssignFromStack_fish_book_atlas_0);

            field = type.GetField("fish_book_sprite", flag);
            app.RegisterCLRFieldGetter(field, get_fish_book_sprite_1);
            app.RegisterCLRFieldSetter(field, set_fish_book_sprite_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_fish_book_sprite_1, AssignFromStack_fish_book_sprite_1);

            field = type.GetField("name", flag);
            app.RegisterCLRFieldGetter(field, get_name_2);
            app.RegisterCLRFieldSetter(field, set_name_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_name_2, AssignFromStack_name_2);

            field = type.GetField("icon_catch_target", flag);
            app.RegisterCLRFieldGetter(field, get_icon_catch_target_3);
            app.RegisterCLRFieldSetter(field, set_icon_catch_target_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_icon_catch_target_3, AssignFromStack_icon_catch_target_3);


        }



        /// <summary>
        /// Here o is the target instance. A null o throws NullReferenceException on the field read,
        /// and an object of another type throws InvalidCastException.
        /// </summary>
        static object get_fish_book_atlas_0(ref object o)
        {
            return ((Fish.Config.CfgZSGiftOne.ZSGiftOneBossInfo)o).fish_book_atlas;
        }

        /// <summary>
        /// Reads the string and passes it to PushObject, which stores it in __mStack, writes the
        /// reference at __ret and returns the slot past it.
        /// </summary>
        static StackObject* CopyToStack_fish_book_atlas_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgZSGiftOne.ZSGiftOneBossInfo)o).fish_book_atlas;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// This is a direct cast, so v must be a string or null.
        /// </summary>
        static void set_fish_book_atlas_0(ref object o, object v)
        {
            ((Fish.Config.CfgZSGiftOne.ZSGiftOneBossInfo)o).fish_book_atlas = (System.String)v;
        }
        static StackObject* AssignFromStack_fish_book_atlas_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // ToObject resolves the slot's value from __mStack, and CheckCLRTypes converts it to
            // string before the cast. The same pointer is returned.
            System.String @fish_book_atlas = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.Config.CfgZSGiftOne.ZSGiftOneBossInfo)o).fish_book_atlas = @fish_book_atlas;
            return ptr_of_this_method;
        }

        /// <summary>
        /// The fish_book_sprite handlers repeat the fish_book_atlas pattern for that field.
        /// </summary>
        static object get_fish_book_sprite_1(ref object o)
        {
            return ((Fish.Config.CfgZSGiftOne.ZSGiftOneBossInfo)o).fish_book_sprite;
        }

        static StackObject* CopyToStack_fish_book_sprite_1(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgZSGiftOne.ZSGiftOneBossInfo)o).fish_book_sprite;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// v must already be a string or null.
        /// </summary>
        static void set_fish_book_sprite_1(ref object o, object v)
        {
            ((Fish.Config.CfgZSGiftOne.ZSGiftOneBossInfo)o).fish_book_sprite = (System.String)v;
        }
        static StackObject* AssignFromStack_fish_book_sprite_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Converts the slot's value through CheckCLRTypes before assigning it to the instance.
            System.String @fish_book_sprite = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.Config.CfgZSGiftOne.ZSGiftOneBossInfo)o).fish_book_sprite = @fish_book_sprite;
            return ptr_of_this_method;
        }

        /// <summary>
        /// The name handlers follow the same instance-cast pattern as the fields above.
        /// </summary>
        static object get_name_2(ref object o)
        {
            return ((Fish.Config.CfgZSGiftOne.ZSGiftOneBossInfo)o).name;
        }

        static StackObject* CopyToStack_name_2(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgZSGiftOne.ZSGiftOneBossInfo)o).name;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_name_2(ref object o, object v)
        {
            ((Fish.Config.CfgZSGiftOne.ZSGiftOneBossInfo)o).name = (System.String)v;
        }
        static StackObject* AssignFromStack_name_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Resolves and converts the slot's value to string before storing it in name.
            System.String @name = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.Config.CfgZSGiftOne.ZSGiftOneBossInfo)o).name = @name;
            return ptr_of_this_method;
        }

        /// <summary>
        /// The icon_catch_target handlers are the last of the four identical field sets.
        /// </summary>
        static object get_icon_catch_target_3(ref object o)
        {
            return ((Fish.Config.CfgZSGiftOne.ZSGiftOneBossInfo)o).icon_catch_target;
        }

        static StackObject* CopyToStack_icon_catch_target_3(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgZSGiftOne.ZSGiftOneBossInfo)o).icon_catch_target;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_icon_catch_target_3(ref object o, object v)
        {
            ((Fish.Config.CfgZSGiftOne.ZSGiftOneBossInfo)o).icon_catch_target = (System.String)v;
        }
        static StackObject* AssignFromStack_icon_catch_target_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The slot is resolved and converted to string, then written to the instance, and the
            // incoming pointer is returned.
            System.String @icon_catch_target = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.Config.CfgZSGiftOne.ZSGiftOneBossInfo)o).icon_catch_target = @icon_catch_target;
            return ptr_of_this_method;
        }



    }
}
