/*
 * Lets ILRuntime-interpreted code read and write the nine public fields of
 * Fish.Config.CfgSkinCannon.Table through plain delegates registered with the AppDomain. Register
 * looks up each field by name and attaches four delegates to it. The get/set pair works with boxed
 * objects. The CopyToStack/AssignFromStack pair works directly on the interpreter's StackObject
 * slots. Boolean fields travel on the stack as Integer slots holding 1 or 0, int fields as their
 * raw Integer value, and the two List<int> fields as object references kept in the managed object
 * stack __mStack.
 */
using System;
using System.Collections.Generic;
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
    /// Holds only static members, and nothing here keeps state between calls; unsafe is required
    /// because the stack delegates take and return StackObject pointers.
    /// </summary>
    unsafe class Fish_Config_Binding_CfgSkinCannon_Binding_Table_Binding
    {
        /// <summary>
        /// Must run against the AppDomain before interpreted code touches these fields; each field
        /// gets a getter, a setter and a stack binding, in the same order for all nine fields.
        /// </summary>
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly limits the lookup to fields declared on Table itself, so a field
            // inherited from a base type would not be found by these names.
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            Type type = typeof(Fish.Config.CfgSkinCannon.Table);
            FieldInfo field;
            // The numeric suffix on each delegate name only keeps the names distinct per field;
            // the field variable is reused for every lookup.
            field = type.GetField("hideFuryEffect", flag);
            app.RegisterCLRFieldGetter(field, get_hideFuryEffect_0);
            app.RegisterCLRFieldSetter(field, set_hideFuryEffect_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_hideFuryEffect_0, AssignFromStack_hideFuryEffect_0);
            field = type.GetField("isShowSpecialEffect", flag);
            app.RegisterCLRFieldGetter(field, get_isShowSpecialEffect_1);
            app.RegisterCLRFieldSetter(field, set_isShowSpecialEffect_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_isShowSpecialEffect_1, AssignFromStack_isShowSpecialEffect_1);
            field = type.GetField("AttackFrameList", flag);
            app.RegisterCLRFieldGetter(field, get_AttackFrameList_2);
            app.RegisterCLRFieldSetter(field, set_AttackFrameList_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_AttackFrameList_2, AssignFromStack_AttackFrameList_2);
            field = type.GetField("BufferFrameList", flag);
            app.RegisterCLRFieldGetter(field, get_BufferFrameList_3);
            app.RegisterCLRFieldSetter(field, set_BufferFrameList_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_BufferFrameList_3, AssignFromStack_BufferFrameList_3);
            field = type.GetField("NormalFireMode", flag);
            app.RegisterCLRFieldGetter(field, get_NormalFireMode_4);
            app.RegisterCLRFieldSetter(field, set_NormalFireMode_4);
            app.RegisterCLRFieldBinding(field, CopyToStack_NormalFireMode_4, AssignFromStack_NormalFireMode_4);
            field = type.GetField("AudioType", flag);
            app.RegisterCLRFieldGetter(field, get_AudioType_5);
            app.RegisterCLRFieldSetter(field, set_AudioType_5);
            app.RegisterCLRFieldBinding(field, CopyToStack_AudioType_5, AssignFromStack_AudioType_5);
            field = type.GetField("ShowNormalFireTime", flag);
            app.RegisterCLRFieldGetter(field, get_ShowNormalFireTime_6);
            app.RegisterCLRFieldSetter(field, set_ShowNormalFireTime_6);
            app.RegisterCLRFieldBinding(field, CopyToStack_ShowNormalFireTime_6, AssignFromStack_ShowNormalFireTime_6);
            field = type.GetField("IsRotateNet", flag);
            app.RegisterCLRFieldGetter(field, get_IsRotateNet_7);
            app.RegisterCLRFieldSetter(field, set_IsRotateNet_7);
            app.RegisterCLRFieldBinding(field, CopyToStack_IsRotateNet_7, AssignFromStack_IsRotateNet_7);
            field = type.GetField("IsHideGunBase", flag);
            app.RegisterCLRFieldGetter(field, get_IsHideGunBase_8);
            app.RegisterCLRFieldSetter(field, set_IsHideGunBase_8);
            app.RegisterCLRFieldBinding(field, CopyToStack_IsHideGunBase_8, AssignFromStack_IsHideGunBase_8);
        }
        /// <summary>
        /// Boxing path: returns the bool as an object for callers that work with plain objects
        /// instead of stack slots.
        /// </summary>
        static object get_hideFuryEffect_0(ref object o)
        {
            return ((Fish.Config.CfgSkinCannon.Table)o).hideFuryEffect;
        }
        /// <summary>
        /// Writes the field into the slot at __ret and returns __ret + 1, the next free slot,
        /// because the value occupies exactly one slot.
        /// </summary>
        static StackObject* CopyToStack_hideFuryEffect_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgSkinCannon.Table)o).hideFuryEffect;
            __ret->ObjectType = ObjectTypes.Integer;
            // Bools are encoded as integers on the interpreter stack, so true becomes Value 1 and
            // false becomes Value 0.
            __ret->Value = result_of_this_method ? 1 : 0;
            return __ret + 1;
        }
        /// <summary>
        /// Unboxes v as a bool, so v must be a boxed Boolean; a null or differently typed object
        /// throws on the cast.
        /// </summary>
        static void set_hideFuryEffect_0(ref object o, object v)
        {
            ((Fish.Config.CfgSkinCannon.Table)o).hideFuryEffect = (System.Boolean)v;
        }
        /// <summary>
        /// Reads the value from the slot at ptr_of_this_method and returns that same pointer
        /// unchanged, leaving it to the caller to manage the stack position.
        /// </summary>
        static StackObject* AssignFromStack_hideFuryEffect_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Only a slot value of exactly 1 yields true; for example 1 gives true, while 0 or 2
            // gives false.
            var @hideFuryEffect = ptr_of_this_method->Value == 1;
            ((Fish.Config.CfgSkinCannon.Table)o).hideFuryEffect = hideFuryEffect;
            return ptr_of_this_method;
        }
        static object get_isShowSpecialEffect_1(ref object o)
        {
            return ((Fish.Config.CfgSkinCannon.Table)o).isShowSpecialEffect;
        }
        /// <summary>
        /// Same encoding as hideFuryEffect: one Integer slot, 1 for true and 0 for false, and the
        /// pointer returned is one past the written slot.
        /// </summary>
        static StackObject* CopyToStack_isShowSpecialEffect_1(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgSkinCannon.Table)o).isShowSpecialEffect;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method ? 1 : 0;
            return __ret + 1;
        }
        static void set_isShowSpecialEffect_1(ref object o, object v)
        {
            ((Fish.Config.CfgSkinCannon.Table)o).isShowSpecialEffect = (System.Boolean)v;
        }
        static StackObject* AssignFromStack_isShowSpecialEffect_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Decoded by comparing with 1, mirroring the 1/0 encoding used by
            // CopyToStack_isShowSpecialEffect_1.
            var @isShowSpecialEffect = ptr_of_this_method->Value == 1;
            ((Fish.Config.CfgSkinCannon.Table)o).isShowSpecialEffect = isShowSpecialEffect;
            return ptr_of_this_method;
        }
        static object get_AttackFrameList_2(ref object o)
        {
            return ((Fish.Config.CfgSkinCannon.Table)o).AttackFrameList;
        }
        /// <summary>
        /// The list is a reference type, so it is not stored inline in the slot;
        /// ILIntepreter.PushObject records the reference through __mStack and returns the pointer
        /// after the pushed slot.
        /// </summary>
        static StackObject* CopyToStack_AttackFrameList_2(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgSkinCannon.Table)o).AttackFrameList;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// Reference cast, so a null v simply clears the field, while an object that is not a
        /// List&lt;int&gt; throws.
        /// </summary>
        static void set_AttackFrameList_2(ref object o, object v)
        {
            ((Fish.Config.CfgSkinCannon.Table)o).AttackFrameList = (System.Collections.Generic.List<System.Int32>)v;
        }
        static StackObject* AssignFromStack_AttackFrameList_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // StackObject.ToObject turns the slot back into the object it refers to, using the
            // domain and __mStack; CheckCLRTypes adjusts that object for the List<int> target
            // before the cast.
            var @AttackFrameList = (System.Collections.Generic.List<System.Int32>)typeof(System.Collections.Generic.List<System.Int32>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.Config.CfgSkinCannon.Table)o).AttackFrameList = AttackFrameList;
            return ptr_of_this_method;
        }
        static object get_BufferFrameList_3(ref object o)
        {
            return ((Fish.Config.CfgSkinCannon.Table)o).BufferFrameList;
        }
        static StackObject* CopyToStack_BufferFrameList_3(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgSkinCannon.Table)o).BufferFrameList;
            // Same object-reference path as AttackFrameList: the list reference goes through
            // PushObject instead of being written into Value.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_BufferFrameList_3(ref object o, object v)
        {
            ((Fish.Config.CfgSkinCannon.Table)o).BufferFrameList = (System.Collections.Generic.List<System.Int32>)v;
        }
        static StackObject* AssignFromStack_BufferFrameList_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Decoded exactly like AttackFrameList: the slot is resolved to an object, checked
            // against List<int>, then cast and stored.
            var @BufferFrameList = (System.Collections.Generic.List<System.Int32>)typeof(System.Collections.Generic.List<System.Int32>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.Config.CfgSkinCannon.Table)o).BufferFrameList = BufferFrameList;
            return ptr_of_this_method;
        }
        static object get_NormalFireMode_4(ref object o)
        {
            return ((Fish.Config.CfgSkinCannon.Table)o).NormalFireMode;
        }
        /// <summary>
        /// An int fits the Integer slot directly, so unlike the bool fields no 1/0 mapping is
        /// applied; for example 3 is written as Value 3.
        /// </summary>
        static StackObject* CopyToStack_NormalFireMode_4(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgSkinCannon.Table)o).NormalFireMode;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
        static void set_NormalFireMode_4(ref object o, object v)
        {
            ((Fish.Config.CfgSkinCannon.Table)o).NormalFireMode = (System.Int32)v;
        }
        static StackObject* AssignFromStack_NormalFireMode_4(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The slot's Value is stored as-is, the inverse of CopyToStack_NormalFireMode_4.
            var @NormalFireMode = ptr_of_this_method->Value;
            ((Fish.Config.CfgSkinCannon.Table)o).NormalFireMode = NormalFireMode;
            return ptr_of_this_method;
        }
        static object get_AudioType_5(ref object o)
        {
            return ((Fish.Config.CfgSkinCannon.Table)o).AudioType;
        }
        /// <summary>
        /// Same raw Integer encoding as NormalFireMode, one slot wide.
        /// </summary>
        static StackObject* CopyToStack_AudioType_5(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgSkinCannon.Table)o).AudioType;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
        static void set_AudioType_5(ref object o, object v)
        {
            ((Fish.Config.CfgSkinCannon.Table)o).AudioType = (System.Int32)v;
        }
        static StackObject* AssignFromStack_AudioType_5(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Copied straight from the slot, matching the raw encoding of CopyToStack_AudioType_5.
            var @AudioType = ptr_of_this_method->Value;
            ((Fish.Config.CfgSkinCannon.Table)o).AudioType = AudioType;
            return ptr_of_this_method;
        }
        static object get_ShowNormalFireTime_6(ref object o)
        {
            return ((Fish.Config.CfgSkinCannon.Table)o).ShowNormalFireTime;
        }
        /// <summary>
        /// Raw int in one Integer slot, like the other int fields of this table.
        /// </summary>
        static StackObject* CopyToStack_ShowNormalFireTime_6(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgSkinCannon.Table)o).ShowNormalFireTime;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
        static void set_ShowNormalFireTime_6(ref object o, object v)
        {
            ((Fish.Config.CfgSkinCannon.Table)o).ShowNormalFireTime = (System.Int32)v;
        }
        /// <summary>
        /// Reads the raw int from the slot and returns the unchanged pointer, like the other
        /// AssignFromStack delegates.
        /// </summary>
        static StackObject* AssignFromStack_ShowNormalFireTime_6(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var @ShowNormalFireTime = ptr_of_this_method->Value;
            ((Fish.Config.CfgSkinCannon.Table)o).ShowNormalFireTime = ShowNormalFireTime;
            return ptr_of_this_method;
        }
        static object get_IsRotateNet_7(ref object o)
        {
            return ((Fish.Config.CfgSkinCannon.Table)o).IsRotateNet;
        }
        /// <summary>
        /// Bool field, so it uses the 1/0 Integer encoding shared by hideFuryEffect and
        /// isShowSpecialEffect.
        /// </summary>
        static StackObject* CopyToStack_IsRotateNet_7(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgSkinCannon.Table)o).IsRotateNet;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method ? 1 : 0;
            return __ret + 1;
        }
        static void set_IsRotateNet_7(ref object o, object v)
        {
            ((Fish.Config.CfgSkinCannon.Table)o).IsRotateNet = (System.Boolean)v;
        }
        /// <summary>
        /// Any slot value other than 1 leaves IsRotateNet false.
        /// </summary>
        static StackObject* AssignFromStack_IsRotateNet_7(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var @IsRotateNet = ptr_of_this_method->Value == 1;
            ((Fish.Config.CfgSkinCannon.Table)o).IsRotateNet = IsRotateNet;
            return ptr_of_this_method;
        }
        static object get_IsHideGunBase_8(ref object o)
        {
            return ((Fish.Config.CfgSkinCannon.Table)o).IsHideGunBase;
        }
        /// <summary>
        /// Last of the four bool fields; encoded as Value 1 for true and 0 for false.
        /// </summary>
        static StackObject* CopyToStack_IsHideGunBase_8(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgSkinCannon.Table)o).IsHideGunBase;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method ? 1 : 0;
            return __ret + 1;
        }
        static void set_IsHideGunBase_8(ref object o, object v)
        {
            ((Fish.Config.CfgSkinCannon.Table)o).IsHideGunBase = (System.Boolean)v;
        }
        /// <summary>
        /// Decoded by comparing with 1, so the round trip with CopyToStack_IsHideGunBase_8
        /// preserves the value.
        /// </summary>
        static StackObject* AssignFromStack_IsHideGunBase_8(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var @IsHideGunBase = ptr_of_this_method->Value == 1;
            ((Fish.Config.CfgSkinCannon.Table)o).IsHideGunBase = IsHideGunBase;
            return ptr_of_this_method;
        }
    }
}
