/*
 * Lets interpreted ILRuntime code read and write six fields of ZhanShenGiftTable directly instead
 * of going through reflection. Register looks up each field by name and gives the AppDomain two
 * pairs of delegates for it. One pair is a boxed getter and setter that work on plain objects. The
 * other pair moves the value between the field and a raw interpreter stack slot. Four of the
 * fields are strings and two are List<float>, and every accessor casts its receiver to
 * ZhanShenGiftTable before touching the field. Register must be called on the AppDomain for any of
 * these delegates to be known to it.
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
    /// Marked unsafe because the stack delegates take and return raw StackObject pointers into the
    /// interpreter's evaluation stack.
    /// </summary>
    unsafe class Fish_Config_Binding_CfgZhanShenGift2_Binding_ZhanShenGiftTable_Binding
    {
        /// <summary>
        /// For each field, one FieldInfo is looked up and its getter, setter and stack binding are
        /// registered against it. The _0 to _5 suffixes only keep the delegate names apart within
        /// this class.
        /// </summary>
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // Public with DeclaredOnly means only public fields declared on ZhanShenGiftTable
            // itself are found, and GetField returns null for an inherited or non-public field.
            // Static and Instance together let the same flags match either kind of field.
            System.Reflection.BindingFlags flag = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly;
            Type type = typeof(global::Fish.Config.CfgZhanShenGift2.ZhanShenGiftTable);
            FieldInfo field;


            // The three registrations for HeroName share one FieldInfo, so the boxed path and the
            // stack path both reach the same field.
            field = type.GetField("HeroName", flag);
            app.RegisterCLRFieldGetter(field, get_HeroName_0);
            app.RegisterCLRFieldSetter(field, set_HeroName_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_HeroName_0, AssignFromStack_HeroName_0);
            // Each block reuses the single field variable, so its three Register calls must stay
            // directly after their own GetField.
            field = type.GetField("SuiPianName", flag);
            app.RegisterCLRFieldGetter(field, get_SuiPianName_1);
            app.RegisterCLRFieldSetter(field, set_SuiPianName_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_SuiPianName_1, AssignFromStack_SuiPianName_1);
            field = type.GetField("HeroNameAtlas", flag);
            app.RegisterCLRFieldGetter(field, get_HeroNameAtlas_2);
            app.RegisterCLRFieldSetter(field, set_HeroNameAtlas_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_HeroNameAtlas_2, AssignFromStack_HeroNameAtlas_2);
            // HeroLiHuiAtlasPos and HeroNameAtlasPos hold List<float>. Only the list reference
            // passes through these bindings, so interpreted and CLR code share one list, and a
            // change to its items is seen on both sides.
            field = type.GetField("HeroLiHuiAtlasPos", flag);
            app.RegisterCLRFieldGetter(field, get_HeroLiHuiAtlasPos_3);
            app.RegisterCLRFieldSetter(field, set_HeroLiHuiAtlasPos_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_HeroLiHuiAtlasPos_3, AssignFromStack_HeroLiHuiAtlasPos_3);
            field = type.GetField("HeroNameAtlasPos", flag);
            app.RegisterCLRFieldGetter(field, get_HeroNameAtlasPos_4);
            app.RegisterCLRFieldSetter(field, set_HeroNameAtlasPos_4);
            app.RegisterCLRFieldBinding(field, CopyToStack_HeroNameAtlasPos_4, AssignFromStack_HeroNameAtlasPos_4);
            field = type.GetField("HeroLiHuiEffectName", flag);
            app.RegisterCLRFieldGetter(field, get_HeroLiHuiEffectName_5);
            app.RegisterCLRFieldSetter(field, set_HeroLiHuiEffectName_5);
            app.RegisterCLRFieldBinding(field, CopyToStack_HeroLiHuiEffectName_5, AssignFromStack_HeroLiHuiEffectName_5);


        }



        /// <summary>
        /// Boxed read. If o is not a ZhanShenGiftTable the cast throws InvalidCastException, and if
        /// o is null reading the field throws NullReferenceException.
        /// </summary>
        static object get_HeroName_0(ref object o)
        {
            return ((global::Fish.Config.CfgZhanShenGift2.ZhanShenGiftTable)o).HeroName;
        }


        /// <summary>
        /// Reads the field and pushes it at __ret. __mStack is passed along because object values
        /// are held in that managed list rather than in the raw slot. The pointer PushObject
        /// returns is handed back for the interpreter to continue from.
        /// </summary>
        static StackObject* CopyToStack_HeroName_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgZhanShenGift2.ZhanShenGiftTable)o).HeroName;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }


        /// <summary>
        /// Boxed write. v is cast straight to string, so null is stored as null and a value of any
        /// other type throws InvalidCastException.
        /// </summary>
        static void set_HeroName_0(ref object o, object v)
        {
            ((global::Fish.Config.CfgZhanShenGift2.ZhanShenGiftTable)o).HeroName = (System.String)v;
        }


        /// <summary>
        /// Reads the object in the slot at ptr_of_this_method through the AppDomain and runs it
        /// through CheckCLRTypes for string before the cast and the store. The slot pointer is
        /// returned unchanged, which leaves popping the slot to the interpreter.
        /// </summary>
        static StackObject* AssignFromStack_HeroName_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @HeroName = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgZhanShenGift2.ZhanShenGiftTable)o).HeroName = @HeroName;
            return ptr_of_this_method;
        }
        /// <summary>
        /// Same boxed read as HeroName, applied to SuiPianName, with the same failures for a null
        /// or wrongly typed o.
        /// </summary>
        static object get_SuiPianName_1(ref object o)
        {
            return ((global::Fish.Config.CfgZhanShenGift2.ZhanShenGiftTable)o).SuiPianName;
        }


        /// <summary>
        /// Pushes SuiPianName at __ret in the same way as the HeroName stack read.
        /// </summary>
        static StackObject* CopyToStack_SuiPianName_1(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgZhanShenGift2.ZhanShenGiftTable)o).SuiPianName;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }


        static void set_SuiPianName_1(ref object o, object v)
        {
            ((global::Fish.Config.CfgZhanShenGift2.ZhanShenGiftTable)o).SuiPianName = (System.String)v;
        }


        /// <summary>
        /// Same slot-to-field path as HeroName: convert with CheckCLRTypes, cast to string, store,
        /// and return the slot pointer unchanged.
        /// </summary>
        static StackObject* AssignFromStack_SuiPianName_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @SuiPianName = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgZhanShenGift2.ZhanShenGiftTable)o).SuiPianName = @SuiPianName;
            return ptr_of_this_method;
        }
        /// <summary>
        /// Boxed read of HeroNameAtlas; o must be a non-null ZhanShenGiftTable.
        /// </summary>
        static object get_HeroNameAtlas_2(ref object o)
        {
            return ((global::Fish.Config.CfgZhanShenGift2.ZhanShenGiftTable)o).HeroNameAtlas;
        }


        static StackObject* CopyToStack_HeroNameAtlas_2(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgZhanShenGift2.ZhanShenGiftTable)o).HeroNameAtlas;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }


        static void set_HeroNameAtlas_2(ref object o, object v)
        {
            ((global::Fish.Config.CfgZhanShenGift2.ZhanShenGiftTable)o).HeroNameAtlas = (System.String)v;
        }


        /// <summary>
        /// Converts the slot value for string, stores it in HeroNameAtlas, and leaves the stack
        /// pointer where it was.
        /// </summary>
        static StackObject* AssignFromStack_HeroNameAtlas_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @HeroNameAtlas = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgZhanShenGift2.ZhanShenGiftTable)o).HeroNameAtlas = @HeroNameAtlas;
            return ptr_of_this_method;
        }
        /// <summary>
        /// Returns the List&lt;float&gt; reference itself, so a caller that edits it edits the
        /// table's list.
        /// </summary>
        static object get_HeroLiHuiAtlasPos_3(ref object o)
        {
            return ((global::Fish.Config.CfgZhanShenGift2.ZhanShenGiftTable)o).HeroLiHuiAtlasPos;
        }


        static StackObject* CopyToStack_HeroLiHuiAtlasPos_3(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgZhanShenGift2.ZhanShenGiftTable)o).HeroLiHuiAtlasPos;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }


        /// <summary>
        /// The list is cast and stored as a reference, not copied. A value of another list element
        /// type throws InvalidCastException, and null clears the field.
        /// </summary>
        static void set_HeroLiHuiAtlasPos_3(ref object o, object v)
        {
            ((global::Fish.Config.CfgZhanShenGift2.ZhanShenGiftTable)o).HeroLiHuiAtlasPos = (System.Collections.Generic.List<System.Single>)v;
        }


        /// <summary>
        /// CheckCLRTypes is given List&lt;float&gt; as its target type. The following cast still
        /// throws if the slot held any other kind of object.
        /// </summary>
        static StackObject* AssignFromStack_HeroLiHuiAtlasPos_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Collections.Generic.List<System.Single> @HeroLiHuiAtlasPos = (System.Collections.Generic.List<System.Single>)typeof(System.Collections.Generic.List<System.Single>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgZhanShenGift2.ZhanShenGiftTable)o).HeroLiHuiAtlasPos = @HeroLiHuiAtlasPos;
            return ptr_of_this_method;
        }
        /// <summary>
        /// Boxed read of HeroNameAtlasPos, which shares its list with the caller in the same way as
        /// HeroLiHuiAtlasPos.
        /// </summary>
        static object get_HeroNameAtlasPos_4(ref object o)
        {
            return ((global::Fish.Config.CfgZhanShenGift2.ZhanShenGiftTable)o).HeroNameAtlasPos;
        }


        static StackObject* CopyToStack_HeroNameAtlasPos_4(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgZhanShenGift2.ZhanShenGiftTable)o).HeroNameAtlasPos;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }


        static void set_HeroNameAtlasPos_4(ref object o, object v)
        {
            ((global::Fish.Config.CfgZhanShenGift2.ZhanShenGiftTable)o).HeroNameAtlasPos = (System.Collections.Generic.List<System.Single>)v;
        }


        /// <summary>
        /// Same list assignment as HeroLiHuiAtlasPos, so afterwards the table and the interpreted
        /// side hold the same List&lt;float&gt;.
        /// </summary>
        static StackObject* AssignFromStack_HeroNameAtlasPos_4(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Collections.Generic.List<System.Single> @HeroNameAtlasPos = (System.Collections.Generic.List<System.Single>)typeof(System.Collections.Generic.List<System.Single>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgZhanShenGift2.ZhanShenGiftTable)o).HeroNameAtlasPos = @HeroNameAtlasPos;
            return ptr_of_this_method;
        }
        /// <summary>
        /// Boxed read of the string HeroLiHuiEffectName, the last of the six registered fields.
        /// </summary>
        static object get_HeroLiHuiEffectName_5(ref object o)
        {
            return ((global::Fish.Config.CfgZhanShenGift2.ZhanShenGiftTable)o).HeroLiHuiEffectName;
        }


        static StackObject* CopyToStack_HeroLiHuiEffectName_5(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgZhanShenGift2.ZhanShenGiftTable)o).HeroLiHuiEffectName;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }


        static void set_HeroLiHuiEffectName_5(ref object o, object v)
        {
            ((global::Fish.Config.CfgZhanShenGift2.ZhanShenGiftTable)o).HeroLiHuiEffectName = (System.String)v;
        }


        /// <summary>
        /// Converts the slot value for string, stores it in HeroLiHuiEffectName, and returns the
        /// slot pointer unchanged.
        /// </summary>
        static StackObject* AssignFromStack_HeroLiHuiEffectName_5(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @HeroLiHuiEffectName = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgZhanShenGift2.ZhanShenGiftTable)o).HeroLiHuiEffectName = @HeroLiHuiEffectName;
            return ptr_of_this_method;
        }


    }
}
