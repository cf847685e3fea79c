/*
 * Gives the ILRuntime interpreter direct access to the twenty public fields of
 * Fish.Config.CfgGrowHelpNew.GrowHelpTable, so script code can read and write them without going
 * through reflection. Register looks up each field by name and registers four static accessors for
 * it with the AppDomain. Two of them, a getter and a setter, exchange boxed object values. The
 * other two copy the field's value onto the interpreter's evaluation stack or write into the field
 * from a stack slot. Each accessor casts its target to GrowHelpTable and touches one field, so
 * they share no state, and only Register refers to them.
 */
using System;
using System.Reflection;
using ILRuntime.CLR.Utils;
using ILRuntime.Other;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    /// <summary>
    /// Marked unsafe because the stack-based accessors take and return raw StackObject pointers
    /// into the interpreter's evaluation stack.
    /// </summary>
    unsafe class Fish_Config_Binding_CfgGrowHelpNew_Binding_GrowHelpTable_Binding
    {
        /// <summary>
        /// Registers all twenty fields in a fixed order, and the numeric suffix on each accessor
        /// name is that position. For example, FishDockIconName is first and gets _0, and
        /// TaskBossPosAndScale is twentieth and gets _19. For each field it calls
        /// RegisterCLRFieldGetter, RegisterCLRFieldSetter and RegisterCLRFieldBinding, in that
        /// order.
        /// </summary>
        public static void Register(global::ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // Public plus both Instance and Static lets GetField find a public field whether or
            // not it is static. DeclaredOnly limits the search to fields declared on GrowHelpTable
            // itself, so a field inherited from a base class would not be found under these flags.
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            // Every accessor below casts to this same type, so the FieldInfo objects looked up
            // here and the casts in the accessors refer to one class.
            Type type = typeof(global::Fish.Config.CfgGrowHelpNew.GrowHelpTable);
            // One FieldInfo variable is reused for all twenty fields. Each getter registration
            // line assigns it, and the setter and binding lines after it read that value.
            FieldInfo field;
            // The assignment inside the argument list must stay on the getter line, ahead of the
            // two lines that reuse field. If the lines were reordered, the setter and binding for
            // FishDockIconName would be registered against whatever FieldInfo was assigned last.
            // GetField matches the name exactly and returns null when no field fits the name and
            // flags.
            app.RegisterCLRFieldGetter(field = type.GetField("FishDockIconName", flag), get_FishDockIconName_0);
            // Registers the object-based setter for the same FieldInfo, so reads and writes of
            // FishDockIconName both bypass reflection.
            app.RegisterCLRFieldSetter(field, set_FishDockIconName_0);
            // Registers the stack-based pair. CopyToStack serves reads that push the field onto
            // the evaluation stack, and AssignFromStack serves writes whose value already sits in
            // a stack slot.
            app.RegisterCLRFieldBinding(field, CopyToStack_FishDockIconName_0, AssignFromStack_FishDockIconName_0);
            // TicketAtlas is a List of String, so the getter hands out the list reference itself.
            // Changes made through it by script code show up in the GrowHelpTable instance.
            app.RegisterCLRFieldGetter(field = type.GetField("TicketAtlas", flag), get_TicketAtlas_1);
            app.RegisterCLRFieldSetter(field, set_TicketAtlas_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_TicketAtlas_1, AssignFromStack_TicketAtlas_1);
            // LotteryBossAtlas is registered the same way as TicketAtlas, and only its position
            // suffix _2 differs.
            app.RegisterCLRFieldGetter(field = type.GetField("LotteryBossAtlas", flag), get_LotteryBossAtlas_2);
            app.RegisterCLRFieldSetter(field, set_LotteryBossAtlas_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_LotteryBossAtlas_2, AssignFromStack_LotteryBossAtlas_2);
            // SmallTitleName is a plain String field, handled exactly like FishDockIconName.
            app.RegisterCLRFieldGetter(field = type.GetField("SmallTitleName", flag), get_SmallTitleName_3);
            app.RegisterCLRFieldSetter(field, set_SmallTitleName_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_SmallTitleName_3, AssignFromStack_SmallTitleName_3);
            // LotteryBossNamePos is a List of Single. Its accessors move the list reference, not
            // individual floats, so no per-element conversion happens here.
            app.RegisterCLRFieldGetter(field = type.GetField("LotteryBossNamePos", flag), get_LotteryBossNamePos_4);
            app.RegisterCLRFieldSetter(field, set_LotteryBossNamePos_4);
            app.RegisterCLRFieldBinding(field, CopyToStack_LotteryBossNamePos_4, AssignFromStack_LotteryBossNamePos_4);
            // LotteryBossPosAndScale is another List of Single, registered with suffix _5.
            app.RegisterCLRFieldGetter(field = type.GetField("LotteryBossPosAndScale", flag), get_LotteryBossPosAndScale_5);
            app.RegisterCLRFieldSetter(field, set_LotteryBossPosAndScale_5);
            app.RegisterCLRFieldBinding(field, CopyToStack_LotteryBossPosAndScale_5, AssignFromStack_LotteryBossPosAndScale_5);
            // BossNames is a List of String, registered with suffix _6.
            app.RegisterCLRFieldGetter(field = type.GetField("BossNames", flag), get_BossNames_6);
            app.RegisterCLRFieldSetter(field, set_BossNames_6);
            app.RegisterCLRFieldBinding(field, CopyToStack_BossNames_6, AssignFromStack_BossNames_6);
            // ActivityId is declared as a String, not a number, so its setter casts to
            // System.String. A boxed integer passed in would fail that cast.
            app.RegisterCLRFieldGetter(field = type.GetField("ActivityId", flag), get_ActivityId_7);
            app.RegisterCLRFieldSetter(field, set_ActivityId_7);
            app.RegisterCLRFieldBinding(field, CopyToStack_ActivityId_7, AssignFromStack_ActivityId_7);
            // TabPrefabNames is a List of String, registered with suffix _8.
            app.RegisterCLRFieldGetter(field = type.GetField("TabPrefabNames", flag), get_TabPrefabNames_8);
            app.RegisterCLRFieldSetter(field, set_TabPrefabNames_8);
            app.RegisterCLRFieldBinding(field, CopyToStack_TabPrefabNames_8, AssignFromStack_TabPrefabNames_8);
            // TicketName is a plain String field, registered with suffix _9.
            app.RegisterCLRFieldGetter(field = type.GetField("TicketName", flag), get_TicketName_9);
            app.RegisterCLRFieldSetter(field, set_TicketName_9);
            app.RegisterCLRFieldBinding(field, CopyToStack_TicketName_9, AssignFromStack_TicketName_9);
            // DropBossAtlas is a List of String, registered with suffix _10.
            app.RegisterCLRFieldGetter(field = type.GetField("DropBossAtlas", flag), get_DropBossAtlas_10);
            app.RegisterCLRFieldSetter(field, set_DropBossAtlas_10);
            app.RegisterCLRFieldBinding(field, CopyToStack_DropBossAtlas_10, AssignFromStack_DropBossAtlas_10);
            // DropBossNamePos is a List of Single, registered with suffix _11.
            app.RegisterCLRFieldGetter(field = type.GetField("DropBossNamePos", flag), get_DropBossNamePos_11);
            app.RegisterCLRFieldSetter(field, set_DropBossNamePos_11);
            app.RegisterCLRFieldBinding(field, CopyToStack_DropBossNamePos_11, AssignFromStack_DropBossNamePos_11);
            // DropBossPosAndScale is a List of Single, registered with suffix _12.
            app.RegisterCLRFieldGetter(field = type.GetField("DropBossPosAndScale", flag), get_DropBossPosAndScale_12);
            app.RegisterCLRFieldSetter(field, set_DropBossPosAndScale_12);
            app.RegisterCLRFieldBinding(field, CopyToStack_DropBossPosAndScale_12, AssignFromStack_DropBossPosAndScale_12);
            // DropBossGoCatchRoomId is the only List of Int32 among the twenty fields, so its
            // setter and AssignFromStack cast to that exact list type.
            app.RegisterCLRFieldGetter(field = type.GetField("DropBossGoCatchRoomId", flag), get_DropBossGoCatchRoomId_13);
            app.RegisterCLRFieldSetter(field, set_DropBossGoCatchRoomId_13);
            app.RegisterCLRFieldBinding(field, CopyToStack_DropBossGoCatchRoomId_13, AssignFromStack_DropBossGoCatchRoomId_13);
            // TabRedDotKey is a List of String, registered with suffix _14.
            app.RegisterCLRFieldGetter(field = type.GetField("TabRedDotKey", flag), get_TabRedDotKey_14);
            app.RegisterCLRFieldSetter(field, set_TabRedDotKey_14);
            app.RegisterCLRFieldBinding(field, CopyToStack_TabRedDotKey_14, AssignFromStack_TabRedDotKey_14);
            // The lookup string has to match the declared field name character for character,
            // including the spelling CheckBossPosAmdScale. Otherwise GetField returns null for
            // this entry.
            app.RegisterCLRFieldGetter(field = type.GetField("CheckBossPosAmdScale", flag), get_CheckBossPosAmdScale_15);
            app.RegisterCLRFieldSetter(field, set_CheckBossPosAmdScale_15);
            app.RegisterCLRFieldBinding(field, CopyToStack_CheckBossPosAmdScale_15, AssignFromStack_CheckBossPosAmdScale_15);
            // TaskBossNamePos is a List of Single, registered with suffix _16.
            app.RegisterCLRFieldGetter(field = type.GetField("TaskBossNamePos", flag), get_TaskBossNamePos_16);
            app.RegisterCLRFieldSetter(field, set_TaskBossNamePos_16);
            app.RegisterCLRFieldBinding(field, CopyToStack_TaskBossNamePos_16, AssignFromStack_TaskBossNamePos_16);
            // BigTitleName is a plain String field, registered with suffix _17.
            app.RegisterCLRFieldGetter(field = type.GetField("BigTitleName", flag), get_BigTitleName_17);
            app.RegisterCLRFieldSetter(field, set_BigTitleName_17);
            app.RegisterCLRFieldBinding(field, CopyToStack_BigTitleName_17, AssignFromStack_BigTitleName_17);
            // TabNames is a List of String, registered with suffix _18.
            app.RegisterCLRFieldGetter(field = type.GetField("TabNames", flag), get_TabNames_18);
            app.RegisterCLRFieldSetter(field, set_TabNames_18);
            app.RegisterCLRFieldBinding(field, CopyToStack_TabNames_18, AssignFromStack_TabNames_18);
            // TaskBossPosAndScale is the last registration, and its accessors close the class with
            // suffix _19.
            app.RegisterCLRFieldGetter(field = type.GetField("TaskBossPosAndScale", flag), get_TaskBossPosAndScale_19);
            app.RegisterCLRFieldSetter(field, set_TaskBossPosAndScale_19);
            app.RegisterCLRFieldBinding(field, CopyToStack_TaskBossPosAndScale_19, AssignFromStack_TaskBossPosAndScale_19);
        }
        /// <summary>
        /// Object-based getter. It casts the target and returns the String field, which is already
        /// a reference so no boxing occurs.
        /// </summary>
        static object get_FishDockIconName_0(ref object o)
        {
            // A target that is not a GrowHelpTable throws InvalidCastException at the cast. A null
            // target passes the cast and then throws NullReferenceException on the field access.
            return ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).FishDockIconName;
        }
        /// <summary>
        /// Stack-based getter. It reads the field and writes it into the stack slot at __ret.
        /// Object references are kept in __mStack, and the pointer PushObject returns is handed
        /// back to the interpreter.
        /// </summary>
        static global::ILRuntime.Runtime.Stack.StackObject* CopyToStack_FishDockIconName_0(ref object o, global::ILRuntime.Runtime.Intepreter.ILIntepreter __intp, global::ILRuntime.Runtime.Stack.StackObject* __ret, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            // The value is read once into a local, so the same reference is pushed even if another
            // write follows.
            var result_of_this_method = ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).FishDockIconName;
            // PushObject receives the managed stack because a String is a reference type and
            // cannot be stored inside the unmanaged StackObject slot itself.
            return global::ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// Object-based setter. The cast to System.String accepts null and stores it as null, and
        /// any non-string value throws InvalidCastException.
        /// </summary>
        static void set_FishDockIconName_0(ref object o, object v)
        {
            ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).FishDockIconName = (System.String)v;
        }
        /// <summary>
        /// Stack-based setter. It reads the new value from the slot at ptr_of_this_method and
        /// assigns it to the field of the target object.
        /// </summary>
        static StackObject* AssignFromStack_FishDockIconName_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            // The AppDomain is needed by StackObject.ToObject to turn the raw slot into a CLR
            // object.
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // ToObject reads the slot, using __mStack for reference values. CheckCLRTypes then
            // converts the result toward System.String before the explicit cast, so an
            // incompatible value fails at that cast.
            System.String @FishDockIconName = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).FishDockIconName = @FishDockIconName;
            // Returns the pointer it was given, so this method never moves the stack position
            // itself. Popping the slot is left to the caller.
            return ptr_of_this_method;
        }
        /// <summary>
        /// Returns the TicketAtlas list reference boxed as object. It is the same instance the
        /// field holds, not a copy.
        /// </summary>
        static object get_TicketAtlas_1(ref object o)
        {
            // Throws InvalidCastException if o is not a GrowHelpTable, as every accessor here
            // does.
            return ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).TicketAtlas;
        }
        /// <summary>
        /// Pushes the TicketAtlas list reference onto the evaluation stack, storing the reference
        /// through __mStack.
        /// </summary>
        static global::ILRuntime.Runtime.Stack.StackObject* CopyToStack_TicketAtlas_1(ref object o, global::ILRuntime.Runtime.Intepreter.ILIntepreter __intp, global::ILRuntime.Runtime.Stack.StackObject* __ret, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            // The list is captured by reference, so later edits to the same list remain visible
            // through the pushed value.
            var result_of_this_method = ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).TicketAtlas;
            // Both getters, this one and get_TicketAtlas_1, read the same field, so
            // reflection-free reads agree whichever path the interpreter takes.
            return global::ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// Casts to List of String, so a list of any other element type throws
        /// InvalidCastException, while null clears the field.
        /// </summary>
        static void set_TicketAtlas_1(ref object o, object v)
        {
            ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).TicketAtlas = (System.Collections.Generic.List<System.String>)v;
        }
        /// <summary>
        /// Writes TicketAtlas from a stack slot, using the same ToObject, CheckCLRTypes and cast
        /// sequence as the string fields.
        /// </summary>
        static StackObject* AssignFromStack_TicketAtlas_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The target type handed to CheckCLRTypes and the explicit cast must both stay List of
            // String to match the field's declared type.
            System.Collections.Generic.List<System.String> @TicketAtlas = (System.Collections.Generic.List<System.String>)typeof(System.Collections.Generic.List<System.String>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).TicketAtlas = @TicketAtlas;
            // The slot pointer is returned unchanged, exactly as in the other AssignFromStack
            // methods.
            return ptr_of_this_method;
        }
        /// <summary>
        /// Returns the LotteryBossAtlas list reference as object, with no copying.
        /// </summary>
        static object get_LotteryBossAtlas_2(ref object o)
        {
            return ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).LotteryBossAtlas;
        }
        /// <summary>
        /// Pushes LotteryBossAtlas for interpreted reads, using the same pattern as
        /// CopyToStack_TicketAtlas_1.
        /// </summary>
        static global::ILRuntime.Runtime.Stack.StackObject* CopyToStack_LotteryBossAtlas_2(ref object o, global::ILRuntime.Runtime.Intepreter.ILIntepreter __intp, global::ILRuntime.Runtime.Stack.StackObject* __ret, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).LotteryBossAtlas;
            return global::ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// Assigns a new list or null to LotteryBossAtlas. The previous list object is simply no
        /// longer referenced by this field.
        /// </summary>
        static void set_LotteryBossAtlas_2(ref object o, object v)
        {
            ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).LotteryBossAtlas = (System.Collections.Generic.List<System.String>)v;
        }
        /// <summary>
        /// Writes LotteryBossAtlas from the slot at ptr_of_this_method and returns that same
        /// pointer.
        /// </summary>
        static StackObject* AssignFromStack_LotteryBossAtlas_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Collections.Generic.List<System.String> @LotteryBossAtlas = (System.Collections.Generic.List<System.String>)typeof(System.Collections.Generic.List<System.String>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).LotteryBossAtlas = @LotteryBossAtlas;
            return ptr_of_this_method;
        }
        /// <summary>
        /// Returns SmallTitleName as object. A null field yields null.
        /// </summary>
        static object get_SmallTitleName_3(ref object o)
        {
            return ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).SmallTitleName;
        }
        /// <summary>
        /// Pushes SmallTitleName onto the evaluation stack for interpreted reads.
        /// </summary>
        static global::ILRuntime.Runtime.Stack.StackObject* CopyToStack_SmallTitleName_3(ref object o, global::ILRuntime.Runtime.Intepreter.ILIntepreter __intp, global::ILRuntime.Runtime.Stack.StackObject* __ret, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).SmallTitleName;
            return global::ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// A non-string value throws InvalidCastException, and null is stored as null.
        /// </summary>
        static void set_SmallTitleName_3(ref object o, object v)
        {
            ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).SmallTitleName = (System.String)v;
        }
        /// <summary>
        /// Reads a String from the slot and stores it in SmallTitleName.
        /// </summary>
        static StackObject* AssignFromStack_SmallTitleName_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @SmallTitleName = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).SmallTitleName = @SmallTitleName;
            return ptr_of_this_method;
        }
        /// <summary>
        /// The field is a List of Single, so the getter returns the list and any script-side change
        /// to its elements alters the stored values.
        /// </summary>
        static object get_LotteryBossNamePos_4(ref object o)
        {
            return ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).LotteryBossNamePos;
        }
        /// <summary>
        /// Pushes the LotteryBossNamePos list reference. No float values are copied onto the stack
        /// individually.
        /// </summary>
        static global::ILRuntime.Runtime.Stack.StackObject* CopyToStack_LotteryBossNamePos_4(ref object o, global::ILRuntime.Runtime.Intepreter.ILIntepreter __intp, global::ILRuntime.Runtime.Stack.StackObject* __ret, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).LotteryBossNamePos;
            return global::ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// Requires exactly a List of Single. A List of Double or of Int32 throws
        /// InvalidCastException here.
        /// </summary>
        static void set_LotteryBossNamePos_4(ref object o, object v)
        {
            ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).LotteryBossNamePos = (System.Collections.Generic.List<System.Single>)v;
        }
        /// <summary>
        /// Writes LotteryBossNamePos from a slot, with CheckCLRTypes targeting List of Single.
        /// </summary>
        static StackObject* AssignFromStack_LotteryBossNamePos_4(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Collections.Generic.List<System.Single> @LotteryBossNamePos = (System.Collections.Generic.List<System.Single>)typeof(System.Collections.Generic.List<System.Single>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).LotteryBossNamePos = @LotteryBossNamePos;
            return ptr_of_this_method;
        }
        /// <summary>
        /// Returns LotteryBossPosAndScale as object.
        /// </summary>
        static object get_LotteryBossPosAndScale_5(ref object o)
        {
            return ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).LotteryBossPosAndScale;
        }
        /// <summary>
        /// Pushes the LotteryBossPosAndScale list reference onto the evaluation stack.
        /// </summary>
        static global::ILRuntime.Runtime.Stack.StackObject* CopyToStack_LotteryBossPosAndScale_5(ref object o, global::ILRuntime.Runtime.Intepreter.ILIntepreter __intp, global::ILRuntime.Runtime.Stack.StackObject* __ret, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).LotteryBossPosAndScale;
            return global::ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// Stores the given List of Single, or null, in LotteryBossPosAndScale.
        /// </summary>
        static void set_LotteryBossPosAndScale_5(ref object o, object v)
        {
            ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).LotteryBossPosAndScale = (System.Collections.Generic.List<System.Single>)v;
        }
        /// <summary>
        /// Converts the slot value to List of Single and assigns it to LotteryBossPosAndScale.
        /// </summary>
        static StackObject* AssignFromStack_LotteryBossPosAndScale_5(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Collections.Generic.List<System.Single> @LotteryBossPosAndScale = (System.Collections.Generic.List<System.Single>)typeof(System.Collections.Generic.List<System.Single>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).LotteryBossPosAndScale = @LotteryBossPosAndScale;
            return ptr_of_this_method;
        }
        /// <summary>
        /// Returns the BossNames list as object.
        /// </summary>
        static object get_BossNames_6(ref object o)
        {
            return ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).BossNames;
        }
        /// <summary>
        /// Pushes the BossNames list reference onto the evaluation stack.
        /// </summary>
        static global::ILRuntime.Runtime.Stack.StackObject* CopyToStack_BossNames_6(ref object o, global::ILRuntime.Runtime.Intepreter.ILIntepreter __intp, global::ILRuntime.Runtime.Stack.StackObject* __ret, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).BossNames;
            return global::ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// Stores a List of String, or null, in BossNames.
        /// </summary>
        static void set_BossNames_6(ref object o, object v)
        {
            ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).BossNames = (System.Collections.Generic.List<System.String>)v;
        }
        /// <summary>
        /// Assigns BossNames from the slot at ptr_of_this_method and returns that pointer
        /// unchanged.
        /// </summary>
        static StackObject* AssignFromStack_BossNames_6(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Collections.Generic.List<System.String> @BossNames = (System.Collections.Generic.List<System.String>)typeof(System.Collections.Generic.List<System.String>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).BossNames = @BossNames;
            return ptr_of_this_method;
        }
        /// <summary>
        /// ActivityId is a String, so the getter returns it without boxing.
        /// </summary>
        static object get_ActivityId_7(ref object o)
        {
            return ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).ActivityId;
        }
        /// <summary>
        /// Pushes the ActivityId string onto the evaluation stack through __mStack.
        /// </summary>
        static global::ILRuntime.Runtime.Stack.StackObject* CopyToStack_ActivityId_7(ref object o, global::ILRuntime.Runtime.Intepreter.ILIntepreter __intp, global::ILRuntime.Runtime.Stack.StackObject* __ret, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).ActivityId;
            return global::ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// Assignment accepts only a String or null. A numeric id must be converted to text before
        /// it is stored here.
        /// </summary>
        static void set_ActivityId_7(ref object o, object v)
        {
            ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).ActivityId = (System.String)v;
        }
        /// <summary>
        /// Reads a String from the slot through CheckCLRTypes and stores it in ActivityId.
        /// </summary>
        static StackObject* AssignFromStack_ActivityId_7(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @ActivityId = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).ActivityId = @ActivityId;
            return ptr_of_this_method;
        }
        /// <summary>
        /// Returns the TabPrefabNames list as object.
        /// </summary>
        static object get_TabPrefabNames_8(ref object o)
        {
            return ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).TabPrefabNames;
        }
        /// <summary>
        /// Pushes the TabPrefabNames list reference onto the evaluation stack.
        /// </summary>
        static global::ILRuntime.Runtime.Stack.StackObject* CopyToStack_TabPrefabNames_8(ref object o, global::ILRuntime.Runtime.Intepreter.ILIntepreter __intp, global::ILRuntime.Runtime.Stack.StackObject* __ret, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).TabPrefabNames;
            return global::ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// Stores a List of String, or null, in TabPrefabNames.
        /// </summary>
        static void set_TabPrefabNames_8(ref object o, object v)
        {
            ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).TabPrefabNames = (System.Collections.Generic.List<System.String>)v;
        }
        /// <summary>
        /// Assigns TabPrefabNames from a stack slot and returns the slot pointer.
        /// </summary>
        static StackObject* AssignFromStack_TabPrefabNames_8(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Collections.Generic.List<System.String> @TabPrefabNames = (System.Collections.Generic.List<System.String>)typeof(System.Collections.Generic.List<System.String>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).TabPrefabNames = @TabPrefabNames;
            return ptr_of_this_method;
        }
        /// <summary>
        /// Returns TicketName as object.
        /// </summary>
        static object get_TicketName_9(ref object o)
        {
            return ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).TicketName;
        }
        /// <summary>
        /// Pushes the TicketName string onto the evaluation stack.
        /// </summary>
        static global::ILRuntime.Runtime.Stack.StackObject* CopyToStack_TicketName_9(ref object o, global::ILRuntime.Runtime.Intepreter.ILIntepreter __intp, global::ILRuntime.Runtime.Stack.StackObject* __ret, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).TicketName;
            return global::ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// Stores a String, or null, in TicketName.
        /// </summary>
        static void set_TicketName_9(ref object o, object v)
        {
            ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).TicketName = (System.String)v;
        }
        /// <summary>
        /// Reads a String from the slot and stores it in TicketName.
        /// </summary>
        static StackObject* AssignFromStack_TicketName_9(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @TicketName = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).TicketName = @TicketName;
            return ptr_of_this_method;
        }
        /// <summary>
        /// Returns the DropBossAtlas list as object.
        /// </summary>
        static object get_DropBossAtlas_10(ref object o)
        {
            return ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).DropBossAtlas;
        }
        /// <summary>
        /// Pushes the DropBossAtlas list reference onto the evaluation stack.
        /// </summary>
        static global::ILRuntime.Runtime.Stack.StackObject* CopyToStack_DropBossAtlas_10(ref object o, global::ILRuntime.Runtime.Intepreter.ILIntepreter __intp, global::ILRuntime.Runtime.Stack.StackObject* __ret, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).DropBossAtlas;
            return global::ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// Stores a List of String, or null, in DropBossAtlas.
        /// </summary>
        static void set_DropBossAtlas_10(ref object o, object v)
        {
            ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).DropBossAtlas = (System.Collections.Generic.List<System.String>)v;
        }
        /// <summary>
        /// Assigns DropBossAtlas from a stack slot and returns the slot pointer.
        /// </summary>
        static StackObject* AssignFromStack_DropBossAtlas_10(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Collections.Generic.List<System.String> @DropBossAtlas = (System.Collections.Generic.List<System.String>)typeof(System.Collections.Generic.List<System.String>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).DropBossAtlas = @DropBossAtlas;
            return ptr_of_this_method;
        }
        /// <summary>
        /// Returns the DropBossNamePos list of Single as object.
        /// </summary>
        static object get_DropBossNamePos_11(ref object o)
        {
            return ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).DropBossNamePos;
        }
        /// <summary>
        /// Pushes the DropBossNamePos list reference onto the evaluation stack.
        /// </summary>
        static global::ILRuntime.Runtime.Stack.StackObject* CopyToStack_DropBossNamePos_11(ref object o, global::ILRuntime.Runtime.Intepreter.ILIntepreter __intp, global::ILRuntime.Runtime.Stack.StackObject* __ret, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).DropBossNamePos;
            return global::ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// Requires a List of Single. Any other list type throws InvalidCastException.
        /// </summary>
        static void set_DropBossNamePos_11(ref object o, object v)
        {
            ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).DropBossNamePos = (System.Collections.Generic.List<System.Single>)v;
        }
        /// <summary>
        /// Converts the slot value to List of Single and assigns it to DropBossNamePos.
        /// </summary>
        static StackObject* AssignFromStack_DropBossNamePos_11(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Collections.Generic.List<System.Single> @DropBossNamePos = (System.Collections.Generic.List<System.Single>)typeof(System.Collections.Generic.List<System.Single>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).DropBossNamePos = @DropBossNamePos;
            return ptr_of_this_method;
        }
        /// <summary>
        /// Returns the DropBossPosAndScale list as object.
        /// </summary>
        static object get_DropBossPosAndScale_12(ref object o)
        {
            return ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).DropBossPosAndScale;
        }
        /// <summary>
        /// Pushes the DropBossPosAndScale list reference onto the evaluation stack.
        /// </summary>
        static global::ILRuntime.Runtime.Stack.StackObject* CopyToStack_DropBossPosAndScale_12(ref object o, global::ILRuntime.Runtime.Intepreter.ILIntepreter __intp, global::ILRuntime.Runtime.Stack.StackObject* __ret, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).DropBossPosAndScale;
            return global::ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// Stores a List of Single, or null, in DropBossPosAndScale.
        /// </summary>
        static void set_DropBossPosAndScale_12(ref object o, object v)
        {
            ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).DropBossPosAndScale = (System.Collections.Generic.List<System.Single>)v;
        }
        /// <summary>
        /// Assigns DropBossPosAndScale from a stack slot and returns the slot pointer.
        /// </summary>
        static StackObject* AssignFromStack_DropBossPosAndScale_12(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Collections.Generic.List<System.Single> @DropBossPosAndScale = (System.Collections.Generic.List<System.Single>)typeof(System.Collections.Generic.List<System.Single>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).DropBossPosAndScale = @DropBossPosAndScale;
            return ptr_of_this_method;
        }
        /// <summary>
        /// Returns the DropBossGoCatchRoomId list of Int32 as object. The list is a reference type,
        /// so its integers are not boxed individually.
        /// </summary>
        static object get_DropBossGoCatchRoomId_13(ref object o)
        {
            return ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).DropBossGoCatchRoomId;
        }
        /// <summary>
        /// Pushes the DropBossGoCatchRoomId list reference onto the evaluation stack.
        /// </summary>
        static global::ILRuntime.Runtime.Stack.StackObject* CopyToStack_DropBossGoCatchRoomId_13(ref object o, global::ILRuntime.Runtime.Intepreter.ILIntepreter __intp, global::ILRuntime.Runtime.Stack.StackObject* __ret, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).DropBossGoCatchRoomId;
            return global::ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// Requires exactly a List of Int32. A List of Int64 or of Single throws
        /// InvalidCastException.
        /// </summary>
        static void set_DropBossGoCatchRoomId_13(ref object o, object v)
        {
            ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).DropBossGoCatchRoomId = (System.Collections.Generic.List<System.Int32>)v;
        }
        /// <summary>
        /// The only AssignFromStack here that targets List of Int32, both in the CheckCLRTypes call
        /// and in the explicit cast.
        /// </summary>
        static StackObject* AssignFromStack_DropBossGoCatchRoomId_13(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Collections.Generic.List<System.Int32> @DropBossGoCatchRoomId = (System.Collections.Generic.List<System.Int32>)typeof(System.Collections.Generic.List<System.Int32>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).DropBossGoCatchRoomId = @DropBossGoCatchRoomId;
            return ptr_of_this_method;
        }
        /// <summary>
        /// Returns the TabRedDotKey list as object.
        /// </summary>
        static object get_TabRedDotKey_14(ref object o)
        {
            return ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).TabRedDotKey;
        }
        /// <summary>
        /// Pushes the TabRedDotKey list reference onto the evaluation stack.
        /// </summary>
        static global::ILRuntime.Runtime.Stack.StackObject* CopyToStack_TabRedDotKey_14(ref object o, global::ILRuntime.Runtime.Intepreter.ILIntepreter __intp, global::ILRuntime.Runtime.Stack.StackObject* __ret, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).TabRedDotKey;
            return global::ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// Stores a List of String, or null, in TabRedDotKey.
        /// </summary>
        static void set_TabRedDotKey_14(ref object o, object v)
        {
            ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).TabRedDotKey = (System.Collections.Generic.List<System.String>)v;
        }
        /// <summary>
        /// Assigns TabRedDotKey from a stack slot and returns the slot pointer.
        /// </summary>
        static StackObject* AssignFromStack_TabRedDotKey_14(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Collections.Generic.List<System.String> @TabRedDotKey = (System.Collections.Generic.List<System.String>)typeof(System.Collections.Generic.List<System.String>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).TabRedDotKey = @TabRedDotKey;
            return ptr_of_this_method;
        }
        /// <summary>
        /// Returns CheckBossPosAmdScale, a List of Single, as object, using the field's name as
        /// declared.
        /// </summary>
        static object get_CheckBossPosAmdScale_15(ref object o)
        {
            return ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).CheckBossPosAmdScale;
        }
        /// <summary>
        /// Pushes the CheckBossPosAmdScale list reference onto the evaluation stack.
        /// </summary>
        static global::ILRuntime.Runtime.Stack.StackObject* CopyToStack_CheckBossPosAmdScale_15(ref object o, global::ILRuntime.Runtime.Intepreter.ILIntepreter __intp, global::ILRuntime.Runtime.Stack.StackObject* __ret, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).CheckBossPosAmdScale;
            return global::ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// Stores a List of Single, or null, in CheckBossPosAmdScale.
        /// </summary>
        static void set_CheckBossPosAmdScale_15(ref object o, object v)
        {
            ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).CheckBossPosAmdScale = (System.Collections.Generic.List<System.Single>)v;
        }
        /// <summary>
        /// Converts the slot value to List of Single and assigns it to CheckBossPosAmdScale.
        /// </summary>
        static StackObject* AssignFromStack_CheckBossPosAmdScale_15(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Collections.Generic.List<System.Single> @CheckBossPosAmdScale = (System.Collections.Generic.List<System.Single>)typeof(System.Collections.Generic.List<System.Single>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).CheckBossPosAmdScale = @CheckBossPosAmdScale;
            return ptr_of_this_method;
        }
        /// <summary>
        /// Returns the TaskBossNamePos list as object.
        /// </summary>
        static object get_TaskBossNamePos_16(ref object o)
        {
            return ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).TaskBossNamePos;
        }
        /// <summary>
        /// Pushes the TaskBossNamePos list reference onto the evaluation stack.
        /// </summary>
        static global::ILRuntime.Runtime.Stack.StackObject* CopyToStack_TaskBossNamePos_16(ref object o, global::ILRuntime.Runtime.Intepreter.ILIntepreter __intp, global::ILRuntime.Runtime.Stack.StackObject* __ret, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).TaskBossNamePos;
            return global::ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// Stores a List of Single, or null, in TaskBossNamePos.
        /// </summary>
        static void set_TaskBossNamePos_16(ref object o, object v)
        {
            ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).TaskBossNamePos = (System.Collections.Generic.List<System.Single>)v;
        }
        /// <summary>
        /// Assigns TaskBossNamePos from a stack slot and returns the slot pointer.
        /// </summary>
        static StackObject* AssignFromStack_TaskBossNamePos_16(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Collections.Generic.List<System.Single> @TaskBossNamePos = (System.Collections.Generic.List<System.Single>)typeof(System.Collections.Generic.List<System.Single>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).TaskBossNamePos = @TaskBossNamePos;
            return ptr_of_this_method;
        }
        /// <summary>
        /// Returns BigTitleName as object.
        /// </summary>
        static object get_BigTitleName_17(ref object o)
        {
            return ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).BigTitleName;
        }
        /// <summary>
        /// Pushes the BigTitleName string onto the evaluation stack.
        /// </summary>
        static global::ILRuntime.Runtime.Stack.StackObject* CopyToStack_BigTitleName_17(ref object o, global::ILRuntime.Runtime.Intepreter.ILIntepreter __intp, global::ILRuntime.Runtime.Stack.StackObject* __ret, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).BigTitleName;
            return global::ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// Stores a String, or null, in BigTitleName.
        /// </summary>
        static void set_BigTitleName_17(ref object o, object v)
        {
            ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).BigTitleName = (System.String)v;
        }
        /// <summary>
        /// Reads a String from the slot and stores it in BigTitleName.
        /// </summary>
        static StackObject* AssignFromStack_BigTitleName_17(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @BigTitleName = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).BigTitleName = @BigTitleName;
            return ptr_of_this_method;
        }
        /// <summary>
        /// Returns the TabNames list as object.
        /// </summary>
        static object get_TabNames_18(ref object o)
        {
            return ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).TabNames;
        }
        /// <summary>
        /// Pushes the TabNames list reference onto the evaluation stack.
        /// </summary>
        static global::ILRuntime.Runtime.Stack.StackObject* CopyToStack_TabNames_18(ref object o, global::ILRuntime.Runtime.Intepreter.ILIntepreter __intp, global::ILRuntime.Runtime.Stack.StackObject* __ret, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).TabNames;
            return global::ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// Stores a List of String, or null, in TabNames.
        /// </summary>
        static void set_TabNames_18(ref object o, object v)
        {
            ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).TabNames = (System.Collections.Generic.List<System.String>)v;
        }
        /// <summary>
        /// Assigns TabNames from a stack slot and returns the slot pointer.
        /// </summary>
        static StackObject* AssignFromStack_TabNames_18(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Collections.Generic.List<System.String> @TabNames = (System.Collections.Generic.List<System.String>)typeof(System.Collections.Generic.List<System.String>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).TabNames = @TabNames;
            return ptr_of_this_method;
        }
        /// <summary>
        /// Returns the TaskBossPosAndScale list as object. It is the last of the twenty fields
        /// registered in Register.
        /// </summary>
        static object get_TaskBossPosAndScale_19(ref object o)
        {
            return ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).TaskBossPosAndScale;
        }
        /// <summary>
        /// Pushes the TaskBossPosAndScale list reference onto the evaluation stack.
        /// </summary>
        static global::ILRuntime.Runtime.Stack.StackObject* CopyToStack_TaskBossPosAndScale_19(ref object o, global::ILRuntime.Runtime.Intepreter.ILIntepreter __intp, global::ILRuntime.Runtime.Stack.StackObject* __ret, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).TaskBossPosAndScale;
            return global::ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// Stores a List of Single, or null, in TaskBossPosAndScale. Because GrowHelpTable is a
        /// reference type, the write lands on the object o refers to.
        /// </summary>
        static void set_TaskBossPosAndScale_19(ref object o, object v)
        {
            ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).TaskBossPosAndScale = (System.Collections.Generic.List<System.Single>)v;
        }
        /// <summary>
        /// Converts the slot value to List of Single and assigns it to TaskBossPosAndScale, leaving
        /// the stack position to the caller.
        /// </summary>
        static StackObject* AssignFromStack_TaskBossPosAndScale_19(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Collections.Generic.List<System.Single> @TaskBossPosAndScale = (System.Collections.Generic.List<System.Single>)typeof(System.Collections.Generic.List<System.Single>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgGrowHelpNew.GrowHelpTable)o).TaskBossPosAndScale = @TaskBossPosAndScale;
            return ptr_of_this_method;
        }
    }
}
