/*
 * Exposes the public fields of Fish.Config.CfgArtifactComing.ArtifactComingUI to the ILRuntime
 * interpreter, so interpreted code can read and write them through registered delegates. Register
 * gives the AppDomain four delegates for each of the 27 fields: a boxed getter, a boxed setter,
 * and a pair of stack-level delegates that move the value between the field and an interpreter
 * StackObject slot. A field's four methods share the numeric suffix of its position in Register.
 * The string fields and the List<int> field pass their references through the managed object list
 * __mStack. The two int fields are written straight into the slot's Value. Register must run on
 * the domain before any of these delegates can be used.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using ILRuntime.CLR.Utils;
using ILRuntime.Other;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    /// <summary>
    /// Marked unsafe because the CopyToStack and AssignFromStack delegates take and return raw
    /// StackObject pointers.
    /// </summary>
    unsafe class Fish_Config_Binding_CfgArtifactComing_Binding_ArtifactComingUI_Binding
    {
        /// <summary>
        /// Call this once with the AppDomain that runs the interpreted code. Each field gets three
        /// registrations in the fixed order getter, setter, binding. The FieldInfo looked up by the
        /// inline assignment inside the getter call is reused by the two calls after it. The getter
        /// line of each triple must therefore stay first; if it moved, the setter and binding would
        /// be registered against the previous field.
        /// </summary>
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly limits the lookup to fields declared on ArtifactComingUI itself, so a
            // public field inherited from a base type would not be found by name. Instance and
            // Static together let either kind of field match.
            BindingFlags flag = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public;
            // This single Type object serves all 27 GetField lookups below.
            Type type = typeof(global::Fish.Config.CfgArtifactComing.ArtifactComingUI);
            // Reassigned once per field inside each getter registration and read by the two
            // registrations that follow it.
            FieldInfo field;
            // Suffix 0. GetField matches names exactly and is case-sensitive, so each string
            // literal must spell the field as declared. The same three-call pattern repeats for
            // suffixes 1 through 26.
            app.RegisterCLRFieldGetter(field = type.GetField("PrefabBundleName", flag), get_PrefabBundleName_0);
            app.RegisterCLRFieldSetter(field, set_PrefabBundleName_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_PrefabBundleName_0, AssignFromStack_PrefabBundleName_0);
            app.RegisterCLRFieldGetter(field = type.GetField("FacePrefab", flag), get_FacePrefab_1);
            app.RegisterCLRFieldSetter(field, set_FacePrefab_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_FacePrefab_1, AssignFromStack_FacePrefab_1);
            app.RegisterCLRFieldGetter(field = type.GetField("AtlasBundleName", flag), get_AtlasBundleName_2);
            app.RegisterCLRFieldSetter(field, set_AtlasBundleName_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_AtlasBundleName_2, AssignFromStack_AtlasBundleName_2);
            app.RegisterCLRFieldGetter(field = type.GetField("PrivilegeNameImgName", flag), get_PrivilegeNameImgName_3);
            app.RegisterCLRFieldSetter(field, set_PrivilegeNameImgName_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_PrivilegeNameImgName_3, AssignFromStack_PrivilegeNameImgName_3);
            // Suffix 4 is the only field of type List<int>. Its delegates pass the list reference
            // itself, never a copy of its items.
            app.RegisterCLRFieldGetter(field = type.GetField("AccessMethodList", flag), get_AccessMethodList_4);
            app.RegisterCLRFieldSetter(field, set_AccessMethodList_4);
            app.RegisterCLRFieldBinding(field, CopyToStack_AccessMethodList_4, AssignFromStack_AccessMethodList_4);
            app.RegisterCLRFieldGetter(field = type.GetField("EquipSkinPrefab", flag), get_EquipSkinPrefab_5);
            app.RegisterCLRFieldSetter(field, set_EquipSkinPrefab_5);
            app.RegisterCLRFieldBinding(field, CopyToStack_EquipSkinPrefab_5, AssignFromStack_EquipSkinPrefab_5);
            // ItemId (6) and ChooseReport (7) are the two int fields. Their binding pair writes
            // the number into the slot directly instead of going through __mStack.
            app.RegisterCLRFieldGetter(field = type.GetField("ItemId", flag), get_ItemId_6);
            app.RegisterCLRFieldSetter(field, set_ItemId_6);
            app.RegisterCLRFieldBinding(field, CopyToStack_ItemId_6, AssignFromStack_ItemId_6);
            app.RegisterCLRFieldGetter(field = type.GetField("ChooseReport", flag), get_ChooseReport_7);
            app.RegisterCLRFieldSetter(field, set_ChooseReport_7);
            app.RegisterCLRFieldBinding(field, CopyToStack_ChooseReport_7, AssignFromStack_ChooseReport_7);
            app.RegisterCLRFieldGetter(field = type.GetField("LightPrefabNormal", flag), get_LightPrefabNormal_8);
            app.RegisterCLRFieldSetter(field, set_LightPrefabNormal_8);
            app.RegisterCLRFieldBinding(field, CopyToStack_LightPrefabNormal_8, AssignFromStack_LightPrefabNormal_8);
            app.RegisterCLRFieldGetter(field = type.GetField("LightPrefabBig", flag), get_LightPrefabBig_9);
            app.RegisterCLRFieldSetter(field, set_LightPrefabBig_9);
            app.RegisterCLRFieldBinding(field, CopyToStack_LightPrefabBig_9, AssignFromStack_LightPrefabBig_9);
            app.RegisterCLRFieldGetter(field = type.GetField("TripodEffectPath", flag), get_TripodEffectPath_10);
            app.RegisterCLRFieldSetter(field, set_TripodEffectPath_10);
            app.RegisterCLRFieldBinding(field, CopyToStack_TripodEffectPath_10, AssignFromStack_TripodEffectPath_10);
            app.RegisterCLRFieldGetter(field = type.GetField("LotteryAnimName", flag), get_LotteryAnimName_11);
            app.RegisterCLRFieldSetter(field, set_LotteryAnimName_11);
            app.RegisterCLRFieldBinding(field, CopyToStack_LotteryAnimName_11, AssignFromStack_LotteryAnimName_11);
            app.RegisterCLRFieldGetter(field = type.GetField("EmptyPrefab", flag), get_EmptyPrefab_12);
            app.RegisterCLRFieldSetter(field, set_EmptyPrefab_12);
            app.RegisterCLRFieldBinding(field, CopyToStack_EmptyPrefab_12, AssignFromStack_EmptyPrefab_12);
            app.RegisterCLRFieldGetter(field = type.GetField("EmptyBoxImg", flag), get_EmptyBoxImg_13);
            app.RegisterCLRFieldSetter(field, set_EmptyBoxImg_13);
            app.RegisterCLRFieldBinding(field, CopyToStack_EmptyBoxImg_13, AssignFromStack_EmptyBoxImg_13);
            app.RegisterCLRFieldGetter(field = type.GetField("LotteryTripodModel", flag), get_LotteryTripodModel_14);
            app.RegisterCLRFieldSetter(field, set_LotteryTripodModel_14);
            app.RegisterCLRFieldBinding(field, CopyToStack_LotteryTripodModel_14, AssignFromStack_LotteryTripodModel_14);
            app.RegisterCLRFieldGetter(field = type.GetField("NamePrefabBefall", flag), get_NamePrefabBefall_15);
            app.RegisterCLRFieldSetter(field, set_NamePrefabBefall_15);
            app.RegisterCLRFieldBinding(field, CopyToStack_NamePrefabBefall_15, AssignFromStack_NamePrefabBefall_15);
            app.RegisterCLRFieldGetter(field = type.GetField("DockIconLobbyImg", flag), get_DockIconLobbyImg_16);
            app.RegisterCLRFieldSetter(field, set_DockIconLobbyImg_16);
            app.RegisterCLRFieldBinding(field, CopyToStack_DockIconLobbyImg_16, AssignFromStack_DockIconLobbyImg_16);
            app.RegisterCLRFieldGetter(field = type.GetField("DockIconFishImg", flag), get_DockIconFishImg_17);
            app.RegisterCLRFieldSetter(field, set_DockIconFishImg_17);
            app.RegisterCLRFieldBinding(field, CopyToStack_DockIconFishImg_17, AssignFromStack_DockIconFishImg_17);
            app.RegisterCLRFieldGetter(field = type.GetField("ChooseIconImgName", flag), get_ChooseIconImgName_18);
            app.RegisterCLRFieldSetter(field, set_ChooseIconImgName_18);
            app.RegisterCLRFieldBinding(field, CopyToStack_ChooseIconImgName_18, AssignFromStack_ChooseIconImgName_18);
            app.RegisterCLRFieldGetter(field = type.GetField("ChooseTitleImgName", flag), get_ChooseTitleImgName_19);
            app.RegisterCLRFieldSetter(field, set_ChooseTitleImgName_19);
            app.RegisterCLRFieldBinding(field, CopyToStack_ChooseTitleImgName_19, AssignFromStack_ChooseTitleImgName_19);
            app.RegisterCLRFieldGetter(field = type.GetField("ChooseTitleName", flag), get_ChooseTitleName_20);
            app.RegisterCLRFieldSetter(field, set_ChooseTitleName_20);
            app.RegisterCLRFieldBinding(field, CopyToStack_ChooseTitleName_20, AssignFromStack_ChooseTitleName_20);
            app.RegisterCLRFieldGetter(field = type.GetField("FrameBgPrefab", flag), get_FrameBgPrefab_21);
            app.RegisterCLRFieldSetter(field, set_FrameBgPrefab_21);
            app.RegisterCLRFieldBinding(field, CopyToStack_FrameBgPrefab_21, AssignFromStack_FrameBgPrefab_21);
            app.RegisterCLRFieldGetter(field = type.GetField("PrivilegeDesc", flag), get_PrivilegeDesc_22);
            app.RegisterCLRFieldSetter(field, set_PrivilegeDesc_22);
            app.RegisterCLRFieldBinding(field, CopyToStack_PrivilegeDesc_22, AssignFromStack_PrivilegeDesc_22);
            app.RegisterCLRFieldGetter(field = type.GetField("NamePrefabForge", flag), get_NamePrefabForge_23);
            app.RegisterCLRFieldSetter(field, set_NamePrefabForge_23);
            app.RegisterCLRFieldBinding(field, CopyToStack_NamePrefabForge_23, AssignFromStack_NamePrefabForge_23);
            app.RegisterCLRFieldGetter(field = type.GetField("ForgeLevelCellFrame", flag), get_ForgeLevelCellFrame_24);
            app.RegisterCLRFieldSetter(field, set_ForgeLevelCellFrame_24);
            app.RegisterCLRFieldBinding(field, CopyToStack_ForgeLevelCellFrame_24, AssignFromStack_ForgeLevelCellFrame_24);
            app.RegisterCLRFieldGetter(field = type.GetField("ForgeLevelIconFrame", flag), get_ForgeLevelIconFrame_25);
            app.RegisterCLRFieldSetter(field, set_ForgeLevelIconFrame_25);
            app.RegisterCLRFieldBinding(field, CopyToStack_ForgeLevelIconFrame_25, AssignFromStack_ForgeLevelIconFrame_25);
            app.RegisterCLRFieldGetter(field = type.GetField("MainBgPrefab", flag), get_MainBgPrefab_26);
            app.RegisterCLRFieldSetter(field, set_MainBgPrefab_26);
            // Last triple, suffix 26, which brings the total to 27 fields: 24 strings, 2 ints and
            // 1 list.
            app.RegisterCLRFieldBinding(field, CopyToStack_MainBgPrefab_26, AssignFromStack_MainBgPrefab_26);
        }


        /// <summary>
        /// Boxed getter. o must be an ArtifactComingUI, or the cast throws InvalidCastException; a
        /// null o throws NullReferenceException on the field read. The stored reference is returned
        /// as is, so a null field yields null.
        /// </summary>
        static object get_PrefabBundleName_0(ref object o)
        {
            return ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).PrefabBundleName;
        }

        /// <summary>
        /// Fast read path. Reads the field and hands it to ILIntepreter.PushObject, which records
        /// the reference in __mStack because an unmanaged StackObject cannot hold a managed
        /// reference. The pointer PushObject returns goes straight back to the caller.
        /// </summary>
        static StackObject* CopyToStack_PrefabBundleName_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            // The field is read once, at call time. If the field is reassigned later, the value
            // already pushed does not change.
            var result_of_this_method = ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).PrefabBundleName;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Boxed setter. v is cast to string, so null stores null, and any other type throws
        /// InvalidCastException before the field changes.
        /// </summary>
        static void set_PrefabBundleName_0(ref object o, object v)
        {
            ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).PrefabBundleName = (string)v;
        }

        /// <summary>
        /// Fast write path. Resolves the slot at ptr_of_this_method to an object, passes it through
        /// CheckCLRTypes for the string target, casts it and stores it. Unlike the boxed setter,
        /// this path adjusts the interpreter's value before the cast.
        /// </summary>
        static StackObject* AssignFromStack_PrefabBundleName_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            // StackObject.ToObject needs the domain to turn the slot, together with __mStack, into
            // a CLR object.
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The steps run in the order ToObject, CheckCLRTypes, cast. A non-string result throws
            // at the cast, before the assignment, so the field keeps its old value.
            string @PrefabBundleName = (string)typeof(string).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).PrefabBundleName = @PrefabBundleName;
            // The pointer goes back unchanged; the slot is not cleared or moved here.
            return ptr_of_this_method;
        }

        /// <summary>
        /// Same boxed read as suffix 0, here for FacePrefab. o is taken by ref, but this method
        /// only reads it and never reassigns it.
        /// </summary>
        static object get_FacePrefab_1(ref object o)
        {
            return ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).FacePrefab;
        }

        /// <summary>
        /// Pushes the FacePrefab reference through __mStack. The StackObject at __ret only ends up
        /// describing where that reference sits.
        /// </summary>
        static StackObject* CopyToStack_FacePrefab_1(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).FacePrefab;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Boxed write for FacePrefab. This path skips CheckCLRTypes, so v must already be a real
        /// string or null.
        /// </summary>
        static void set_FacePrefab_1(ref object o, object v)
        {
            ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).FacePrefab = (string)v;
        }

        static StackObject* AssignFromStack_FacePrefab_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Only a string or null survives the cast, so a slot holding another object type
            // cannot overwrite FacePrefab.
            string @FacePrefab = (string)typeof(string).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).FacePrefab = @FacePrefab;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Strings are immutable, so a caller holding the returned AtlasBundleName cannot change
        /// the stored text through it; only the setters can.
        /// </summary>
        static object get_AtlasBundleName_2(ref object o)
        {
            return ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).AtlasBundleName;
        }

        /// <summary>
        /// Field read and push for AtlasBundleName, the same reference path that all 24 string
        /// fields use.
        /// </summary>
        static StackObject* CopyToStack_AtlasBundleName_2(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).AtlasBundleName;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// An InvalidCastException here leaves AtlasBundleName untouched, since the cast happens
        /// before the store.
        /// </summary>
        static void set_AtlasBundleName_2(ref object o, object v)
        {
            ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).AtlasBundleName = (string)v;
        }

        /// <summary>
        /// A slot that resolves to null gives a null AtlasBundleName, because the string cast
        /// accepts null.
        /// </summary>
        static StackObject* AssignFromStack_AtlasBundleName_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            string @AtlasBundleName = (string)typeof(string).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).AtlasBundleName = @AtlasBundleName;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Boxed read of PrivilegeNameImgName; a cast failure on o throws before the field is
        /// touched.
        /// </summary>
        static object get_PrivilegeNameImgName_3(ref object o)
        {
            return ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).PrivilegeNameImgName;
        }

        /// <summary>
        /// The interpreter receives the same string instance the field holds; no copy is made.
        /// </summary>
        static StackObject* CopyToStack_PrivilegeNameImgName_3(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).PrivilegeNameImgName;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Replaces PrivilegeNameImgName with v, which must be a string or null.
        /// </summary>
        static void set_PrivilegeNameImgName_3(ref object o, object v)
        {
            ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).PrivilegeNameImgName = (string)v;
        }

        /// <summary>
        /// Stack write for PrivilegeNameImgName; the value is converted from the slot, normalized
        /// and cast before the store.
        /// </summary>
        static StackObject* AssignFromStack_PrivilegeNameImgName_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            string @PrivilegeNameImgName = (string)typeof(string).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).PrivilegeNameImgName = @PrivilegeNameImgName;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Returns the list object itself. Adding to or removing from it through the result changes
        /// the AccessMethodList held by this ArtifactComingUI, and a null field returns null.
        /// </summary>
        static object get_AccessMethodList_4(ref object o)
        {
            return ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).AccessMethodList;
        }

        /// <summary>
        /// Pushes the list reference into __mStack. Interpreted code and the CLR object then share
        /// one List&lt;int&gt;, so later edits on either side are seen by both.
        /// </summary>
        static StackObject* CopyToStack_AccessMethodList_4(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).AccessMethodList;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// The cast demands exactly List&lt;int&gt;. An int[], a List&lt;long&gt; or another
        /// collection of ints throws InvalidCastException, while null clears the field.
        /// </summary>
        static void set_AccessMethodList_4(ref object o, object v)
        {
            ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).AccessMethodList = (System.Collections.Generic.List<System.Int32>)v;
        }

        /// <summary>
        /// Stack write for AccessMethodList. CheckCLRTypes runs against typeof(List&lt;int&gt;),
        /// and the cast then requires that exact type. After the store, the field and the slot
        /// refer to the same list.
        /// </summary>
        static StackObject* AssignFromStack_AccessMethodList_4(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Collections.Generic.List<System.Int32> @AccessMethodList = (System.Collections.Generic.List<System.Int32>)typeof(System.Collections.Generic.List<System.Int32>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).AccessMethodList = @AccessMethodList;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Boxed read of EquipSkinPrefab, with the same cast requirement on o as every getter here.
        /// </summary>
        static object get_EquipSkinPrefab_5(ref object o)
        {
            return ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).EquipSkinPrefab;
        }

        /// <summary>
        /// Pushes EquipSkinPrefab by reference; the returned pointer tells the interpreter where
        /// the stack now continues.
        /// </summary>
        static StackObject* CopyToStack_EquipSkinPrefab_5(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).EquipSkinPrefab;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Boxed write of EquipSkinPrefab; a non-string v throws InvalidCastException.
        /// </summary>
        static void set_EquipSkinPrefab_5(ref object o, object v)
        {
            ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).EquipSkinPrefab = (string)v;
        }

        /// <summary>
        /// Stack write of EquipSkinPrefab. It returns the same pointer it received, like every
        /// AssignFromStack method in this class.
        /// </summary>
        static StackObject* AssignFromStack_EquipSkinPrefab_5(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            string @EquipSkinPrefab = (string)typeof(string).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).EquipSkinPrefab = @EquipSkinPrefab;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Returns ItemId boxed as object. Boxing creates a new box on each call, so two results
        /// should be compared by value, not by reference.
        /// </summary>
        static object get_ItemId_6(ref object o)
        {
            return ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).ItemId;
        }

        /// <summary>
        /// Writes the int in place. ObjectType is set to Integer and Value holds the number, and
        /// __mStack is left untouched. Example: an ItemId of 1005 leaves the slot as Integer with
        /// Value 1005, and the method returns __ret + 1, the slot right after it.
        /// </summary>
        static StackObject* CopyToStack_ItemId_6(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).ItemId;
            // The Integer tag is what lets the interpreter read this slot's Value as an int rather
            // than as an index into __mStack.
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            // Unlike the string paths, which pass back PushObject's result, this path advances the
            // pointer itself by exactly one slot.
            return __ret + 1;
        }

        /// <summary>
        /// (int)v is an unboxing cast. A null v throws NullReferenceException, and a boxed long or
        /// short throws InvalidCastException even when the number would fit in an int.
        /// </summary>
        static void set_ItemId_6(ref object o, object v)
        {
            ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).ItemId = (int)v;
        }

        /// <summary>
        /// Fast write for ItemId. It assumes the slot already holds an Integer and does not inspect
        /// the slot's ObjectType.
        /// </summary>
        static StackObject* AssignFromStack_ItemId_6(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Value both receives and supplies an int without a cast in this class, so the number
            // moves into ItemId with no conversion. For example, a Value of 42 stores 42.
            int @ItemId = ptr_of_this_method->Value;
            ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).ItemId = @ItemId;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Boxed read of ChooseReport. Like ItemId, the int is boxed anew on every call.
        /// </summary>
        static object get_ChooseReport_7(ref object o)
        {
            return ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).ChooseReport;
        }

        /// <summary>
        /// Same in-place int write as ItemId: the Integer tag plus Value, and one slot forward. A
        /// ChooseReport of 3 leaves the slot as Integer with Value 3.
        /// </summary>
        static StackObject* CopyToStack_ChooseReport_7(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).ChooseReport;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            // The returned pointer is one past the slot just filled, not the result of a call.
            return __ret + 1;
        }

        /// <summary>
        /// Unboxing cast: only a boxed int is accepted. A boxed enum or byte throws
        /// InvalidCastException.
        /// </summary>
        static void set_ChooseReport_7(ref object o, object v)
        {
            ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).ChooseReport = (int)v;
        }

        /// <summary>
        /// Fast write for ChooseReport. It copies Value without checking the slot's type, so the
        /// caller must already have placed an int in the slot.
        /// </summary>
        static StackObject* AssignFromStack_ChooseReport_7(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // No range check applies; any int in Value, negative or zero included, is stored as
            // is.
            int @ChooseReport = ptr_of_this_method->Value;
            ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).ChooseReport = @ChooseReport;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Boxed read of LightPrefabNormal; an unset field comes back as null.
        /// </summary>
        static object get_LightPrefabNormal_8(ref object o)
        {
            return ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).LightPrefabNormal;
        }

        /// <summary>
        /// Reference push of LightPrefabNormal. A later change to the field does not affect the
        /// value already pushed.
        /// </summary>
        static StackObject* CopyToStack_LightPrefabNormal_8(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).LightPrefabNormal;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Boxed write of LightPrefabNormal; null is a valid value and clears the field.
        /// </summary>
        static void set_LightPrefabNormal_8(ref object o, object v)
        {
            ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).LightPrefabNormal = (string)v;
        }

        /// <summary>
        /// Stack write of LightPrefabNormal. The field is left unchanged if the slot's object is
        /// not a string.
        /// </summary>
        static StackObject* AssignFromStack_LightPrefabNormal_8(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            string @LightPrefabNormal = (string)typeof(string).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).LightPrefabNormal = @LightPrefabNormal;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Boxed read of LightPrefabBig, with the same requirements on o as every other getter.
        /// </summary>
        static object get_LightPrefabBig_9(ref object o)
        {
            return ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).LightPrefabBig;
        }

        /// <summary>
        /// Reference push of LightPrefabBig through PushObject and __mStack.
        /// </summary>
        static StackObject* CopyToStack_LightPrefabBig_9(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).LightPrefabBig;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Boxed write of LightPrefabBig; the cast is checked before the assignment.
        /// </summary>
        static void set_LightPrefabBig_9(ref object o, object v)
        {
            ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).LightPrefabBig = (string)v;
        }

        /// <summary>
        /// Stack write of LightPrefabBig: ToObject, then CheckCLRTypes, then the string cast.
        /// </summary>
        static StackObject* AssignFromStack_LightPrefabBig_9(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            string @LightPrefabBig = (string)typeof(string).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).LightPrefabBig = @LightPrefabBig;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Boxed read of TripodEffectPath; the string is returned without copying.
        /// </summary>
        static object get_TripodEffectPath_10(ref object o)
        {
            return ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).TripodEffectPath;
        }

        /// <summary>
        /// Reference push of TripodEffectPath; the method keeps no state of its own between calls.
        /// </summary>
        static StackObject* CopyToStack_TripodEffectPath_10(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).TripodEffectPath;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Boxed write of TripodEffectPath; only string or null is accepted.
        /// </summary>
        static void set_TripodEffectPath_10(ref object o, object v)
        {
            ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).TripodEffectPath = (string)v;
        }

        /// <summary>
        /// Stack write of TripodEffectPath. It returns ptr_of_this_method untouched so the caller
        /// keeps control of the stack position.
        /// </summary>
        static StackObject* AssignFromStack_TripodEffectPath_10(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            string @TripodEffectPath = (string)typeof(string).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).TripodEffectPath = @TripodEffectPath;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Boxed read of LotteryAnimName.
        /// </summary>
        static object get_LotteryAnimName_11(ref object o)
        {
            return ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).LotteryAnimName;
        }

        /// <summary>
        /// Reference push of LotteryAnimName through PushObject.
        /// </summary>
        static StackObject* CopyToStack_LotteryAnimName_11(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).LotteryAnimName;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Boxed write of LotteryAnimName; a failed cast leaves the old string in place.
        /// </summary>
        static void set_LotteryAnimName_11(ref object o, object v)
        {
            ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).LotteryAnimName = (string)v;
        }

        /// <summary>
        /// Stack write of LotteryAnimName. A null slot value becomes a null field.
        /// </summary>
        static StackObject* AssignFromStack_LotteryAnimName_11(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            string @LotteryAnimName = (string)typeof(string).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).LotteryAnimName = @LotteryAnimName;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Boxed read of EmptyPrefab. Reading never changes o or the field.
        /// </summary>
        static object get_EmptyPrefab_12(ref object o)
        {
            return ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).EmptyPrefab;
        }

        /// <summary>
        /// Reference push of EmptyPrefab. __mStack receives the reference while the StackObject
        /// tracks its position.
        /// </summary>
        static StackObject* CopyToStack_EmptyPrefab_12(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).EmptyPrefab;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Boxed write of EmptyPrefab, assigning after a string cast.
        /// </summary>
        static void set_EmptyPrefab_12(ref object o, object v)
        {
            ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).EmptyPrefab = (string)v;
        }

        /// <summary>
        /// Stack write of EmptyPrefab, following the same resolve, normalize, cast and store order
        /// as suffix 0.
        /// </summary>
        static StackObject* AssignFromStack_EmptyPrefab_12(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            string @EmptyPrefab = (string)typeof(string).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).EmptyPrefab = @EmptyPrefab;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Boxed read of EmptyBoxImg; a wrong o type throws InvalidCastException.
        /// </summary>
        static object get_EmptyBoxImg_13(ref object o)
        {
            return ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).EmptyBoxImg;
        }

        /// <summary>
        /// Reference push of EmptyBoxImg; the returned pointer comes from PushObject unchanged.
        /// </summary>
        static StackObject* CopyToStack_EmptyBoxImg_13(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).EmptyBoxImg;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Boxed write of EmptyBoxImg; a non-string v throws before the store.
        /// </summary>
        static void set_EmptyBoxImg_13(ref object o, object v)
        {
            ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).EmptyBoxImg = (string)v;
        }

        /// <summary>
        /// Stack write of EmptyBoxImg. It relies on __intp to reach the AppDomain for ToObject.
        /// </summary>
        static StackObject* AssignFromStack_EmptyBoxImg_13(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            string @EmptyBoxImg = (string)typeof(string).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).EmptyBoxImg = @EmptyBoxImg;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Boxed read of LotteryTripodModel.
        /// </summary>
        static object get_LotteryTripodModel_14(ref object o)
        {
            return ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).LotteryTripodModel;
        }

        /// <summary>
        /// Reference push of LotteryTripodModel, which reads the field exactly once.
        /// </summary>
        static StackObject* CopyToStack_LotteryTripodModel_14(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).LotteryTripodModel;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Boxed write of LotteryTripodModel.
        /// </summary>
        static void set_LotteryTripodModel_14(ref object o, object v)
        {
            ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).LotteryTripodModel = (string)v;
        }

        /// <summary>
        /// Stack write of LotteryTripodModel: the slot's object is converted to a string and then
        /// stored.
        /// </summary>
        static StackObject* AssignFromStack_LotteryTripodModel_14(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            string @LotteryTripodModel = (string)typeof(string).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).LotteryTripodModel = @LotteryTripodModel;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Boxed read of NamePrefabBefall.
        /// </summary>
        static object get_NamePrefabBefall_15(ref object o)
        {
            return ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).NamePrefabBefall;
        }

        /// <summary>
        /// Reference push of NamePrefabBefall through __mStack.
        /// </summary>
        static StackObject* CopyToStack_NamePrefabBefall_15(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).NamePrefabBefall;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Boxed write of NamePrefabBefall; null is accepted.
        /// </summary>
        static void set_NamePrefabBefall_15(ref object o, object v)
        {
            ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).NamePrefabBefall = (string)v;
        }

        /// <summary>
        /// Stack write of NamePrefabBefall, with the same cast failure rule as the other string
        /// fields.
        /// </summary>
        static StackObject* AssignFromStack_NamePrefabBefall_15(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            string @NamePrefabBefall = (string)typeof(string).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).NamePrefabBefall = @NamePrefabBefall;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Boxed read of DockIconLobbyImg.
        /// </summary>
        static object get_DockIconLobbyImg_16(ref object o)
        {
            return ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).DockIconLobbyImg;
        }

        /// <summary>
        /// Reference push of DockIconLobbyImg.
        /// </summary>
        static StackObject* CopyToStack_DockIconLobbyImg_16(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).DockIconLobbyImg;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Boxed write of DockIconLobbyImg; the cast happens before any change.
        /// </summary>
        static void set_DockIconLobbyImg_16(ref object o, object v)
        {
            ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).DockIconLobbyImg = (string)v;
        }

        /// <summary>
        /// Stack write of DockIconLobbyImg; the pointer comes back unchanged.
        /// </summary>
        static StackObject* AssignFromStack_DockIconLobbyImg_16(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            string @DockIconLobbyImg = (string)typeof(string).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).DockIconLobbyImg = @DockIconLobbyImg;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Boxed read of DockIconFishImg.
        /// </summary>
        static object get_DockIconFishImg_17(ref object o)
        {
            return ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).DockIconFishImg;
        }

        /// <summary>
        /// Reference push of DockIconFishImg, passing PushObject's pointer back.
        /// </summary>
        static StackObject* CopyToStack_DockIconFishImg_17(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).DockIconFishImg;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Boxed write of DockIconFishImg.
        /// </summary>
        static void set_DockIconFishImg_17(ref object o, object v)
        {
            ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).DockIconFishImg = (string)v;
        }

        /// <summary>
        /// Stack write of DockIconFishImg through ToObject and CheckCLRTypes.
        /// </summary>
        static StackObject* AssignFromStack_DockIconFishImg_17(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            string @DockIconFishImg = (string)typeof(string).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).DockIconFishImg = @DockIconFishImg;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Boxed read of ChooseIconImgName.
        /// </summary>
        static object get_ChooseIconImgName_18(ref object o)
        {
            return ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).ChooseIconImgName;
        }

        /// <summary>
        /// Reference push of ChooseIconImgName.
        /// </summary>
        static StackObject* CopyToStack_ChooseIconImgName_18(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).ChooseIconImgName;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Boxed write of ChooseIconImgName; an int or other boxed value throws
        /// InvalidCastException.
        /// </summary>
        static void set_ChooseIconImgName_18(ref object o, object v)
        {
            ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).ChooseIconImgName = (string)v;
        }

        /// <summary>
        /// Stack write of ChooseIconImgName; a failed conversion leaves the field as it was.
        /// </summary>
        static StackObject* AssignFromStack_ChooseIconImgName_18(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            string @ChooseIconImgName = (string)typeof(string).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).ChooseIconImgName = @ChooseIconImgName;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Boxed read of ChooseTitleImgName.
        /// </summary>
        static object get_ChooseTitleImgName_19(ref object o)
        {
            return ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).ChooseTitleImgName;
        }

        /// <summary>
        /// Reference push of ChooseTitleImgName.
        /// </summary>
        static StackObject* CopyToStack_ChooseTitleImgName_19(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).ChooseTitleImgName;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Boxed write of ChooseTitleImgName.
        /// </summary>
        static void set_ChooseTitleImgName_19(ref object o, object v)
        {
            ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).ChooseTitleImgName = (string)v;
        }

        /// <summary>
        /// Stack write of ChooseTitleImgName; null from the slot is stored as null.
        /// </summary>
        static StackObject* AssignFromStack_ChooseTitleImgName_19(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            string @ChooseTitleImgName = (string)typeof(string).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).ChooseTitleImgName = @ChooseTitleImgName;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Boxed read of ChooseTitleName.
        /// </summary>
        static object get_ChooseTitleName_20(ref object o)
        {
            return ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).ChooseTitleName;
        }

        /// <summary>
        /// Reference push of ChooseTitleName through PushObject.
        /// </summary>
        static StackObject* CopyToStack_ChooseTitleName_20(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).ChooseTitleName;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Boxed write of ChooseTitleName.
        /// </summary>
        static void set_ChooseTitleName_20(ref object o, object v)
        {
            ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).ChooseTitleName = (string)v;
        }

        /// <summary>
        /// Stack write of ChooseTitleName.
        /// </summary>
        static StackObject* AssignFromStack_ChooseTitleName_20(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            string @ChooseTitleName = (string)typeof(string).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).ChooseTitleName = @ChooseTitleName;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Boxed read of FrameBgPrefab.
        /// </summary>
        static object get_FrameBgPrefab_21(ref object o)
        {
            return ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).FrameBgPrefab;
        }

        /// <summary>
        /// Reference push of FrameBgPrefab.
        /// </summary>
        static StackObject* CopyToStack_FrameBgPrefab_21(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).FrameBgPrefab;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Boxed write of FrameBgPrefab; only string or null is accepted.
        /// </summary>
        static void set_FrameBgPrefab_21(ref object o, object v)
        {
            ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).FrameBgPrefab = (string)v;
        }

        /// <summary>
        /// Stack write of FrameBgPrefab, ending with the unchanged pointer.
        /// </summary>
        static StackObject* AssignFromStack_FrameBgPrefab_21(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            string @FrameBgPrefab = (string)typeof(string).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).FrameBgPrefab = @FrameBgPrefab;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Boxed read of PrivilegeDesc.
        /// </summary>
        static object get_PrivilegeDesc_22(ref object o)
        {
            return ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).PrivilegeDesc;
        }

        /// <summary>
        /// Reference push of PrivilegeDesc into __mStack.
        /// </summary>
        static StackObject* CopyToStack_PrivilegeDesc_22(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).PrivilegeDesc;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Boxed write of PrivilegeDesc.
        /// </summary>
        static void set_PrivilegeDesc_22(ref object o, object v)
        {
            ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).PrivilegeDesc = (string)v;
        }

        /// <summary>
        /// Stack write of PrivilegeDesc; the cast guards the store.
        /// </summary>
        static StackObject* AssignFromStack_PrivilegeDesc_22(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            string @PrivilegeDesc = (string)typeof(string).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).PrivilegeDesc = @PrivilegeDesc;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Boxed read of NamePrefabForge.
        /// </summary>
        static object get_NamePrefabForge_23(ref object o)
        {
            return ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).NamePrefabForge;
        }

        /// <summary>
        /// Reference push of NamePrefabForge.
        /// </summary>
        static StackObject* CopyToStack_NamePrefabForge_23(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).NamePrefabForge;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Boxed write of NamePrefabForge.
        /// </summary>
        static void set_NamePrefabForge_23(ref object o, object v)
        {
            ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).NamePrefabForge = (string)v;
        }

        /// <summary>
        /// Stack write of NamePrefabForge.
        /// </summary>
        static StackObject* AssignFromStack_NamePrefabForge_23(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            string @NamePrefabForge = (string)typeof(string).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).NamePrefabForge = @NamePrefabForge;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Boxed read of ForgeLevelCellFrame.
        /// </summary>
        static object get_ForgeLevelCellFrame_24(ref object o)
        {
            return ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).ForgeLevelCellFrame;
        }

        /// <summary>
        /// Reference push of ForgeLevelCellFrame.
        /// </summary>
        static StackObject* CopyToStack_ForgeLevelCellFrame_24(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).ForgeLevelCellFrame;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Boxed write of ForgeLevelCellFrame; a failed cast throws before the store.
        /// </summary>
        static void set_ForgeLevelCellFrame_24(ref object o, object v)
        {
            ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).ForgeLevelCellFrame = (string)v;
        }

        /// <summary>
        /// Stack write of ForgeLevelCellFrame.
        /// </summary>
        static StackObject* AssignFromStack_ForgeLevelCellFrame_24(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            string @ForgeLevelCellFrame = (string)typeof(string).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).ForgeLevelCellFrame = @ForgeLevelCellFrame;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Boxed read of ForgeLevelIconFrame.
        /// </summary>
        static object get_ForgeLevelIconFrame_25(ref object o)
        {
            return ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).ForgeLevelIconFrame;
        }

        /// <summary>
        /// Reference push of ForgeLevelIconFrame.
        /// </summary>
        static StackObject* CopyToStack_ForgeLevelIconFrame_25(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).ForgeLevelIconFrame;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Boxed write of ForgeLevelIconFrame.
        /// </summary>
        static void set_ForgeLevelIconFrame_25(ref object o, object v)
        {
            ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).ForgeLevelIconFrame = (string)v;
        }

        /// <summary>
        /// Stack write of ForgeLevelIconFrame; null passes through as null.
        /// </summary>
        static StackObject* AssignFromStack_ForgeLevelIconFrame_25(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            string @ForgeLevelIconFrame = (string)typeof(string).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).ForgeLevelIconFrame = @ForgeLevelIconFrame;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Boxed read of MainBgPrefab, the field registered last, under suffix 26.
        /// </summary>
        static object get_MainBgPrefab_26(ref object o)
        {
            return ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).MainBgPrefab;
        }

        /// <summary>
        /// Reference push of MainBgPrefab, the last of the 24 string push paths.
        /// </summary>
        static StackObject* CopyToStack_MainBgPrefab_26(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).MainBgPrefab;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Boxed write of MainBgPrefab; only string or null is accepted.
        /// </summary>
        static void set_MainBgPrefab_26(ref object o, object v)
        {
            ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).MainBgPrefab = (string)v;
        }

        /// <summary>
        /// Stack write of MainBgPrefab. Like every write path here, it returns ptr_of_this_method
        /// so the caller decides how the stack moves next.
        /// </summary>
        static StackObject* AssignFromStack_MainBgPrefab_26(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            string @MainBgPrefab = (string)typeof(string).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgArtifactComing.ArtifactComingUI)o).MainBgPrefab = @MainBgPrefab;
            return ptr_of_this_method;
        }



    }
}
