/*
 * Lets code run by the ILRuntime interpreter read and write the eight fields of
 * Fish.Config.CfgGiftMallShop.GiftInfo. Register looks each field up once by reflection and gives
 * the AppDomain four delegates for it. Two of them are a boxed getter and setter. The other two
 * move the value directly between the field and an interpreter stack slot. Price and SubGiftId are
 * Int32 and sit inline in the slot's Value, while the six string fields travel as references
 * through the managed object list __mStack. Every delegate casts its ref object o to GiftInfo, so
 * each must be handed a GiftInfo instance.
 */
using System;
using System.Reflection;

using ILRuntime.CLR.Method;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using ILRuntime.CLR.Utils;
using ILRuntime.Other;

namespace ILRuntime.Runtime.Generated
{
    /// <summary>
    /// Marked unsafe because the stack delegates read and write through raw StackObject pointers.
    /// </summary>
    unsafe class Fish_Config_Binding_CfgGiftMallShop_Binding_GiftInfo_Binding
    {
        /// <summary>
        /// Each of the eight fields is registered with the same three calls, so adding a GiftInfo
        /// field to the interpreter means adding its own block here plus its four delegates below.
        /// </summary>
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly and Public together mean GetField only finds public fields declared on
            // GiftInfo itself, not inherited or non-public ones.
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            Type type = typeof(Fish.Config.CfgGiftMallShop.GiftInfo);
            FieldInfo field;

            field = type.GetField("Price", flag);
            app.RegisterCLRFieldGetter(field, get_Price_0);
            app.RegisterCLRFieldSetter(field, set_Price_0);
            // The binding pair is the direct path: CopyToStack writes the field into a stack slot
            // and AssignFromStack writes a slot into the field, so the value does not pass through
            // a boxed object as it does with the getter and setter above.
            app.RegisterCLRFieldBinding(field, CopyToStack_Price_0, AssignFromStack_Price_0);
            field = type.GetField("MainTitle", flag);
            app.RegisterCLRFieldGetter(field, get_MainTitle_1);
            app.RegisterCLRFieldSetter(field, set_MainTitle_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_MainTitle_1, AssignFromStack_MainTitle_1);
            field = type.GetField("Icon", flag);
            app.RegisterCLRFieldGetter(field, get_Icon_2);
            app.RegisterCLRFieldSetter(field, set_Icon_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_Icon_2, AssignFromStack_Icon_2);
            field = type.GetField("RewardDes", flag);
            app.RegisterCLRFieldGetter(field, get_RewardDes_3);
            app.RegisterCLRFieldSetter(field, set_RewardDes_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_RewardDes_3, AssignFromStack_RewardDes_3);
            field = type.GetField("SubTitle", flag);
            app.RegisterCLRFieldGetter(field, get_SubTitle_4);
            app.RegisterCLRFieldSetter(field, set_SubTitle_4);
            app.RegisterCLRFieldBinding(field, CopyToStack_SubTitle_4, AssignFromStack_SubTitle_4);
            field = type.GetField("ProductId", flag);
            app.RegisterCLRFieldGetter(field, get_ProductId_5);
            app.RegisterCLRFieldSetter(field, set_ProductId_5);
            app.RegisterCLRFieldBinding(field, CopyToStack_ProductId_5, AssignFromStack_ProductId_5);
            field = type.GetField("CardName", flag);
            app.RegisterCLRFieldGetter(field, get_CardName_6);
            app.RegisterCLRFieldSetter(field, set_CardName_6);
            app.RegisterCLRFieldBinding(field, CopyToStack_CardName_6, AssignFromStack_CardName_6);
            field = type.GetField("SubGiftId", flag);
            app.RegisterCLRFieldGetter(field, get_SubGiftId_7);
            app.RegisterCLRFieldSetter(field, set_SubGiftId_7);
            app.RegisterCLRFieldBinding(field, CopyToStack_SubGiftId_7, AssignFromStack_SubGiftId_7);

        }



        /// <summary>
        /// Returns Price boxed as an object, which is the form the getter registration works with.
        /// </summary>
        static object get_Price_0(ref object o)
        {
            return ((Fish.Config.CfgGiftMallShop.GiftInfo)o).Price;
        }

        /// <summary>
        /// Writes Price into the slot at __ret and returns the slot after it, so exactly one slot
        /// is consumed.
        /// </summary>
        static StackObject* CopyToStack_Price_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgGiftMallShop.GiftInfo)o).Price;
            // The Integer tag marks the number as held in Value itself, with nothing placed in
            // __mStack.
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        /// <summary>
        /// v must be a boxed Int32: unboxing a boxed long, a boxed short or null throws instead of
        /// converting.
        /// </summary>
        static void set_Price_0(ref object o, object v)
        {
            ((Fish.Config.CfgGiftMallShop.GiftInfo)o).Price = (System.Int32)v;
        }

        static StackObject* AssignFromStack_Price_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The slot is taken to hold an Integer already; no type tag is checked before Value is
            // read.
            int @Price = ptr_of_this_method->Value;
            ((Fish.Config.CfgGiftMallShop.GiftInfo)o).Price = @Price;
            // Returns the same pointer, leaving the stack position unchanged, so releasing the
            // slot is up to the caller.
            return ptr_of_this_method;
        }

        static object get_MainTitle_1(ref object o)
        {
            return ((Fish.Config.CfgGiftMallShop.GiftInfo)o).MainTitle;
        }

        /// <summary>
        /// A string is a reference, so PushObject places it via __mStack and returns the slot after
        /// the one it filled.
        /// </summary>
        static StackObject* CopyToStack_MainTitle_1(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgGiftMallShop.GiftInfo)o).MainTitle;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// A reference cast: a null v stores null, and a v that is not a string throws
        /// InvalidCastException.
        /// </summary>
        static void set_MainTitle_1(ref object o, object v)
        {
            ((Fish.Config.CfgGiftMallShop.GiftInfo)o).MainTitle = (System.String)v;
        }

        static StackObject* AssignFromStack_MainTitle_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // StackObject.ToObject rebuilds the object from the slot using the domain and
            // __mStack. CheckCLRTypes is then applied for String before the cast.
            var @MainTitle = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.Config.CfgGiftMallShop.GiftInfo)o).MainTitle = @MainTitle;
            // As with Price, the pointer comes back unchanged.
            return ptr_of_this_method;
        }

        /// <summary>
        /// Icon, RewardDes, SubTitle, ProductId and CardName below each follow the MainTitle
        /// pattern exactly, differing only in which field they touch.
        /// </summary>
        static object get_Icon_2(ref object o)
        {
            return ((Fish.Config.CfgGiftMallShop.GiftInfo)o).Icon;
        }

        static StackObject* CopyToStack_Icon_2(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgGiftMallShop.GiftInfo)o).Icon;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_Icon_2(ref object o, object v)
        {
            ((Fish.Config.CfgGiftMallShop.GiftInfo)o).Icon = (System.String)v;
        }

        static StackObject* AssignFromStack_Icon_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var @Icon = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.Config.CfgGiftMallShop.GiftInfo)o).Icon = @Icon;
            return ptr_of_this_method;
        }

        static object get_RewardDes_3(ref object o)
        {
            return ((Fish.Config.CfgGiftMallShop.GiftInfo)o).RewardDes;
        }

        static StackObject* CopyToStack_RewardDes_3(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgGiftMallShop.GiftInfo)o).RewardDes;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_RewardDes_3(ref object o, object v)
        {
            ((Fish.Config.CfgGiftMallShop.GiftInfo)o).RewardDes = (System.String)v;
        }

        static StackObject* AssignFromStack_RewardDes_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var @RewardDes = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.Config.CfgGiftMallShop.GiftInfo)o).RewardDes = @RewardDes;
            return ptr_of_this_method;
        }

        static object get_SubTitle_4(ref object o)
        {
            return ((Fish.Config.CfgGiftMallShop.GiftInfo)o).SubTitle;
        }

        static StackObject* CopyToStack_SubTitle_4(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgGiftMallShop.GiftInfo)o).SubTitle;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_SubTitle_4(ref object o, object v)
        {
            ((Fish.Config.CfgGiftMallShop.GiftInfo)o).SubTitle = (System.String)v;
        }

        static StackObject* AssignFromStack_SubTitle_4(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var @SubTitle = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.Config.CfgGiftMallShop.GiftInfo)o).SubTitle = @SubTitle;
            return ptr_of_this_method;
        }

        /// <summary>
        /// ProductId is a String, not a number, so it goes through __mStack like the other text
        /// fields rather than inline like Price.
        /// </summary>
        static object get_ProductId_5(ref object o)
        {
            return ((Fish.Config.CfgGiftMallShop.GiftInfo)o).ProductId;
        }

        static StackObject* CopyToStack_ProductId_5(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgGiftMallShop.GiftInfo)o).ProductId;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_ProductId_5(ref object o, object v)
        {
            ((Fish.Config.CfgGiftMallShop.GiftInfo)o).ProductId = (System.String)v;
        }

        static StackObject* AssignFromStack_ProductId_5(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var @ProductId = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.Config.CfgGiftMallShop.GiftInfo)o).ProductId = @ProductId;
            return ptr_of_this_method;
        }

        static object get_CardName_6(ref object o)
        {
            return ((Fish.Config.CfgGiftMallShop.GiftInfo)o).CardName;
        }

        static StackObject* CopyToStack_CardName_6(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgGiftMallShop.GiftInfo)o).CardName;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_CardName_6(ref object o, object v)
        {
            ((Fish.Config.CfgGiftMallShop.GiftInfo)o).CardName = (System.String)v;
        }

        static StackObject* AssignFromStack_CardName_6(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var @CardName = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.Config.CfgGiftMallShop.GiftInfo)o).CardName = @CardName;
            return ptr_of_this_method;
        }

        /// <summary>
        /// SubGiftId is the second Int32 field and mirrors Price in all four delegates.
        /// </summary>
        static object get_SubGiftId_7(ref object o)
        {
            return ((Fish.Config.CfgGiftMallShop.GiftInfo)o).SubGiftId;
        }

        /// <summary>
        /// For example, a SubGiftId of 12 leaves __ret tagged Integer with Value 12, and the return
        /// is __ret + 1.
        /// </summary>
        static StackObject* CopyToStack_SubGiftId_7(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgGiftMallShop.GiftInfo)o).SubGiftId;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        /// <summary>
        /// Unboxing cast, so v must be exactly a boxed Int32.
        /// </summary>
        static void set_SubGiftId_7(ref object o, object v)
        {
            ((Fish.Config.CfgGiftMallShop.GiftInfo)o).SubGiftId = (System.Int32)v;
        }

        static StackObject* AssignFromStack_SubGiftId_7(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // As with Price, a slot holding Integer 12 sets SubGiftId to 12 with no tag check.
            int @SubGiftId = ptr_of_this_method->Value;
            ((Fish.Config.CfgGiftMallShop.GiftInfo)o).SubGiftId = @SubGiftId;
            return ptr_of_this_method;
        }
    }
}
