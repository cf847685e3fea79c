/*
 * Lets interpreted script code read and write three string fields of
 * Fish.Config.CfgBossGift.BossGiftBossInfo through delegates instead of reflecting on each access.
 * Register looks up each field once and gives the app domain four delegates per field: a getter
 * and setter that exchange plain object values, and a pair that copies the field onto the
 * interpreter's evaluation stack or assigns it from a stack slot. Every delegate casts its object
 * argument to BossGiftBossInfo, so an object of another type throws InvalidCastException.
 */
using System;
using System.Reflection;
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Fish_Config_Binding_CfgBossGift_Binding_BossGiftBossInfo_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly limits the lookups to fields declared on BossGiftBossInfo itself, so an
            // inherited field would not be found; Public with NonPublic lets either visibility
            // match.
            BindingFlags flag = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            Type classType = typeof(global::Fish.Config.CfgBossGift.BossGiftBossInfo);
            System.Reflection.FieldInfo field;
            Type[] args;
            Type type;

            // Each field gets the same three registrations; the local is reassigned per field, and
            // the delegate suffix ties each delegate to its field: _0 to name, _1 to
            // fish_book_atlas, _2 to fish_book_sprite.
            field = classType.GetField("name", flag);
            app.RegisterCLRFieldGetter(field, get_name_0);
            app.RegisterCLRFieldSetter(field, set_name_0);
            // The binding pair works on interpreter stack slots directly, while the getter and
            // setter above exchange plain object values.
            app.RegisterCLRFieldBinding(field, CopyToStack_name_0, AssignFromStack_name_0);
            field = classType.GetField("fish_book_atlas", flag);
            app.RegisterCLRFieldGetter(field, get_fish_book_atlas_1);
            app.RegisterCLRFieldSetter(field, set_fish_book_atlas_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_fish_book_atlas_1, AssignFromStack_fish_book_atlas_1);
            field = classType.GetField("fish_book_sprite", flag);
            app.RegisterCLRFieldGetter(field, get_fish_book_sprite_2);
            app.RegisterCLRFieldSetter(field, set_fish_book_sprite_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_fish_book_sprite_2, AssignFromStack_fish_book_sprite_2);
        }

        static object get_name_0(ref object o)
        {
            return ((Fish.Config.CfgBossGift.BossGiftBossInfo)o).name;
        }
        /// <summary>
        /// Reads name from the instance and pushes it at __ret; as a reference it is kept in the
        /// managed object list __mStack, and the returned pointer is the one PushObject gives back,
        /// just past the pushed value.
        /// </summary>
        static StackObject* CopyToStack_name_0(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgBossGift.BossGiftBossInfo)o).name;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// A null v stores null, and a v that is not a string throws InvalidCastException before
        /// the field is touched.
        /// </summary>
        static void set_name_0(ref object o, object v)
        {
            ((Fish.Config.CfgBossGift.BossGiftBossInfo)o).name = (System.String)v;
        }
        /// <summary>
        /// Takes the new value from the slot at ptr_of_this_method and stores it in the instance;
        /// the pointer comes back unchanged, so this call does not move the stack position.
        /// </summary>
        static StackObject* AssignFromStack_name_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // ToObject resolves the slot to an object using the app domain and __mStack, and
            // CheckCLRTypes converts it to the CLR string type before the cast.
            System.String @name = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.Config.CfgBossGift.BossGiftBossInfo)o).name = @name;
            return ptr_of_this_method;
        }
        /// <summary>
        /// The fish_book_atlas accessors repeat the name pattern against the fish_book_atlas field.
        /// </summary>
        static object get_fish_book_atlas_1(ref object o)
        {
            return ((Fish.Config.CfgBossGift.BossGiftBossInfo)o).fish_book_atlas;
        }
        static StackObject* CopyToStack_fish_book_atlas_1(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgBossGift.BossGiftBossInfo)o).fish_book_atlas;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_fish_book_atlas_1(ref object o, object v)
        {
            ((Fish.Config.CfgBossGift.BossGiftBossInfo)o).fish_book_atlas = (System.String)v;
        }
        static StackObject* AssignFromStack_fish_book_atlas_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @fish_book_atlas = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.Config.CfgBossGift.BossGiftBossInfo)o).fish_book_atlas = @fish_book_atlas;
            return ptr_of_this_method;
        }
        static object get_fish_book_sprite_2(ref object o)
        {
            return ((Fish.Config.CfgBossGift.BossGiftBossInfo)o).fish_book_sprite;
        }
        static StackObject* CopyToStack_fish_book_sprite_2(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgBossGift.BossGiftBossInfo)o).fish_book_sprite;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_fish_book_sprite_2(ref object o, object v)
        {
            ((Fish.Config.CfgBossGift.BossGiftBossInfo)o).fish_book_sprite = (System.String)v;
        }
        /// <summary>
        /// The fish_book_sprite assign also returns the pointer it was given, leaving the stack
        /// position where it was.
        /// </summary>
        static StackObject* AssignFromStack_fish_book_sprite_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @fish_book_sprite = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.Config.CfgBossGift.BossGiftBossInfo)o).fish_book_sprite = @fish_book_sprite;
            return ptr_of_this_method;
        }
    }
}
