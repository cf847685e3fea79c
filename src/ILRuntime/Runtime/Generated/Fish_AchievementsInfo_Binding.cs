/*
 * Registers fast field accessors for Fish.AchievementsInfo with an ILRuntime AppDomain, so
 * interpreted code can read and write its public fields without reflection on every access.
 * Register looks up each field by name once, then gives the AppDomain a boxing getter and setter
 * over object, plus a CopyToStack/AssignFromStack pair that moves the value directly between the
 * field and an interpreter StackObject slot. String fields go through the managed object stack,
 * and int fields are written into the slot's Value tagged ObjectTypes.Integer. Vector3 fields use
 * the Vector3 value-type binder when CLRBindings holds one and fall back to boxing when it does
 * not. Nothing is bound until Register is called on the AppDomain.
 */
using System;
using System.Reflection;
using ILRuntime.CLR.Utils;
using ILRuntime.Other;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class Fish_AchievementsInfo_Binding
    {
        /// <summary>
        /// Called once per AppDomain. It does sixteen GetField lookups, each followed by the same
        /// three registrations (getter, setter, stack binding), so every later field access from
        /// interpreted code goes through the static methods below instead of reflection.
        /// </summary>
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly limits the lookup to fields declared on AchievementsInfo itself, so a
            // field inherited from a base class is not matched. Reflection's GetField returns null
            // for any name it cannot match under these flags.
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            Type type = typeof(Fish.AchievementsInfo);
            
            // One variable is reused for every lookup, so each group of three registrations must
            // come directly after its own GetField call, or it would bind the previous field.
            FieldInfo field;
            
            // The numeric suffix (_0 to _15) ties each field name to its set of four static
            // methods. Adding a field takes a new GetField, three registrations, and methods with
            // a fresh suffix.
            field = type.GetField("SubTitle", flag);
            app.RegisterCLRFieldGetter(field, get_SubTitle_0);
            app.RegisterCLRFieldSetter(field, set_SubTitle_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_SubTitle_0, AssignFromStack_SubTitle_0);
            field = type.GetField("BossDesc", flag);
            app.RegisterCLRFieldGetter(field, get_BossDesc_1);
            app.RegisterCLRFieldSetter(field, set_BossDesc_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_BossDesc_1, AssignFromStack_BossDesc_1);
            field = type.GetField("AtlasName", flag);
            app.RegisterCLRFieldGetter(field, get_AtlasName_2);
            app.RegisterCLRFieldSetter(field, set_AtlasName_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_AtlasName_2, AssignFromStack_AtlasName_2);
            field = type.GetField("CardName", flag);
            app.RegisterCLRFieldGetter(field, get_CardName_3);
            app.RegisterCLRFieldSetter(field, set_CardName_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_CardName_3, AssignFromStack_CardName_3);
            // BossPos and BossScale are UnityEngine.Vector3 fields. Their stack methods branch on
            // whether a Vector3 binder is present, unlike the string and int fields.
            field = type.GetField("BossPos", flag);
            app.RegisterCLRFieldGetter(field, get_BossPos_4);
            app.RegisterCLRFieldSetter(field, set_BossPos_4);
            app.RegisterCLRFieldBinding(field, CopyToStack_BossPos_4, AssignFromStack_BossPos_4);
            field = type.GetField("BossScale", flag);
            app.RegisterCLRFieldGetter(field, get_BossScale_5);
            app.RegisterCLRFieldSetter(field, set_BossScale_5);
            app.RegisterCLRFieldBinding(field, CopyToStack_BossScale_5, AssignFromStack_BossScale_5);
            field = type.GetField("BossDropItem1", flag);
            app.RegisterCLRFieldGetter(field, get_BossDropItem1_6);
            app.RegisterCLRFieldSetter(field, set_BossDropItem1_6);
            app.RegisterCLRFieldBinding(field, CopyToStack_BossDropItem1_6, AssignFromStack_BossDropItem1_6);
            field = type.GetField("BossDropItem2", flag);
            app.RegisterCLRFieldGetter(field, get_BossDropItem2_7);
            app.RegisterCLRFieldSetter(field, set_BossDropItem2_7);
            app.RegisterCLRFieldBinding(field, CopyToStack_BossDropItem2_7, AssignFromStack_BossDropItem2_7);
            // Total is registered like the others, but its getter and setter work with
            // System.Int64 rather than Int32.
            field = type.GetField("Total", flag);
            app.RegisterCLRFieldGetter(field, get_Total_8);
            app.RegisterCLRFieldSetter(field, set_Total_8);
            app.RegisterCLRFieldBinding(field, CopyToStack_Total_8, AssignFromStack_Total_8);
            field = type.GetField("IsTransform", flag);
            app.RegisterCLRFieldGetter(field, get_IsTransform_9);
            app.RegisterCLRFieldSetter(field, set_IsTransform_9);
            app.RegisterCLRFieldBinding(field, CopyToStack_IsTransform_9, AssignFromStack_IsTransform_9);
            field = type.GetField("Des", flag);
            app.RegisterCLRFieldGetter(field, get_Des_10);
            app.RegisterCLRFieldSetter(field, set_Des_10);
            app.RegisterCLRFieldBinding(field, CopyToStack_Des_10, AssignFromStack_Des_10);
            field = type.GetField("Title", flag);
            app.RegisterCLRFieldGetter(field, get_Title_11);
            app.RegisterCLRFieldSetter(field, set_Title_11);
            app.RegisterCLRFieldBinding(field, CopyToStack_Title_11, AssignFromStack_Title_11);
            field = type.GetField("PointNum", flag);
            app.RegisterCLRFieldGetter(field, get_PointNum_12);
            app.RegisterCLRFieldSetter(field, set_PointNum_12);
            app.RegisterCLRFieldBinding(field, CopyToStack_PointNum_12, AssignFromStack_PointNum_12);
            field = type.GetField("ItemId", flag);
            app.RegisterCLRFieldGetter(field, get_ItemId_13);
            app.RegisterCLRFieldSetter(field, set_ItemId_13);
            app.RegisterCLRFieldBinding(field, CopyToStack_ItemId_13, AssignFromStack_ItemId_13);
            field = type.GetField("RewardCount", flag);
            app.RegisterCLRFieldGetter(field, get_RewardCount_14);
            app.RegisterCLRFieldSetter(field, set_RewardCount_14);
            app.RegisterCLRFieldBinding(field, CopyToStack_RewardCount_14, AssignFromStack_RewardCount_14);
            field = type.GetField("Secondary", flag);
            app.RegisterCLRFieldGetter(field, get_Secondary_15);
            app.RegisterCLRFieldSetter(field, set_Secondary_15);
            app.RegisterCLRFieldBinding(field, CopyToStack_Secondary_15, AssignFromStack_Secondary_15);
            
            
            
        }
        
        
        
        /// <summary>
        /// Returns the string reference as is. If o is not an AchievementsInfo the cast throws
        /// InvalidCastException, and if o is null, the field read throws NullReferenceException.
        /// </summary>
        static object get_SubTitle_0(ref object o)
        {
            return ((Fish.AchievementsInfo)o).SubTitle;
        }

        /// <summary>
        /// Strings are reference types, so the value is not stored inline in the slot. PushObject
        /// places it on the managed stack __mStack and returns the pointer the interpreter
        /// continues from.
        /// </summary>
        static StackObject* CopyToStack_SubTitle_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.AchievementsInfo)o).SubTitle;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// The assignment through the cast compiles only because AchievementsInfo is a reference
        /// type, so the write lands on the caller's own instance and o itself is never reassigned.
        /// A null v stores null, and any non-string v throws InvalidCastException.
        /// </summary>
        static void set_SubTitle_0(ref object o, object v)
        {
            ((Fish.AchievementsInfo)o).SubTitle = (System.String)v;
        }

        /// <summary>
        /// This is the write direction of the stack binding. The new value sits in the slot at
        /// ptr_of_this_method.
        /// </summary>
        static StackObject* AssignFromStack_SubTitle_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // StackObject.ToObject reads the slot, resolving a reference through __mStack.
            // CheckCLRTypes for System.String then adjusts that object before the final cast to
            // string.
            var @SubTitle = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.AchievementsInfo)o).SubTitle = @SubTitle;
            // Returns the same pointer it was given, not advanced. The field is the only thing
            // changed.
            return ptr_of_this_method;
        }

        /// <summary>
        /// Same pattern as SubTitle: a plain string read, throwing on a null or wrongly typed o.
        /// </summary>
        static object get_BossDesc_1(ref object o)
        {
            return ((Fish.AchievementsInfo)o).BossDesc;
        }

        /// <summary>
        /// Pushes the string through the managed stack, the same path as the other string fields.
        /// </summary>
        static StackObject* CopyToStack_BossDesc_1(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.AchievementsInfo)o).BossDesc;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Stores v cast to string. Null is accepted and a non-string throws.
        /// </summary>
        static void set_BossDesc_1(ref object o, object v)
        {
            ((Fish.AchievementsInfo)o).BossDesc = (System.String)v;
        }

        /// <summary>
        /// Reads the slot, converts it with CheckCLRTypes, then assigns. The pointer comes back
        /// unmoved.
        /// </summary>
        static StackObject* AssignFromStack_BossDesc_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var @BossDesc = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.AchievementsInfo)o).BossDesc = @BossDesc;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Returns the AtlasName reference with no copying or conversion.
        /// </summary>
        static object get_AtlasName_2(ref object o)
        {
            return ((Fish.AchievementsInfo)o).AtlasName;
        }

        /// <summary>
        /// Managed-stack push, as for every string field in this class.
        /// </summary>
        static StackObject* CopyToStack_AtlasName_2(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.AchievementsInfo)o).AtlasName;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Cast-and-store setter for the string field.
        /// </summary>
        static void set_AtlasName_2(ref object o, object v)
        {
            ((Fish.AchievementsInfo)o).AtlasName = (System.String)v;
        }

        /// <summary>
        /// Converts the slot contents to a string through CheckCLRTypes before writing the field.
        /// </summary>
        static StackObject* AssignFromStack_AtlasName_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var @AtlasName = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.AchievementsInfo)o).AtlasName = @AtlasName;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Plain getter for the CardName string.
        /// </summary>
        static object get_CardName_3(ref object o)
        {
            return ((Fish.AchievementsInfo)o).CardName;
        }

        /// <summary>
        /// The string is kept on __mStack, and PushObject returns the resulting stack pointer.
        /// </summary>
        static StackObject* CopyToStack_CardName_3(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.AchievementsInfo)o).CardName;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// A string or null is stored, and any other type throws on the cast.
        /// </summary>
        static void set_CardName_3(ref object o, object v)
        {
            ((Fish.AchievementsInfo)o).CardName = (System.String)v;
        }

        /// <summary>
        /// Same conversion path as the other string fields, returning the input pointer unchanged.
        /// </summary>
        static StackObject* AssignFromStack_CardName_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var @CardName = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.AchievementsInfo)o).CardName = @CardName;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Vector3 is a struct, so the returned object is a boxed copy. Changing it does not change
        /// the field.
        /// </summary>
        static object get_BossPos_4(ref object o)
        {
            return ((Fish.AchievementsInfo)o).BossPos;
        }

        /// <summary>
        /// The local holds a copy of the field's Vector3.
        /// </summary>
        static StackObject* CopyToStack_BossPos_4(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.AchievementsInfo)o).BossPos;
            // When a Vector3 binder is registered, the vector is written in the binder's own slot
            // form instead of being boxed onto __mStack.
            if (CLRBindings.s_UnityEngine_Vector3_Binding_Binder != null)
            {
                // The binder writes the value at __ret, and this method advances past it itself.
                CLRBindings.s_UnityEngine_Vector3_Binding_Binder.PushValue(ref result_of_this_method, __intp, __ret, __mStack);
                // Moves exactly one slot past the written value, for example from slot n to slot
                // n+1.
                return __ret + 1;
            }
            // With no binder, the vector is boxed and pushed like any object.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// This is an unboxing cast, so v must be a boxed Vector3. A null v throws
        /// NullReferenceException, and any other boxed type throws InvalidCastException.
        /// </summary>
        static void set_BossPos_4(ref object o, object v)
        {
            ((Fish.AchievementsInfo)o).BossPos = (UnityEngine.Vector3)v;
        }

        /// <summary>
        /// The write direction of the Vector3 binding mirrors CopyToStack_BossPos_4: it uses the
        /// binder when one exists and reads a boxed object otherwise.
        /// </summary>
        static StackObject* AssignFromStack_BossPos_4(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Starts as the zero vector, and both branches below overwrite it before the field is
            // assigned.
            UnityEngine.Vector3 @BossPos = new UnityEngine.Vector3();
            if (CLRBindings.s_UnityEngine_Vector3_Binding_Binder != null)
            {
                // The binder decodes the vector from the slot straight into the local by ref, with
                // no boxing.
                CLRBindings.s_UnityEngine_Vector3_Binding_Binder.ParseValue(ref @BossPos, __intp, ptr_of_this_method, __mStack, true);
            }
            else {
                // The fallback reads the slot as an object and passes TypeFlags.IsValueType so
                // CheckCLRTypes handles it as a value type before unboxing.
                @BossPos = (UnityEngine.Vector3)typeof(UnityEngine.Vector3).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), ILRuntime.CLR.Utils.Extensions.TypeFlags.IsValueType);
            }
            ((Fish.AchievementsInfo)o).BossPos = @BossPos;
            // The pointer is returned unchanged. Only BossPos is updated.
            return ptr_of_this_method;
        }

        /// <summary>
        /// Returns a boxed copy of the BossScale vector.
        /// </summary>
        static object get_BossScale_5(ref object o)
        {
            return ((Fish.AchievementsInfo)o).BossScale;
        }

        /// <summary>
        /// Same binder-or-box choice as BossPos, applied to BossScale.
        /// </summary>
        static StackObject* CopyToStack_BossScale_5(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.AchievementsInfo)o).BossScale;
            if (CLRBindings.s_UnityEngine_Vector3_Binding_Binder != null)
            {
                // The binder writes the vector into the slot at __ret.
                CLRBindings.s_UnityEngine_Vector3_Binding_Binder.PushValue(ref result_of_this_method, __intp, __ret, __mStack);
                // Skips exactly one slot past the binder-written value.
                return __ret + 1;
            }
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Unboxes v to Vector3. A null or differently typed box throws.
        /// </summary>
        static void set_BossScale_5(ref object o, object v)
        {
            ((Fish.AchievementsInfo)o).BossScale = (UnityEngine.Vector3)v;
        }

        /// <summary>
        /// Decodes the new scale either through the binder or through the boxed fallback, then
        /// stores it.
        /// </summary>
        static StackObject* AssignFromStack_BossScale_5(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Zero vector placeholder, replaced by whichever branch runs.
            UnityEngine.Vector3 @BossScale = new UnityEngine.Vector3();
            if (CLRBindings.s_UnityEngine_Vector3_Binding_Binder != null)
            {
                CLRBindings.s_UnityEngine_Vector3_Binding_Binder.ParseValue(ref @BossScale, __intp, ptr_of_this_method, __mStack, true);
            }
            else {
                // Used only when CLRBindings has no Vector3 binder.
                @BossScale = (UnityEngine.Vector3)typeof(UnityEngine.Vector3).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), ILRuntime.CLR.Utils.Extensions.TypeFlags.IsValueType);
            }
            ((Fish.AchievementsInfo)o).BossScale = @BossScale;
            // Returns the slot pointer it received.
            return ptr_of_this_method;
        }

        /// <summary>
        /// Boxes the int field into a new object on each call.
        /// </summary>
        static object get_BossDropItem1_6(ref object o)
        {
            return ((Fish.AchievementsInfo)o).BossDropItem1;
        }

        static StackObject* CopyToStack_BossDropItem1_6(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            // An int fits in the slot itself, so there is no managed-stack work and no PushObject
            // call.
            var result_of_this_method = ((Fish.AchievementsInfo)o).BossDropItem1;
            // The slot is tagged as Integer so the interpreter reads Value as an int. For example,
            // a value of 1003 leaves ObjectType Integer and Value 1003.
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            // Returns the next free slot, one past the written int.
            return __ret + 1;
        }

        /// <summary>
        /// Unboxing requires a boxed Int32 exactly. A boxed long or short throws
        /// InvalidCastException, even when the number would fit.
        /// </summary>
        static void set_BossDropItem1_6(ref object o, object v)
        {
            ((Fish.AchievementsInfo)o).BossDropItem1 = (System.Int32)v;
        }

        /// <summary>
        /// Reads the int straight from the slot's Value, with no call to ToObject or CheckCLRTypes.
        /// </summary>
        static StackObject* AssignFromStack_BossDropItem1_6(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The ObjectType of the slot is not checked. Whatever int is in Value is written to
            // the field.
            var @BossDropItem1 = ptr_of_this_method->Value;
            ((Fish.AchievementsInfo)o).BossDropItem1 = @BossDropItem1;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Returns BossDropItem2 boxed as an int.
        /// </summary>
        static object get_BossDropItem2_7(ref object o)
        {
            return ((Fish.AchievementsInfo)o).BossDropItem2;
        }

        /// <summary>
        /// Writes the int inline into the slot, the same way as BossDropItem1.
        /// </summary>
        static StackObject* CopyToStack_BossDropItem2_7(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.AchievementsInfo)o).BossDropItem2;
            // The Integer tag tells the interpreter how to read Value.
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            // One slot is consumed by the inline int.
            return __ret + 1;
        }

        /// <summary>
        /// v must be a boxed Int32. Other numeric boxes throw.
        /// </summary>
        static void set_BossDropItem2_7(ref object o, object v)
        {
            ((Fish.AchievementsInfo)o).BossDropItem2 = (System.Int32)v;
        }

        /// <summary>
        /// Assigns the slot's raw Value to the field and returns the unmoved pointer.
        /// </summary>
        static StackObject* AssignFromStack_BossDropItem2_7(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Taken straight from the slot, with no type check.
            var @BossDropItem2 = ptr_of_this_method->Value;
            ((Fish.AchievementsInfo)o).BossDropItem2 = @BossDropItem2;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Boxes the long value of Total.
        /// </summary>
        static object get_Total_8(ref object o)
        {
            return ((Fish.AchievementsInfo)o).Total;
        }

        /// <summary>
        /// Unboxing to Int64 fails on a boxed int: (object)5 throws InvalidCastException, while
        /// (object)5L is accepted.
        /// </summary>
        static void set_Total_8(ref object o, object v)
        {
            ((Fish.AchievementsInfo)o).Total = (System.Int64)v;
        }

        /// <summary>
        /// IsTransform is an Int32 field, as the Int32 setter cast shows, not a bool. The getter
        /// boxes that int.
        /// </summary>
        static object get_IsTransform_9(ref object o)
        {
            return ((Fish.AchievementsInfo)o).IsTransform;
        }

        /// <summary>
        /// Inline int write, so any stored number (for example 2) is passed through as is.
        /// </summary>
        static StackObject* CopyToStack_IsTransform_9(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.AchievementsInfo)o).IsTransform;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            // Advances one slot past the written int.
            return __ret + 1;
        }

        /// <summary>
        /// Requires a boxed Int32, so a boxed bool throws InvalidCastException.
        /// </summary>
        static void set_IsTransform_9(ref object o, object v)
        {
            ((Fish.AchievementsInfo)o).IsTransform = (System.Int32)v;
        }

        /// <summary>
        /// The int in the slot is written as is, with no mapping to 0 or 1.
        /// </summary>
        static StackObject* AssignFromStack_IsTransform_9(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var @IsTransform = ptr_of_this_method->Value;
            ((Fish.AchievementsInfo)o).IsTransform = @IsTransform;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Returns the Des string reference.
        /// </summary>
        static object get_Des_10(ref object o)
        {
            return ((Fish.AchievementsInfo)o).Des;
        }

        /// <summary>
        /// String path: the value goes onto __mStack through PushObject.
        /// </summary>
        static StackObject* CopyToStack_Des_10(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.AchievementsInfo)o).Des;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Stores the cast string. A non-string v throws.
        /// </summary>
        static void set_Des_10(ref object o, object v)
        {
            ((Fish.AchievementsInfo)o).Des = (System.String)v;
        }

        /// <summary>
        /// The slot is converted to string through ToObject and CheckCLRTypes, then written to Des.
        /// </summary>
        static StackObject* AssignFromStack_Des_10(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var @Des = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.AchievementsInfo)o).Des = @Des;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Returns the Title string reference.
        /// </summary>
        static object get_Title_11(ref object o)
        {
            return ((Fish.AchievementsInfo)o).Title;
        }

        /// <summary>
        /// Title is pushed the same way as the other strings.
        /// </summary>
        static StackObject* CopyToStack_Title_11(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.AchievementsInfo)o).Title;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Null or a string is stored, and any other type throws.
        /// </summary>
        static void set_Title_11(ref object o, object v)
        {
            ((Fish.AchievementsInfo)o).Title = (System.String)v;
        }

        /// <summary>
        /// Reads the new Title from the slot and leaves the pointer unchanged.
        /// </summary>
        static StackObject* AssignFromStack_Title_11(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var @Title = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.AchievementsInfo)o).Title = @Title;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Boxes the PointNum int.
        /// </summary>
        static object get_PointNum_12(ref object o)
        {
            return ((Fish.AchievementsInfo)o).PointNum;
        }

        /// <summary>
        /// The int is placed inline in the slot, not on the managed stack.
        /// </summary>
        static StackObject* CopyToStack_PointNum_12(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.AchievementsInfo)o).PointNum;
            // Tagged Integer so the slot's Value is read as a 32-bit int.
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        /// <summary>
        /// Unboxes strictly as Int32.
        /// </summary>
        static void set_PointNum_12(ref object o, object v)
        {
            ((Fish.AchievementsInfo)o).PointNum = (System.Int32)v;
        }

        /// <summary>
        /// Copies the slot's Value into PointNum with no conversion.
        /// </summary>
        static StackObject* AssignFromStack_PointNum_12(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var @PointNum = ptr_of_this_method->Value;
            ((Fish.AchievementsInfo)o).PointNum = @PointNum;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Returns ItemId boxed.
        /// </summary>
        static object get_ItemId_13(ref object o)
        {
            return ((Fish.AchievementsInfo)o).ItemId;
        }

        /// <summary>
        /// Inline int write, for example ItemId 1003 gives Value 1003, and the next slot is
        /// returned.
        /// </summary>
        static StackObject* CopyToStack_ItemId_13(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.AchievementsInfo)o).ItemId;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        /// <summary>
        /// A boxed Int32 is required, and other boxed numbers throw.
        /// </summary>
        static void set_ItemId_13(ref object o, object v)
        {
            ((Fish.AchievementsInfo)o).ItemId = (System.Int32)v;
        }

        /// <summary>
        /// Writes the slot's raw int into ItemId.
        /// </summary>
        static StackObject* AssignFromStack_ItemId_13(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var @ItemId = ptr_of_this_method->Value;
            ((Fish.AchievementsInfo)o).ItemId = @ItemId;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Returns RewardCount boxed as a long.
        /// </summary>
        static object get_RewardCount_14(ref object o)
        {
            return ((Fish.AchievementsInfo)o).RewardCount;
        }

        /// <summary>
        /// Like Total, this accepts only a boxed Int64, so a boxed int throws.
        /// </summary>
        static void set_RewardCount_14(ref object o, object v)
        {
            ((Fish.AchievementsInfo)o).RewardCount = (System.Int64)v;
        }

        /// <summary>
        /// Returns the Secondary string reference.
        /// </summary>
        static object get_Secondary_15(ref object o)
        {
            return ((Fish.AchievementsInfo)o).Secondary;
        }

        /// <summary>
        /// Pushes Secondary through PushObject onto the managed stack.
        /// </summary>
        static StackObject* CopyToStack_Secondary_15(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.AchievementsInfo)o).Secondary;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Stores v as a string, accepting null.
        /// </summary>
        static void set_Secondary_15(ref object o, object v)
        {
            ((Fish.AchievementsInfo)o).Secondary = (System.String)v;
        }

        /// <summary>
        /// Converts the slot contents to string with CheckCLRTypes, writes Secondary, and returns
        /// ptr_of_this_method unchanged.
        /// </summary>
        static StackObject* AssignFromStack_Secondary_15(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var @Secondary = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.AchievementsInfo)o).Secondary = @Secondary;
            return ptr_of_this_method;
        }



    }
}
