/*
 * Gives ILRuntime-interpreted code direct access to the nine public fields of
 * Fish.Config.CfgGiftMallGift.GiftInfo. Reads and writes are served by casts instead of
 * reflection. Register looks each field up by name and gives the AppDomain four delegates per
 * field: a getter and a setter that work on boxed objects, and a pair that moves the value between
 * the field and the interpreter's evaluation stack. GiftId is an Int32 and is held inline in a
 * stack slot. The other eight fields are strings and pass through the managed object list that
 * travels with the stack. None of the delegates is referenced except from Register, so Register
 * must be called on the AppDomain for any of them to be used.
 */
using System.Reflection;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Stack;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Other;

using ILRuntime.Runtime.Generated;
using System;

namespace ILRuntime.Runtime.Generated
{
    /// <summary>
    /// The class is unsafe because the stack delegates take and return raw StackObject pointers.
    /// </summary>
    unsafe class Fish_Config_Binding_CfgGiftMallGift_Binding_GiftInfo_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly limits matches to fields declared on GiftInfo itself, not inherited
            // ones, and listing both Instance and Static lets a field of either kind match.
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            System.Type type = typeof(global::Fish.Config.CfgGiftMallGift.GiftInfo);
            // This one variable is reused for all nine lookups, so each block of three
            // registrations must follow the GetField call that sets it.
            FieldInfo field;
            field = type.GetField("GiftId", flag);
            app.RegisterCLRFieldGetter(field, get_GiftId_0);
            app.RegisterCLRFieldSetter(field, set_GiftId_0);
            // The binding pair is the stack-level path: CopyToStack pushes the field's current
            // value for a read, and AssignFromStack writes a stack value into the field. The
            // getter and setter above cover the boxed-object path instead.
            app.RegisterCLRFieldBinding(field, CopyToStack_GiftId_0, AssignFromStack_GiftId_0);
            // This field and each field registered after it is a string, so its delegates use
            // PushObject and StackObject.ToObject rather than the inline Integer slot used for
            // GiftId.
            field = type.GetField("WindowRoot", flag);
            app.RegisterCLRFieldGetter(field, get_WindowRoot_1);
            app.RegisterCLRFieldSetter(field, set_WindowRoot_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_WindowRoot_1, AssignFromStack_WindowRoot_1);
            field = type.GetField("CardTitle", flag);
            app.RegisterCLRFieldGetter(field, get_CardTitle_2);
            app.RegisterCLRFieldSetter(field, set_CardTitle_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_CardTitle_2, AssignFromStack_CardTitle_2);
            field = type.GetField("SubTitle", flag);
            app.RegisterCLRFieldGetter(field, get_SubTitle_3);
            app.RegisterCLRFieldSetter(field, set_SubTitle_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_SubTitle_3, AssignFromStack_SubTitle_3);
            field = type.GetField("Slogan", flag);
            app.RegisterCLRFieldGetter(field, get_Slogan_4);
            app.RegisterCLRFieldSetter(field, set_Slogan_4);
            app.RegisterCLRFieldBinding(field, CopyToStack_Slogan_4, AssignFromStack_Slogan_4);
            field = type.GetField("CardBg", flag);
            app.RegisterCLRFieldGetter(field, get_CardBg_5);
            app.RegisterCLRFieldSetter(field, set_CardBg_5);
            app.RegisterCLRFieldBinding(field, CopyToStack_CardBg_5, AssignFromStack_CardBg_5);
            field = type.GetField("CardDisPlay", flag);
            app.RegisterCLRFieldGetter(field, get_CardDisPlay_6);
            app.RegisterCLRFieldSetter(field, set_CardDisPlay_6);
            app.RegisterCLRFieldBinding(field, CopyToStack_CardDisPlay_6, AssignFromStack_CardDisPlay_6);
            field = type.GetField("WindowName", flag);
            app.RegisterCLRFieldGetter(field, get_WindowName_7);
            app.RegisterCLRFieldSetter(field, set_WindowName_7);
            app.RegisterCLRFieldBinding(field, CopyToStack_WindowName_7, AssignFromStack_WindowName_7);
            field = type.GetField("CardName", flag);
            app.RegisterCLRFieldGetter(field, get_CardName_8);
            app.RegisterCLRFieldSetter(field, set_CardName_8);
            app.RegisterCLRFieldBinding(field, CopyToStack_CardName_8, AssignFromStack_CardName_8);
        }


        /// <summary>
        /// The suffixes _0 to _8 number the fields in registration order and keep the delegate
        /// names unique, so renaming a delegate means changing its reference in Register too. The
        /// int is boxed into the returned object, and o must hold a GiftInfo or the cast throws
        /// InvalidCastException.
        /// </summary>
        static object get_GiftId_0(ref object o)
        {
            return ((global::Fish.Config.CfgGiftMallGift.GiftInfo)o).GiftId;
        }

        /// <summary>
        /// Writes the int straight into the slot at __ret, tags it Integer and returns __ret + 1,
        /// so exactly one slot is consumed. __mStack is left alone because the value sits inline.
        /// </summary>
        static StackObject* CopyToStack_GiftId_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgGiftMallGift.GiftInfo)o).GiftId;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        /// <summary>
        /// v must be a boxed Int32. Unboxing a boxed long or any other type throws
        /// InvalidCastException, and a null v throws NullReferenceException.
        /// </summary>
        static void set_GiftId_0(ref object o, object v)
        {
            ((global::Fish.Config.CfgGiftMallGift.GiftInfo)o).GiftId = (System.Int32)v;
        }

        /// <summary>
        /// Takes the int from the slot's Value and returns the same pointer it was given. For
        /// example, a slot whose Value is 42 sets GiftId to 42.
        /// </summary>
        static StackObject* AssignFromStack_GiftId_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            Enviorment.AppDomain __domain = __intp.AppDomain;
            var @GiftId = ptr_of_this_method->Value;
            ((global::Fish.Config.CfgGiftMallGift.GiftInfo)o).GiftId = GiftId;
            return ptr_of_this_method;
        }

        /// <summary>
        /// The string reference is returned as it is, so a null field comes back as null.
        /// </summary>
        static object get_WindowRoot_1(ref object o)
        {
            return ((global::Fish.Config.CfgGiftMallGift.GiftInfo)o).WindowRoot;
        }

        /// <summary>
        /// Strings are reference types, so PushObject is used instead of writing Value. It keeps
        /// the reference through __mStack and returns the pointer past the slot it filled.
        /// </summary>
        static StackObject* CopyToStack_WindowRoot_1(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgGiftMallGift.GiftInfo)o).WindowRoot;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// The string cast accepts null, and any non-string v throws InvalidCastException.
        /// </summary>
        static void set_WindowRoot_1(ref object o, object v)
        {
            ((global::Fish.Config.CfgGiftMallGift.GiftInfo)o).WindowRoot = (System.String)v;
        }

        static StackObject* AssignFromStack_WindowRoot_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            Enviorment.AppDomain __domain = __intp.AppDomain;
            // StackObject.ToObject rebuilds the managed object from the slot using the domain and
            // __mStack, and CheckCLRTypes adapts it to System.String before the cast.
            var @WindowRoot = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgGiftMallGift.GiftInfo)o).WindowRoot = @WindowRoot;
            // The incoming pointer is returned unchanged, as in the GiftId version, so the caller
            // keeps its own view of the stack.
            return ptr_of_this_method;
        }

        /// <summary>
        /// CardTitle and the six string fields after it follow the same path as WindowRoot. Only
        /// the field named in each cast differs.
        /// </summary>
        static object get_CardTitle_2(ref object o)
        {
            return ((global::Fish.Config.CfgGiftMallGift.GiftInfo)o).CardTitle;
        }

        static StackObject* CopyToStack_CardTitle_2(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgGiftMallGift.GiftInfo)o).CardTitle;
            // The returned pointer is the slot after the pushed one. A caller pushing several
            // values chains these returned pointers.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_CardTitle_2(ref object o, object v)
        {
            ((global::Fish.Config.CfgGiftMallGift.GiftInfo)o).CardTitle = (System.String)v;
        }

        /// <summary>
        /// The slot at ptr_of_this_method is read but never cleared or popped here.
        /// </summary>
        static StackObject* AssignFromStack_CardTitle_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            Enviorment.AppDomain __domain = __intp.AppDomain;
            var @CardTitle = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgGiftMallGift.GiftInfo)o).CardTitle = @CardTitle;
            return ptr_of_this_method;
        }

        static object get_SubTitle_3(ref object o)
        {
            return ((global::Fish.Config.CfgGiftMallGift.GiftInfo)o).SubTitle;
        }

        static StackObject* CopyToStack_SubTitle_3(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgGiftMallGift.GiftInfo)o).SubTitle;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_SubTitle_3(ref object o, object v)
        {
            ((global::Fish.Config.CfgGiftMallGift.GiftInfo)o).SubTitle = (System.String)v;
        }

        static StackObject* AssignFromStack_SubTitle_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            Enviorment.AppDomain __domain = __intp.AppDomain;
            var @SubTitle = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgGiftMallGift.GiftInfo)o).SubTitle = @SubTitle;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Through the object getter, the string comes back as an object. The caller must cast it
        /// back to read it as a string.
        /// </summary>
        static object get_Slogan_4(ref object o)
        {
            return ((global::Fish.Config.CfgGiftMallGift.GiftInfo)o).Slogan;
        }

        static StackObject* CopyToStack_Slogan_4(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgGiftMallGift.GiftInfo)o).Slogan;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_Slogan_4(ref object o, object v)
        {
            ((global::Fish.Config.CfgGiftMallGift.GiftInfo)o).Slogan = (System.String)v;
        }

        /// <summary>
        /// Assignment replaces the reference stored in the field; the string it pointed to before
        /// is not modified.
        /// </summary>
        static StackObject* AssignFromStack_Slogan_4(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            Enviorment.AppDomain __domain = __intp.AppDomain;
            var @Slogan = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgGiftMallGift.GiftInfo)o).Slogan = @Slogan;
            return ptr_of_this_method;
        }

        static object get_CardBg_5(ref object o)
        {
            return ((global::Fish.Config.CfgGiftMallGift.GiftInfo)o).CardBg;
        }

        static StackObject* CopyToStack_CardBg_5(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgGiftMallGift.GiftInfo)o).CardBg;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_CardBg_5(ref object o, object v)
        {
            ((global::Fish.Config.CfgGiftMallGift.GiftInfo)o).CardBg = (System.String)v;
        }

        static StackObject* AssignFromStack_CardBg_5(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            Enviorment.AppDomain __domain = __intp.AppDomain;
            var @CardBg = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgGiftMallGift.GiftInfo)o).CardBg = @CardBg;
            return ptr_of_this_method;
        }

        /// <summary>
        /// The field is spelled CardDisPlay with a capital P, and GetField in Register matches that
        /// exact spelling.
        /// </summary>
        static object get_CardDisPlay_6(ref object o)
        {
            return ((global::Fish.Config.CfgGiftMallGift.GiftInfo)o).CardDisPlay;
        }

        static StackObject* CopyToStack_CardDisPlay_6(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgGiftMallGift.GiftInfo)o).CardDisPlay;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_CardDisPlay_6(ref object o, object v)
        {
            ((global::Fish.Config.CfgGiftMallGift.GiftInfo)o).CardDisPlay = (System.String)v;
        }

        static StackObject* AssignFromStack_CardDisPlay_6(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            Enviorment.AppDomain __domain = __intp.AppDomain;
            var @CardDisPlay = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgGiftMallGift.GiftInfo)o).CardDisPlay = @CardDisPlay;
            return ptr_of_this_method;
        }

        /// <summary>
        /// WindowName and WindowRoot are separate string fields, each with its own four delegates
        /// and its own registration block.
        /// </summary>
        static object get_WindowName_7(ref object o)
        {
            return ((global::Fish.Config.CfgGiftMallGift.GiftInfo)o).WindowName;
        }

        static StackObject* CopyToStack_WindowName_7(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgGiftMallGift.GiftInfo)o).WindowName;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_WindowName_7(ref object o, object v)
        {
            ((global::Fish.Config.CfgGiftMallGift.GiftInfo)o).WindowName = (System.String)v;
        }

        static StackObject* AssignFromStack_WindowName_7(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            Enviorment.AppDomain __domain = __intp.AppDomain;
            var @WindowName = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgGiftMallGift.GiftInfo)o).WindowName = @WindowName;
            return ptr_of_this_method;
        }

        static object get_CardName_8(ref object o)
        {
            return ((global::Fish.Config.CfgGiftMallGift.GiftInfo)o).CardName;
        }

        static StackObject* CopyToStack_CardName_8(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgGiftMallGift.GiftInfo)o).CardName;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_CardName_8(ref object o, object v)
        {
            ((global::Fish.Config.CfgGiftMallGift.GiftInfo)o).CardName = (System.String)v;
        }

        /// <summary>
        /// As with each string setter, the value is converted and cast before it is assigned to the
        /// field.
        /// </summary>
        static StackObject* AssignFromStack_CardName_8(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            Enviorment.AppDomain __domain = __intp.AppDomain;
            var @CardName = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgGiftMallGift.GiftInfo)o).CardName = @CardName;
            return ptr_of_this_method;
        }



    }
}
