/*
 * Gives interpreted script code direct read and write access to the twenty public fields of the
 * host class Fish.Config.CfgPersonalTitle.Table, through delegates instead of general reflection.
 * Register looks each field up once by name and hands the runtime domain four delegates for it.
 * Two of them are a getter and a setter that take and return plain objects. The other two,
 * CopyToStack and AssignFromStack, work directly on interpreter stack slots. Every accessor casts
 * the incoming object to Table and touches exactly one field, so the methods share no state beyond
 * the Table instance they are given. Nineteen of the fields are strings and travel through the
 * managed object list, while Ring2D is a bool packed into an integer slot.
 */
namespace ILRuntime.Runtime.Generated
{
    using global::System;
    using global::System.Reflection;
    using global::ILRuntime.CLR.TypeSystem;
    using global::ILRuntime.Runtime.Enviorment;
    using global::ILRuntime.Runtime.Intepreter;
    using global::ILRuntime.Runtime.Stack;
    using global::ILRuntime.CLR.Utils;

    /// <summary>
    /// Has no fields of its own; every member is static and works only on the Table instance passed
    /// in as o, so one set of delegates serves all Table objects.
    /// </summary>
    unsafe internal class Fish_Config_Binding_CfgPersonalTitle_Binding_Table_Binding
    {
        /// <summary>
        /// Needs the AppDomain that will run the scripts. The same FieldInfo is passed to all three
        /// registration calls for a field, which ties its getter, setter and stack pair to that one
        /// field.
        /// </summary>
        public static unsafe void Register(global::ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // As BindingFlags, 30 is DeclaredOnly 2 + Instance 4 + Static 8 + Public 16. Only
            // public fields declared on Table itself match, so inherited or non-public fields of
            // the same name are not found, and GetField returns null for them.
            var flag = 30;
            // The type is bound at compile time through typeof, so renaming the class breaks the
            // build. The field names below are strings, and a wrong one only shows up when
            // Register runs.
            var t = typeof(global::Fish.Config.CfgPersonalTitle.Table);
            // The variable field is reused for every entry, so each lookup must be followed by its
            // own registrations before the next GetField overwrites it. The getter and setter
            // registered here take and return values as object.
            var field = t.GetField("CardEffect", (System.Reflection.BindingFlags)flag); app.RegisterCLRFieldGetter(field, get_CardEffect_0);app.RegisterCLRFieldSetter(field, set_CardEffect_0);
            // The second pair works on raw interpreter stack slots rather than object arguments.
            // Suffix _0 only reflects the position in this list, not anything declared on Table.
            app.RegisterCLRFieldBinding(field, CopyToStack_CardEffect_0, AssignFromStack_CardEffect_0);
            // Same three registrations as above. The numeric suffix on the method names runs from
            // 0 to 19 in the order the fields are listed here, and each block must use the four
            // methods with its own suffix.
            field = t.GetField("TitleIcon", (System.Reflection.BindingFlags)flag); app.RegisterCLRFieldGetter(field, get_TitleIcon_1);app.RegisterCLRFieldSetter(field, set_TitleIcon_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_TitleIcon_1, AssignFromStack_TitleIcon_1);
            field = t.GetField("BroadCastIcon", (System.Reflection.BindingFlags)flag); app.RegisterCLRFieldGetter(field, get_BroadCastIcon_2);app.RegisterCLRFieldSetter(field, set_BroadCastIcon_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_BroadCastIcon_2, AssignFromStack_BroadCastIcon_2);
            field = t.GetField("RingIcon", (System.Reflection.BindingFlags)flag); app.RegisterCLRFieldGetter(field, get_RingIcon_3);app.RegisterCLRFieldSetter(field, set_RingIcon_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_RingIcon_3, AssignFromStack_RingIcon_3);
            field = t.GetField("Card", (System.Reflection.BindingFlags)flag); app.RegisterCLRFieldGetter(field, get_Card_4);app.RegisterCLRFieldSetter(field, set_Card_4);
            app.RegisterCLRFieldBinding(field, CopyToStack_Card_4, AssignFromStack_Card_4);
            field = t.GetField("CardIcon", (System.Reflection.BindingFlags)flag); app.RegisterCLRFieldGetter(field, get_CardIcon_5);app.RegisterCLRFieldSetter(field, set_CardIcon_5);
            app.RegisterCLRFieldBinding(field, CopyToStack_CardIcon_5, AssignFromStack_CardIcon_5);
            field = t.GetField("GunLevelIcon", (System.Reflection.BindingFlags)flag); app.RegisterCLRFieldGetter(field, get_GunLevelIcon_6);app.RegisterCLRFieldSetter(field, set_GunLevelIcon_6);
            app.RegisterCLRFieldBinding(field, CopyToStack_GunLevelIcon_6, AssignFromStack_GunLevelIcon_6);
            field = t.GetField("XinxikuangIcon", (System.Reflection.BindingFlags)flag); app.RegisterCLRFieldGetter(field, get_XinxikuangIcon_7);app.RegisterCLRFieldSetter(field, set_XinxikuangIcon_7);
            app.RegisterCLRFieldBinding(field, CopyToStack_XinxikuangIcon_7, AssignFromStack_XinxikuangIcon_7);
            field = t.GetField("BoliqiuIcon", (System.Reflection.BindingFlags)flag); app.RegisterCLRFieldGetter(field, get_BoliqiuIcon_8);app.RegisterCLRFieldSetter(field, set_BoliqiuIcon_8);
            app.RegisterCLRFieldBinding(field, CopyToStack_BoliqiuIcon_8, AssignFromStack_BoliqiuIcon_8);
            field = t.GetField("GunLevel", (System.Reflection.BindingFlags)flag); app.RegisterCLRFieldGetter(field, get_GunLevel_9);app.RegisterCLRFieldSetter(field, set_GunLevel_9);
            app.RegisterCLRFieldBinding(field, CopyToStack_GunLevel_9, AssignFromStack_GunLevel_9);
            // Ring2D is the only bool field in the list. Its registration looks the same, but its
            // stack pair encodes the value differently from the string fields.
            field = t.GetField("Ring2D", (System.Reflection.BindingFlags)flag); app.RegisterCLRFieldGetter(field, get_Ring2D_10);app.RegisterCLRFieldSetter(field, set_Ring2D_10);
            app.RegisterCLRFieldBinding(field, CopyToStack_Ring2D_10, AssignFromStack_Ring2D_10);
            field = t.GetField("CardEffectSmall", (System.Reflection.BindingFlags)flag); app.RegisterCLRFieldGetter(field, get_CardEffectSmall_11);app.RegisterCLRFieldSetter(field, set_CardEffectSmall_11);
            app.RegisterCLRFieldBinding(field, CopyToStack_CardEffectSmall_11, AssignFromStack_CardEffectSmall_11);
            field = t.GetField("XinxikuangLeft", (System.Reflection.BindingFlags)flag); app.RegisterCLRFieldGetter(field, get_XinxikuangLeft_12);app.RegisterCLRFieldSetter(field, set_XinxikuangLeft_12);
            app.RegisterCLRFieldBinding(field, CopyToStack_XinxikuangLeft_12, AssignFromStack_XinxikuangLeft_12);
            field = t.GetField("XinxikuangRight", (System.Reflection.BindingFlags)flag); app.RegisterCLRFieldGetter(field, get_XinxikuangRight_13);app.RegisterCLRFieldSetter(field, set_XinxikuangRight_13);
            app.RegisterCLRFieldBinding(field, CopyToStack_XinxikuangRight_13, AssignFromStack_XinxikuangRight_13);
            field = t.GetField("BroadCastAnim", (System.Reflection.BindingFlags)flag); app.RegisterCLRFieldGetter(field, get_BroadCastAnim_14);app.RegisterCLRFieldSetter(field, set_BroadCastAnim_14);
            app.RegisterCLRFieldBinding(field, CopyToStack_BroadCastAnim_14, AssignFromStack_BroadCastAnim_14);
            field = t.GetField("CannonEffect", (System.Reflection.BindingFlags)flag); app.RegisterCLRFieldGetter(field, get_CannonEffect_15);app.RegisterCLRFieldSetter(field, set_CannonEffect_15);
            app.RegisterCLRFieldBinding(field, CopyToStack_CannonEffect_15, AssignFromStack_CannonEffect_15);
            field = t.GetField("BoliqiuEffect", (System.Reflection.BindingFlags)flag); app.RegisterCLRFieldGetter(field, get_BoliqiuEffect_16);app.RegisterCLRFieldSetter(field, set_BoliqiuEffect_16);
            app.RegisterCLRFieldBinding(field, CopyToStack_BoliqiuEffect_16, AssignFromStack_BoliqiuEffect_16);
            field = t.GetField("RingAnim", (System.Reflection.BindingFlags)flag); app.RegisterCLRFieldGetter(field, get_RingAnim_17);app.RegisterCLRFieldSetter(field, set_RingAnim_17);
            app.RegisterCLRFieldBinding(field, CopyToStack_RingAnim_17, AssignFromStack_RingAnim_17);
            field = t.GetField("TitleEnterAudio", (System.Reflection.BindingFlags)flag); app.RegisterCLRFieldGetter(field, get_TitleEnterAudio_18);app.RegisterCLRFieldSetter(field, set_TitleEnterAudio_18);
            app.RegisterCLRFieldBinding(field, CopyToStack_TitleEnterAudio_18, AssignFromStack_TitleEnterAudio_18);
            // Last entry, index 19. A new field on Table needs another block here and four new
            // methods with the next index, written in the bool or string style depending on the
            // field's type.
            field = t.GetField("CannonAudio", (System.Reflection.BindingFlags)flag); app.RegisterCLRFieldGetter(field, get_CannonAudio_19);app.RegisterCLRFieldSetter(field, set_CannonAudio_19);
            app.RegisterCLRFieldBinding(field, CopyToStack_CannonAudio_19, AssignFromStack_CannonAudio_19);


        }



        /// <summary>
        /// Boxed getter. The cast needs o to hold a Table; any other type throws
        /// InvalidCastException, and a null o passes the cast but throws NullReferenceException on
        /// the field read. The string comes back as stored, null included.
        /// </summary>
        static object get_CardEffect_0(ref object o)
        {
            return ((global::Fish.Config.CfgPersonalTitle.Table)o).CardEffect;
        }

        /// <summary>
        /// Reads the field and writes it at __ret, the slot the caller supplies for the result. The
        /// pointer returned is the one PushObject gives back after the push.
        /// </summary>
        static StackObject* CopyToStack_CardEffect_0(ref object o, ILIntepreter __intp, StackObject* __ret, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgPersonalTitle.Table)o).CardEffect;
            // A string is a managed reference and can't be stored inside the unmanaged StackObject
            // the pointer addresses, which is why the managed list __mStack is passed along with
            // __ret.
            return ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Boxed setter. v must be a string or null: null clears the field, and any other type
        /// throws InvalidCastException before the field changes. Table must be a class, because the
        /// compiler rejects assigning a field of an unboxed struct. So the write changes the shared
        /// instance, and o itself is never reassigned despite ref.
        /// </summary>
        static void set_CardEffect_0(ref object o, object v)
        {
            ((global::Fish.Config.CfgPersonalTitle.Table)o).CardEffect = (System.String)v;
        }

        /// <summary>
        /// Stores the value found at ptr_of_this_method into the field. It returns the same pointer
        /// it was given, so any stack bookkeeping stays with the caller.
        /// </summary>
        static unsafe StackObject* AssignFromStack_CardEffect_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            // ToObject below needs the domain to turn the slot back into a CLR object.
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // ToObject rebuilds the value from the slot and __mStack. CheckCLRTypes then runs it
            // through the conversion for String, and the cast throws InvalidCastException if the
            // result is neither a string nor null.
            System.String @CardEffect = (System.String)typeof(System.String).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgPersonalTitle.Table)o).CardEffect = @CardEffect;
            // No pointer arithmetic happens here, unlike the CopyToStack methods, which hand back
            // whatever PushObject returns.
            return ptr_of_this_method;
        }

        /// <summary>
        /// Reads TitleIcon straight from the instance each time with no caching. A write made
        /// through set_TitleIcon_1 or AssignFromStack_TitleIcon_1 is seen by the very next read.
        /// </summary>
        static object get_TitleIcon_1(ref object o)
        {
            return ((global::Fish.Config.CfgPersonalTitle.Table)o).TitleIcon;
        }

        /// <summary>
        /// Reads the same field as get_TitleIcon_1, so both read paths always agree on the value.
        /// </summary>
        static StackObject* CopyToStack_TitleIcon_1(ref object o, ILIntepreter __intp, StackObject* __ret, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgPersonalTitle.Table)o).TitleIcon;
            return ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Ends in the same assignment as AssignFromStack_TitleIcon_1, so a script write through
        /// either path leaves Table in the same state.
        /// </summary>
        static void set_TitleIcon_1(ref object o, object v)
        {
            ((global::Fish.Config.CfgPersonalTitle.Table)o).TitleIcon = (System.String)v;
        }

        static unsafe StackObject* AssignFromStack_TitleIcon_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @TitleIcon = (System.String)typeof(System.String).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgPersonalTitle.Table)o).TitleIcon = @TitleIcon;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Same cast rules as get_CardEffect_0: a non-Table o throws InvalidCastException, and a
        /// null o throws on the field access.
        /// </summary>
        static object get_BroadCastIcon_2(ref object o)
        {
            return ((global::Fish.Config.CfgPersonalTitle.Table)o).BroadCastIcon;
        }

        /// <summary>
        /// Strings are immutable, so the pushed value can't be used to change BroadCastIcon on the
        /// Table. Only the two setters alter the field.
        /// </summary>
        static StackObject* CopyToStack_BroadCastIcon_2(ref object o, ILIntepreter __intp, StackObject* __ret, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgPersonalTitle.Table)o).BroadCastIcon;
            return ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// The value is stored without checks, so an empty string or null lands in the field as
        /// given.
        /// </summary>
        static void set_BroadCastIcon_2(ref object o, object v)
        {
            ((global::Fish.Config.CfgPersonalTitle.Table)o).BroadCastIcon = (System.String)v;
        }

        /// <summary>
        /// Follows the same ToObject, CheckCLRTypes and cast steps as AssignFromStack_CardEffect_0,
        /// and returns ptr_of_this_method unchanged.
        /// </summary>
        static unsafe StackObject* AssignFromStack_BroadCastIcon_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @BroadCastIcon = (System.String)typeof(System.String).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgPersonalTitle.Table)o).BroadCastIcon = @BroadCastIcon;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Index 3. The suffix matches the RingIcon registration in Register and nothing else.
        /// </summary>
        static object get_RingIcon_3(ref object o)
        {
            return ((global::Fish.Config.CfgPersonalTitle.Table)o).RingIcon;
        }

        /// <summary>
        /// Pushes through PushObject like the other string fields; only Ring2D writes its slot by
        /// hand.
        /// </summary>
        static StackObject* CopyToStack_RingIcon_3(ref object o, ILIntepreter __intp, StackObject* __ret, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgPersonalTitle.Table)o).RingIcon;
            return ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// A null v is accepted and clears RingIcon, because the cast of null to String succeeds.
        /// </summary>
        static void set_RingIcon_3(ref object o, object v)
        {
            ((global::Fish.Config.CfgPersonalTitle.Table)o).RingIcon = (System.String)v;
        }

        /// <summary>
        /// The written value comes from the slot at ptr_of_this_method, not from an object argument
        /// as in set_RingIcon_3.
        /// </summary>
        static unsafe StackObject* AssignFromStack_RingIcon_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @RingIcon = (System.String)typeof(System.String).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgPersonalTitle.Table)o).RingIcon = @RingIcon;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Returns Card as object. A string needs no boxing, so the returned reference is the
        /// field's own.
        /// </summary>
        static object get_Card_4(ref object o)
        {
            return ((global::Fish.Config.CfgPersonalTitle.Table)o).Card;
        }

        /// <summary>
        /// The result slot is __ret, and the pointer returned marks where the interpreter's next
        /// value goes.
        /// </summary>
        static StackObject* CopyToStack_Card_4(ref object o, ILIntepreter __intp, StackObject* __ret, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgPersonalTitle.Table)o).Card;
            return ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Throws InvalidCastException if a script passes a non-string, such as a boxed number, for
        /// Card.
        /// </summary>
        static void set_Card_4(ref object o, object v)
        {
            ((global::Fish.Config.CfgPersonalTitle.Table)o).Card = (System.String)v;
        }

        /// <summary>
        /// Any exception from the cast is thrown before the field is assigned, so a failed write
        /// leaves Card unchanged.
        /// </summary>
        static unsafe StackObject* AssignFromStack_Card_4(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @Card = (System.String)typeof(System.String).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgPersonalTitle.Table)o).Card = @Card;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Index 5, one of several icon fields that share identical accessor shapes.
        /// </summary>
        static object get_CardIcon_5(ref object o)
        {
            return ((global::Fish.Config.CfgPersonalTitle.Table)o).CardIcon;
        }

        /// <summary>
        /// Same push path as CopyToStack_CardEffect_0.
        /// </summary>
        static StackObject* CopyToStack_CardIcon_5(ref object o, ILIntepreter __intp, StackObject* __ret, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgPersonalTitle.Table)o).CardIcon;
            return ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Writes the Table instance in place, so every holder of that Table sees the new CardIcon.
        /// </summary>
        static void set_CardIcon_5(ref object o, object v)
        {
            ((global::Fish.Config.CfgPersonalTitle.Table)o).CardIcon = (System.String)v;
        }

        /// <summary>
        /// Reads and converts the slot through ToObject and CheckCLRTypes before touching CardIcon.
        /// </summary>
        static unsafe StackObject* AssignFromStack_CardIcon_5(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @CardIcon = (System.String)typeof(System.String).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgPersonalTitle.Table)o).CardIcon = @CardIcon;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Same cast rules and null behaviour as the other getters.
        /// </summary>
        static object get_GunLevelIcon_6(ref object o)
        {
            return ((global::Fish.Config.CfgPersonalTitle.Table)o).GunLevelIcon;
        }

        /// <summary>
        /// Pushes the current GunLevelIcon reference via PushObject.
        /// </summary>
        static StackObject* CopyToStack_GunLevelIcon_6(ref object o, ILIntepreter __intp, StackObject* __ret, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgPersonalTitle.Table)o).GunLevelIcon;
            return ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Needs a string or null; any other type throws InvalidCastException.
        /// </summary>
        static void set_GunLevelIcon_6(ref object o, object v)
        {
            ((global::Fish.Config.CfgPersonalTitle.Table)o).GunLevelIcon = (System.String)v;
        }

        /// <summary>
        /// Returns the unchanged pointer, like every AssignFromStack method in this class.
        /// </summary>
        static unsafe StackObject* AssignFromStack_GunLevelIcon_6(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @GunLevelIcon = (System.String)typeof(System.String).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgPersonalTitle.Table)o).GunLevelIcon = @GunLevelIcon;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Index 7. The field name is used as it stands in the GetField lookup in Register.
        /// </summary>
        static object get_XinxikuangIcon_7(ref object o)
        {
            return ((global::Fish.Config.CfgPersonalTitle.Table)o).XinxikuangIcon;
        }

        /// <summary>
        /// Uses the same push path as the other string fields.
        /// </summary>
        static StackObject* CopyToStack_XinxikuangIcon_7(ref object o, ILIntepreter __intp, StackObject* __ret, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgPersonalTitle.Table)o).XinxikuangIcon;
            return ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Stores v in the shared Table without copying it.
        /// </summary>
        static void set_XinxikuangIcon_7(ref object o, object v)
        {
            ((global::Fish.Config.CfgPersonalTitle.Table)o).XinxikuangIcon = (System.String)v;
        }

        /// <summary>
        /// The slot is converted with the AppDomain taken from __intp.
        /// </summary>
        static unsafe StackObject* AssignFromStack_XinxikuangIcon_7(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @XinxikuangIcon = (System.String)typeof(System.String).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgPersonalTitle.Table)o).XinxikuangIcon = @XinxikuangIcon;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Index 8, reading BoliqiuIcon directly.
        /// </summary>
        static object get_BoliqiuIcon_8(ref object o)
        {
            return ((global::Fish.Config.CfgPersonalTitle.Table)o).BoliqiuIcon;
        }

        /// <summary>
        /// Uses the same push path as the other string fields.
        /// </summary>
        static StackObject* CopyToStack_BoliqiuIcon_8(ref object o, ILIntepreter __intp, StackObject* __ret, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgPersonalTitle.Table)o).BoliqiuIcon;
            return ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Same null and type rules as the other string setters.
        /// </summary>
        static void set_BoliqiuIcon_8(ref object o, object v)
        {
            ((global::Fish.Config.CfgPersonalTitle.Table)o).BoliqiuIcon = (System.String)v;
        }

        /// <summary>
        /// Same conversion steps as AssignFromStack_CardEffect_0.
        /// </summary>
        static unsafe StackObject* AssignFromStack_BoliqiuIcon_8(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @BoliqiuIcon = (System.String)typeof(System.String).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgPersonalTitle.Table)o).BoliqiuIcon = @BoliqiuIcon;
            return ptr_of_this_method;
        }

        /// <summary>
        /// GunLevel is declared as a string on Table, not as a number, so the value handed to
        /// scripts is a string reference.
        /// </summary>
        static object get_GunLevel_9(ref object o)
        {
            return ((global::Fish.Config.CfgPersonalTitle.Table)o).GunLevel;
        }

        /// <summary>
        /// Being a string, GunLevel goes through PushObject and __mStack rather than into an
        /// integer slot like Ring2D.
        /// </summary>
        static StackObject* CopyToStack_GunLevel_9(ref object o, ILIntepreter __intp, StackObject* __ret, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgPersonalTitle.Table)o).GunLevel;
            return ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Because the cast is to String, a boxed integer such as 3 throws InvalidCastException
        /// here instead of being stored.
        /// </summary>
        static void set_GunLevel_9(ref object o, object v)
        {
            ((global::Fish.Config.CfgPersonalTitle.Table)o).GunLevel = (System.String)v;
        }

        /// <summary>
        /// Converts through CheckCLRTypes for String, so the stored value is whatever string that
        /// conversion yields.
        /// </summary>
        static unsafe StackObject* AssignFromStack_GunLevel_9(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @GunLevel = (System.String)typeof(System.String).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgPersonalTitle.Table)o).GunLevel = @GunLevel;
            return ptr_of_this_method;
        }

        /// <summary>
        /// The return type is object, so the bool is boxed on every call; true comes back as a
        /// boxed true, which set_Ring2D_10 can unbox directly.
        /// </summary>
        static object get_Ring2D_10(ref object o)
        {
            return ((global::Fish.Config.CfgPersonalTitle.Table)o).Ring2D;
        }

        /// <summary>
        /// Unlike the string fields, nothing goes into __mStack: the bool is encoded into the slot
        /// itself.
        /// </summary>
        static StackObject* CopyToStack_Ring2D_10(ref object o, ILIntepreter __intp, StackObject* __ret, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgPersonalTitle.Table)o).Ring2D;
            // Tags the slot as an integer so the interpreter reads Value as a number.
            __ret->ObjectType = ObjectTypes.Integer;
            // true writes 1 and false writes 0, matching the test in AssignFromStack_Ring2D_10.
            __ret->Value = result_of_this_method ? 1 : 0;
            // Exactly one slot was written, so the next free slot is one StackObject past __ret.
            return __ret + 1;
        }

        /// <summary>
        /// This is an unbox, so v must hold exactly a bool. A boxed int such as 1 throws
        /// InvalidCastException, and null throws NullReferenceException.
        /// </summary>
        static void set_Ring2D_10(ref object o, object v)
        {
            ((global::Fish.Config.CfgPersonalTitle.Table)o).Ring2D = (System.Boolean)v;
        }

        /// <summary>
        /// Reads the flag directly from the slot's Value without going through ToObject.
        /// </summary>
        static unsafe StackObject* AssignFromStack_Ring2D_10(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Only a Value of exactly 1 gives true. 0 gives false, and so does any other number,
            // such as 2 or -1.
            System.Boolean @Ring2D = ptr_of_this_method->Value == 1;
            ((global::Fish.Config.CfgPersonalTitle.Table)o).Ring2D = @Ring2D;
            // As with the string fields, the pointer goes back unchanged.
            return ptr_of_this_method;
        }

        /// <summary>
        /// Index 11, back to the string pattern after Ring2D.
        /// </summary>
        static object get_CardEffectSmall_11(ref object o)
        {
            return ((global::Fish.Config.CfgPersonalTitle.Table)o).CardEffectSmall;
        }

        /// <summary>
        /// Uses PushObject with __mStack, as the string fields need.
        /// </summary>
        static StackObject* CopyToStack_CardEffectSmall_11(ref object o, ILIntepreter __intp, StackObject* __ret, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgPersonalTitle.Table)o).CardEffectSmall;
            return ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Same null and type rules as the other string setters.
        /// </summary>
        static void set_CardEffectSmall_11(ref object o, object v)
        {
            ((global::Fish.Config.CfgPersonalTitle.Table)o).CardEffectSmall = (System.String)v;
        }

        /// <summary>
        /// Same ToObject and CheckCLRTypes path as the other string fields.
        /// </summary>
        static unsafe StackObject* AssignFromStack_CardEffectSmall_11(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @CardEffectSmall = (System.String)typeof(System.String).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgPersonalTitle.Table)o).CardEffectSmall = @CardEffectSmall;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Reads XinxikuangLeft with the usual cast to Table.
        /// </summary>
        static object get_XinxikuangLeft_12(ref object o)
        {
            return ((global::Fish.Config.CfgPersonalTitle.Table)o).XinxikuangLeft;
        }

        /// <summary>
        /// The pushed reference is the field's current string.
        /// </summary>
        static StackObject* CopyToStack_XinxikuangLeft_12(ref object o, ILIntepreter __intp, StackObject* __ret, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgPersonalTitle.Table)o).XinxikuangLeft;
            return ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Writes straight into the shared Table instance.
        /// </summary>
        static void set_XinxikuangLeft_12(ref object o, object v)
        {
            ((global::Fish.Config.CfgPersonalTitle.Table)o).XinxikuangLeft = (System.String)v;
        }

        /// <summary>
        /// The converted value replaces XinxikuangLeft in one assignment.
        /// </summary>
        static unsafe StackObject* AssignFromStack_XinxikuangLeft_12(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @XinxikuangLeft = (System.String)typeof(System.String).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgPersonalTitle.Table)o).XinxikuangLeft = @XinxikuangLeft;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Index 13, the pair of the XinxikuangLeft entry in the Register list.
        /// </summary>
        static object get_XinxikuangRight_13(ref object o)
        {
            return ((global::Fish.Config.CfgPersonalTitle.Table)o).XinxikuangRight;
        }

        /// <summary>
        /// Same push path as index 12.
        /// </summary>
        static StackObject* CopyToStack_XinxikuangRight_13(ref object o, ILIntepreter __intp, StackObject* __ret, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgPersonalTitle.Table)o).XinxikuangRight;
            return ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// A non-string v throws InvalidCastException, and the field keeps its old value.
        /// </summary>
        static void set_XinxikuangRight_13(ref object o, object v)
        {
            ((global::Fish.Config.CfgPersonalTitle.Table)o).XinxikuangRight = (System.String)v;
        }

        /// <summary>
        /// Returns ptr_of_this_method without moving it.
        /// </summary>
        static unsafe StackObject* AssignFromStack_XinxikuangRight_13(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @XinxikuangRight = (System.String)typeof(System.String).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgPersonalTitle.Table)o).XinxikuangRight = @XinxikuangRight;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Reads BroadCastAnim, a string like the icon fields.
        /// </summary>
        static object get_BroadCastAnim_14(ref object o)
        {
            return ((global::Fish.Config.CfgPersonalTitle.Table)o).BroadCastAnim;
        }

        /// <summary>
        /// Uses the same push path as the other string fields.
        /// </summary>
        static StackObject* CopyToStack_BroadCastAnim_14(ref object o, ILIntepreter __intp, StackObject* __ret, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgPersonalTitle.Table)o).BroadCastAnim;
            return ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Same cast rules as the other string setters.
        /// </summary>
        static void set_BroadCastAnim_14(ref object o, object v)
        {
            ((global::Fish.Config.CfgPersonalTitle.Table)o).BroadCastAnim = (System.String)v;
        }

        /// <summary>
        /// Uses the same conversion path as the other string fields.
        /// </summary>
        static unsafe StackObject* AssignFromStack_BroadCastAnim_14(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @BroadCastAnim = (System.String)typeof(System.String).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgPersonalTitle.Table)o).BroadCastAnim = @BroadCastAnim;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Index 15, reading CannonEffect with the usual cast.
        /// </summary>
        static object get_CannonEffect_15(ref object o)
        {
            return ((global::Fish.Config.CfgPersonalTitle.Table)o).CannonEffect;
        }

        /// <summary>
        /// Pushes the current reference via PushObject.
        /// </summary>
        static StackObject* CopyToStack_CannonEffect_15(ref object o, ILIntepreter __intp, StackObject* __ret, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgPersonalTitle.Table)o).CannonEffect;
            return ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Stores v without validation.
        /// </summary>
        static void set_CannonEffect_15(ref object o, object v)
        {
            ((global::Fish.Config.CfgPersonalTitle.Table)o).CannonEffect = (System.String)v;
        }

        /// <summary>
        /// Converts the slot, casts the result to String and assigns it.
        /// </summary>
        static unsafe StackObject* AssignFromStack_CannonEffect_15(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @CannonEffect = (System.String)typeof(System.String).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgPersonalTitle.Table)o).CannonEffect = @CannonEffect;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Reads BoliqiuEffect directly.
        /// </summary>
        static object get_BoliqiuEffect_16(ref object o)
        {
            return ((global::Fish.Config.CfgPersonalTitle.Table)o).BoliqiuEffect;
        }

        /// <summary>
        /// Uses the same push path as the other string fields.
        /// </summary>
        static StackObject* CopyToStack_BoliqiuEffect_16(ref object o, ILIntepreter __intp, StackObject* __ret, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgPersonalTitle.Table)o).BoliqiuEffect;
            return ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Same null and type rules as the other string setters.
        /// </summary>
        static void set_BoliqiuEffect_16(ref object o, object v)
        {
            ((global::Fish.Config.CfgPersonalTitle.Table)o).BoliqiuEffect = (System.String)v;
        }

        /// <summary>
        /// Same conversion steps as the other string fields.
        /// </summary>
        static unsafe StackObject* AssignFromStack_BoliqiuEffect_16(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @BoliqiuEffect = (System.String)typeof(System.String).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgPersonalTitle.Table)o).BoliqiuEffect = @BoliqiuEffect;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Index 17, reading RingAnim.
        /// </summary>
        static object get_RingAnim_17(ref object o)
        {
            return ((global::Fish.Config.CfgPersonalTitle.Table)o).RingAnim;
        }

        /// <summary>
        /// Uses the same push path as the other string fields.
        /// </summary>
        static StackObject* CopyToStack_RingAnim_17(ref object o, ILIntepreter __intp, StackObject* __ret, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgPersonalTitle.Table)o).RingAnim;
            return ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Writes the shared Table instance in place.
        /// </summary>
        static void set_RingAnim_17(ref object o, object v)
        {
            ((global::Fish.Config.CfgPersonalTitle.Table)o).RingAnim = (System.String)v;
        }

        /// <summary>
        /// Same conversion steps as the other string fields.
        /// </summary>
        static unsafe StackObject* AssignFromStack_RingAnim_17(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @RingAnim = (System.String)typeof(System.String).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgPersonalTitle.Table)o).RingAnim = @RingAnim;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Index 18, reading TitleEnterAudio.
        /// </summary>
        static object get_TitleEnterAudio_18(ref object o)
        {
            return ((global::Fish.Config.CfgPersonalTitle.Table)o).TitleEnterAudio;
        }

        /// <summary>
        /// Uses the same push path as the other string fields.
        /// </summary>
        static StackObject* CopyToStack_TitleEnterAudio_18(ref object o, ILIntepreter __intp, StackObject* __ret, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgPersonalTitle.Table)o).TitleEnterAudio;
            return ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Same rules as the other string setters.
        /// </summary>
        static void set_TitleEnterAudio_18(ref object o, object v)
        {
            ((global::Fish.Config.CfgPersonalTitle.Table)o).TitleEnterAudio = (System.String)v;
        }

        /// <summary>
        /// Same conversion steps as the other string fields.
        /// </summary>
        static unsafe StackObject* AssignFromStack_TitleEnterAudio_18(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @TitleEnterAudio = (System.String)typeof(System.String).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgPersonalTitle.Table)o).TitleEnterAudio = @TitleEnterAudio;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Index 19, the last field registered in Register.
        /// </summary>
        static object get_CannonAudio_19(ref object o)
        {
            return ((global::Fish.Config.CfgPersonalTitle.Table)o).CannonAudio;
        }

        /// <summary>
        /// Pushes CannonAudio via PushObject with __mStack.
        /// </summary>
        static StackObject* CopyToStack_CannonAudio_19(ref object o, ILIntepreter __intp, StackObject* __ret, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgPersonalTitle.Table)o).CannonAudio;
            return ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Needs a string or null; anything else throws InvalidCastException before the write.
        /// </summary>
        static void set_CannonAudio_19(ref object o, object v)
        {
            ((global::Fish.Config.CfgPersonalTitle.Table)o).CannonAudio = (System.String)v;
        }

        /// <summary>
        /// Stores the converted stack value into CannonAudio.
        /// </summary>
        static unsafe StackObject* AssignFromStack_CannonAudio_19(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // If CheckCLRTypes leaves a non-string, the cast throws and CannonAudio is left as it
            // was.
            System.String @CannonAudio = (System.String)typeof(System.String).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgPersonalTitle.Table)o).CannonAudio = @CannonAudio;
            // Same unchanged-pointer return as every AssignFromStack method here.
            return ptr_of_this_method;
        }



    }
}
