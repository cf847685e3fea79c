/*
 * Routes calls that interpreted ILRuntime script code makes to static helpers on Fish.Utils into
 * wrappers that work directly on the interpreter's evaluation stack. Register looks up each helper
 * by exact name and parameter list and binds it to its wrapper. Each wrapper reads its arguments
 * backwards from the stack: the last argument is at __esp - 1 and the first at __esp - argCount.
 * It releases the object slots it consumed, calls the Fish.Utils helper, and leaves any result in
 * the slot the first argument occupied. Register has to run on the AppDomain before script calls
 * can be redirected.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.CLR.Utils;
using ILRuntime.Other;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using UnityEngine;
using UnityEngine.UI;
using AppDomain = ILRuntime.Runtime.Enviorment.AppDomain;
using TypeFlags = ILRuntime.CLR.Utils.Extensions.TypeFlags;

namespace ILRuntime.Runtime.Generated
{
    internal unsafe partial class Fish_Utils_Binding
    {
        /// <summary>
        /// Binds each Fish.Utils helper to its wrapper, one lookup-then-register pair per overload.
        /// Overloads that share a name, such as SetGray, SetNormal, Timestamp2Date and
        /// SetServerTime, are kept apart only by the exact parameter array passed to GetMethod.
        /// </summary>
        public static void Register(AppDomain app)
        {
            // DeclaredOnly limits the lookups to members declared on Fish.Utils itself, so a
            // same-named method inherited from a base type is never matched. Instance is included
            // alongside Static.
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            Type[] args;
            // All lookups below run against this one type. The args array and the method variable
            // are reused for every pair.
            Type type = typeof(Fish.Utils);

            args = new Type[] { typeof(long) };
            // With a null binder and null modifiers, GetMethod matches the parameter types
            // exactly. Here that means the single-long overload of Timestamp2Date, not the (long,
            // long) one registered further down.
            method = type.GetMethod("Timestamp2Date", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Timestamp2Date_0);

            args = new Type[] { };
            // get_Tick is the compiler-generated name of the Tick property getter. Redirecting it
            // intercepts property reads made from script code.
            method = type.GetMethod("get_Tick", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_Tick_1);

            // MakeByRefType matches a ref or out Vector2 first parameter. A plain typeof(Vector2)
            // would not match that signature, so the lookup would find no method.
            args = new Type[] { typeof(Vector2).MakeByRefType(), typeof(Vector2), typeof(float) };
            method = type.GetMethod("Rotate", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Rotate_2);

            args = new Type[] { typeof(double) };
            method = type.GetMethod("GetServerTimeElapse", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetServerTimeElapse_3);

            // ClearChildren takes a Transform followed by a bool. The pair of types must match
            // that order exactly.
            args = new Type[] { typeof(Transform), typeof(bool) };
            method = type.GetMethod("ClearChildren", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, ClearChildren_4);

            args = new Type[] { typeof(Transform), typeof(string) };
            method = type.GetMethod("SetLayer", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, SetLayer_5);

            args = new Type[] { };
            method = type.GetMethod("GetServerDateTime", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetServerDateTime_6);

            args = new Type[] { };
            method = type.GetMethod("GetTimeStamp", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetTimeStamp_7);

            args = new Type[] { };
            method = type.GetMethod("GetServerNowTime", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetServerNowTime_8);

            args = new Type[] { typeof(string) };
            method = type.GetMethod("GetItem", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetItem_9);

            // Two-argument SetGray overload. It pairs with SetGray_10, which reads a bool flag
            // from the stack.
            args = new Type[] { typeof(Graphic), typeof(bool) };
            method = type.GetMethod("SetGray", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, SetGray_10);

            args = new Type[] { typeof(Graphic), typeof(bool) };
            method = type.GetMethod("SetNormal", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, SetNormal_11);

            // One-argument SetGray overload. It goes to SetGray_12, which pops only the Graphic.
            args = new Type[] { typeof(Graphic) };
            method = type.GetMethod("SetGray", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, SetGray_12);

            args = new Type[] { typeof(Graphic) };
            method = type.GetMethod("SetNormal", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, SetNormal_13);

            args = new Type[] { typeof(long) };
            method = type.GetMethod("FormatCountdown", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, FormatCountdown_14);

            args = new Type[] { typeof(string) };
            method = type.GetMethod("CopyToClipboard", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, CopyToClipboard_15);

            args = new Type[] { typeof(string) };
            method = type.GetMethod("CalcCountdown", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, CalcCountdown_16);

            args = new Type[] { typeof(string) };
            method = type.GetMethod("CheckPhoneNumberFormat", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, CheckPhoneNumberFormat_17);

            args = new Type[] { typeof(string) };
            method = type.GetMethod("CheckVerificationCodeFormat", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, CheckVerificationCodeFormat_18);

            args = new Type[] { typeof(string) };
            method = type.GetMethod("GetDateTime", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetDateTime_19);

            args = new Type[] { typeof(long), typeof(long) };
            method = type.GetMethod("Timestamp2Range", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Timestamp2Range_20);

            args = new Type[] { typeof(long), typeof(long) };
            // Second Timestamp2Date overload with two long parameters. It is bound to a different
            // wrapper from the single-long version registered above.
            method = type.GetMethod("Timestamp2Date", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Timestamp2Date_21);

            args = new Type[] { typeof(double), typeof(double) };
            // SetServerTime has a (double, double) overload and a (double) overload. Each gets its
            // own wrapper because the number of stack slots to pop differs.
            method = type.GetMethod("SetServerTime", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, SetServerTime_22);

            args = new Type[] { typeof(double) };
            method = type.GetMethod("SetServerTime", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, SetServerTime_23);

            args = new Type[] { typeof(string) };
            method = type.GetMethod("GetMd5", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetMd5_24);

            args = new Type[] { typeof(string) };
            method = type.GetMethod("DecodeBase64", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, DecodeBase64_25);

            args = new Type[] { typeof(Transform), typeof(Transform) };
            // The parameter order here (parent Transform first, child second) decides which stack
            // slot SetParent_26 reads as parent.
            method = type.GetMethod("SetParent", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, SetParent_26);

            args = new Type[] { typeof(long) };
            method = type.GetMethod("FormatNumber", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, FormatNumber_27);

            args = new Type[] { typeof(long) };
            method = type.GetMethod("GetGainNumberString", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetGainNumberString_28);

            args = new Type[] { typeof(Image), typeof(string) };
            method = type.GetMethod("HttpImg", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, HttpImg_29);

            args = new Type[] { };
            method = type.GetMethod("GetCurrentTimeTicks", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetCurrentTimeTicks_30);

            args = new Type[] { typeof(GameObject), typeof(string) };
            method = type.GetMethod("RemoveILRComponent", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, RemoveILRComponent_31);

            args = new Type[] { };
            method = type.GetMethod("GetTimeStampMs", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetTimeStampMs_32);

            // One GameObject followed by four bools. Convert2UINode_33 reads them back in reverse
            // stack order.
            args = new Type[] { typeof(GameObject), typeof(bool), typeof(bool), typeof(bool), typeof(bool) };
            method = type.GetMethod("Convert2UINode", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Convert2UINode_33);

            args = new Type[] { typeof(float), typeof(Text), typeof(long), typeof(long), typeof(uint) };
            method = type.GetMethod("RollNumber", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, RollNumber_34);

            args = new Type[] { typeof(Transform), typeof(float), typeof(float) };
            method = type.GetMethod("FadeTo", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, FadeTo_35);

            args = new Type[] { typeof(long) };
            method = type.GetMethod("AbbrWan", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, AbbrWan_36);

            args = new Type[] { typeof(long) };
            method = type.GetMethod("SetStampToDay", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, SetStampToDay_37);

            args = new Type[] { typeof(GameObject), typeof(string) };
            method = type.GetMethod("RemoveComponent", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, RemoveComponent_38);

            args = new Type[] { typeof(int) };
            method = type.GetMethod("GetFishResId", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetFishResId_39);

            args = new Type[] { typeof(Vector2), typeof(Vector2) };
            method = type.GetMethod("DistanceSquared", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, DistanceSquared_40);

            // The closed generic type must be exactly SortedDictionary<string, string>. A
            // different dictionary type would not match this overload.
            args = new Type[] { typeof(SortedDictionary<string, string>) };
            method = type.GetMethod("GetUrlParamsWithCode", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetUrlParamsWithCode_41);

            args = new Type[] { typeof(string) };
            method = type.GetMethod("AdjustUrl", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, AdjustUrl_42);

            // The callback parameter is the CLR Action<int, string> type. A delegate coming from
            // script has to be turned into that type by the wrapper.
            args = new Type[] { typeof(string), typeof(int), typeof(Action<int, string>) };
            method = type.GetMethod("HttpGet2", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, HttpGet2_43);

            // Clamp modifies its first Vector2 through a reference. Clamp_44 therefore writes the
            // result back to wherever that reference points.
            args = new Type[] { typeof(Vector2).MakeByRefType(), typeof(Vector2), typeof(Vector2) };
            method = type.GetMethod("Clamp", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Clamp_44);

            args = new Type[] { typeof(string) };
            method = type.GetMethod("CheckIDCard15", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, CheckIDCard15_45);

            args = new Type[] { typeof(string) };
            method = type.GetMethod("CheckIDCard18", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, CheckIDCard18_46);

            args = new Type[] { typeof(string), typeof(int), typeof(Action<int, string>) };
            method = type.GetMethod("HttpGet", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, HttpGet_47);

            args = new Type[] { typeof(long) };
            method = type.GetMethod("FormatNumberReward", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, FormatNumberReward_48);

            args = new Type[] { typeof(int) };
            method = type.GetMethod("FormatTime", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, FormatTime_49);

            args = new Type[] { typeof(Transform), typeof(string) };
            method = type.GetMethod("GetComponentInChildren", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetComponentInChildren_50);

            args = new Type[] { };
            method = type.GetMethod("GetTimeStampStr", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetTimeStampStr_51);

            args = new Type[] { typeof(long) };
            method = type.GetMethod("AbbrWanGreatThan10000", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, AbbrWanGreatThan10000_52);

            args = new Type[] { typeof(string), typeof(int) };
            method = type.GetMethod("CheckUserNameLengthLimit", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, CheckUserNameLengthLimit_53);

            args = new Type[] { typeof(SortedDictionary<string, string>) };
            method = type.GetMethod("GetUrlParams", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetUrlParams_54);

            args = new Type[] { typeof(string), typeof(int) };
            method = type.GetMethod("CalcDayLeft", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, CalcDayLeft_55);

            args = new Type[] { typeof(string) };
            method = type.GetMethod("HttpImgPngToNative", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, HttpImgPngToNative_56);
        }

        /// <summary>
        /// Wrapper for ClearChildren(Transform, bool). Both arguments are popped and nothing is
        /// returned, so the new stack top is __ret, the first argument's slot.
        /// </summary>
        static StackObject* ClearChildren_4(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // A bool argument is stored inline as an integer in Value. Only 1 reads as true; 0 or
            // any other value becomes false. No Free is needed because no managed object is
            // involved.
            bool exceptFistOne = ptr_of_this_method->Value == 1;

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            // ToObject pulls the argument out of the slot, fetching it from __mStack when the slot
            // holds an object. CheckCLRTypes then converts it to the Transform that the cast
            // expects.
            Transform trans = (Transform)typeof(Transform).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), TypeFlags.Default);
            // Free releases the slot after its object has been read, so __mStack does not keep the
            // reference alive.
            __intp.Free(ptr_of_this_method);

            // The named parameter exceptFistOne is passed through unchanged. What it controls is
            // decided by Fish.Utils.ClearChildren.
            Fish.Utils.ClearChildren(trans, exceptFistOne);

            return __ret;
        }

        /// <summary>
        /// Wrapper for SetLayer(Transform, string). The string is on top (__esp - 1) because it was
        /// pushed last; the Transform is one slot below.
        /// </summary>
        static StackObject* SetLayer_5(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            string layerName = (string)typeof(string).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), TypeFlags.Default);
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            Transform trans = (Transform)typeof(Transform).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), TypeFlags.Default);
            __intp.Free(ptr_of_this_method);

            Fish.Utils.SetLayer(trans, layerName);

            return __ret;
        }

        /// <summary>
        /// Wrapper for the parameterless GetServerDateTime. With no arguments, __ret is __esp
        /// itself, and the result is pushed into the next free slot.
        /// </summary>
        static StackObject* GetServerDateTime_6(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);

            DateTime result_of_this_method = Fish.Utils.GetServerDateTime();

            // DateTime is a struct, so passing it to PushObject as object boxes it. PushObject
            // returns the slot after the value, which becomes the new stack top.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Wrapper for GetItem(string). The result overwrites the argument's slot, so the argument
        /// must be read and freed before PushObject runs.
        /// </summary>
        static StackObject* GetItem_9(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            string itemid = (string)typeof(string).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), TypeFlags.Default);
            __intp.Free(ptr_of_this_method);

            // The returned Fish.Config.Item goes back to script as an object reference stored
            // through __mStack.
            Fish.Config.Item result_of_this_method = Fish.Utils.GetItem(itemid);

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Two-argument SetGray wrapper. The bool flag on top of the stack is read inline, and only
        /// the Graphic slot needs freeing.
        /// </summary>
        static StackObject* SetGray_10(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            bool recursive = ptr_of_this_method->Value == 1;

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            Graphic graphic = (Graphic)typeof(Graphic).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), TypeFlags.Default);
            __intp.Free(ptr_of_this_method);

            Fish.Utils.SetGray(graphic, recursive);

            return __ret;
        }

        /// <summary>
        /// Mirror of SetGray_10 for SetNormal(Graphic, bool), with the same slot layout: recursive
        /// at __esp - 1 and graphic at __esp - 2.
        /// </summary>
        static StackObject* SetNormal_11(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            bool recursive = ptr_of_this_method->Value == 1;

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            Graphic graphic = (Graphic)typeof(Graphic).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), TypeFlags.Default);
            __intp.Free(ptr_of_this_method);

            Fish.Utils.SetNormal(graphic, recursive);

            return __ret;
        }

        /// <summary>
        /// One-argument SetGray overload. Only a single slot is popped, so __ret is __esp - 1.
        /// </summary>
        static StackObject* SetGray_12(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            Graphic graphic = (Graphic)typeof(Graphic).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), TypeFlags.Default);
            __intp.Free(ptr_of_this_method);

            Fish.Utils.SetGray(graphic);

            return __ret;
        }

        /// <summary>
        /// One-argument SetNormal overload, with the same one-slot layout as SetGray_12.
        /// </summary>
        static StackObject* SetNormal_13(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            Graphic graphic = (Graphic)typeof(Graphic).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), TypeFlags.Default);
            __intp.Free(ptr_of_this_method);

            Fish.Utils.SetNormal(graphic);

            return __ret;
        }

        /// <summary>
        /// Wrapper for CopyToClipboard(string). It pops the message slot and pushes nothing back.
        /// </summary>
        static StackObject* CopyToClipboard_15(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            string message = (string)typeof(string).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), TypeFlags.Default);
            __intp.Free(ptr_of_this_method);

            Fish.Utils.CopyToClipboard(message);

            return __ret;
        }

        /// <summary>
        /// Wrapper for CalcCountdown(string). The returned string replaces the argument in the same
        /// slot.
        /// </summary>
        static StackObject* CalcCountdown_16(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            string time = (string)typeof(string).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), TypeFlags.Default);
            __intp.Free(ptr_of_this_method);

            string result_of_this_method = Fish.Utils.CalcCountdown(time);

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Wrapper for CheckPhoneNumberFormat(string). The bool result is not boxed; it is written
        /// inline into the first argument's slot.
        /// </summary>
        static StackObject* CheckPhoneNumberFormat_17(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            string number = (string)typeof(string).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), TypeFlags.Default);
            __intp.Free(ptr_of_this_method);

            bool result_of_this_method = Fish.Utils.CheckPhoneNumberFormat(number);

            // A bool result is encoded as an Integer: for example, true becomes Value 1 and false
            // becomes Value 0. Returning __ret + 1 leaves exactly that one value on the stack.
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method ? 1 : 0;
            return __ret + 1;
        }

        /// <summary>
        /// Same pattern as CheckPhoneNumberFormat_17. One string in, an inline integer 1/0 out.
        /// </summary>
        static StackObject* CheckVerificationCodeFormat_18(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            string svr = (string)typeof(string).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), TypeFlags.Default);
            __intp.Free(ptr_of_this_method);

            bool result_of_this_method = Fish.Utils.CheckVerificationCodeFormat(svr);

            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method ? 1 : 0;
            return __ret + 1;
        }

        /// <summary>
        /// Wrapper for GetDateTime(string). The DateTime result is boxed by PushObject into the
        /// freed argument slot.
        /// </summary>
        static StackObject* GetDateTime_19(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            string timeStamp = (string)typeof(string).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), TypeFlags.Default);
            __intp.Free(ptr_of_this_method);

            DateTime result_of_this_method = Fish.Utils.GetDateTime(timeStamp);

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Wrapper for GetMd5(string). The string argument is freed, then the string result is
        /// pushed in its place.
        /// </summary>
        static StackObject* GetMd5_24(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            string str = (string)typeof(string).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), TypeFlags.Default);
            __intp.Free(ptr_of_this_method);

            string result_of_this_method = Fish.Utils.GetMd5(str);

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Wrapper for DecodeBase64(string). The byte[] result is returned to script as an object
        /// reference through __mStack.
        /// </summary>
        static StackObject* DecodeBase64_25(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            string base64s = (string)typeof(string).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), TypeFlags.Default);
            __intp.Free(ptr_of_this_method);

            byte[] result_of_this_method = Fish.Utils.DecodeBase64(base64s);

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Wrapper for SetParent(Transform parent, Transform child). child was pushed last, so it
        /// is read first from __esp - 1.
        /// </summary>
        static StackObject* SetParent_26(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            Transform child = (Transform)typeof(Transform).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), TypeFlags.Default);
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            Transform parent = (Transform)typeof(Transform).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), TypeFlags.Default);
            __intp.Free(ptr_of_this_method);

            // The call restores declared parameter order even though the slots were read in
            // reverse. Swapping parent and child here would reparent the wrong object.
            Fish.Utils.SetParent(parent, child);

            return __ret;
        }

        /// <summary>
        /// Wrapper for HttpImg(Image, string). The url is on top and the Image is beneath it. Both
        /// slots are freed and nothing is returned.
        /// </summary>
        static StackObject* HttpImg_29(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            string url = (string)typeof(string).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), TypeFlags.Default);
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            Image t = (Image)typeof(Image).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), TypeFlags.Default);
            __intp.Free(ptr_of_this_method);

            Fish.Utils.HttpImg(t, url);

            return __ret;
        }

        /// <summary>
        /// Wrapper for RemoveILRComponent(GameObject, string). It uses the same two-slot layout as
        /// RemoveComponent_38: name at __esp - 1, gameObject at __esp - 2.
        /// </summary>
        static StackObject* RemoveILRComponent_31(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            string name = (string)typeof(string).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), TypeFlags.Default);
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            GameObject gameObject = (GameObject)typeof(GameObject).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), TypeFlags.Default);
            __intp.Free(ptr_of_this_method);

            Fish.Utils.RemoveILRComponent(gameObject, name);

            return __ret;
        }

        /// <summary>
        /// Wrapper for Convert2UINode with five arguments. The slots map as follows: __esp - 5 is
        /// root, __esp - 4 is with_RectTransform, __esp - 3 is with_Foldout, __esp - 2 is
        /// with_Image, and __esp - 1 is for_ObjectAssign.
        /// </summary>
        static StackObject* Convert2UINode_33(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 5);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // The four bool flags are read inline from Value and need no Free. Only the GameObject
            // slot below them holds a managed reference.
            bool for_ObjectAssign = ptr_of_this_method->Value == 1;

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            bool with_Image = ptr_of_this_method->Value == 1;

            ptr_of_this_method = ILIntepreter.Minus(__esp, 3);
            bool with_Foldout = ptr_of_this_method->Value == 1;

            ptr_of_this_method = ILIntepreter.Minus(__esp, 4);
            bool with_RectTransform = ptr_of_this_method->Value == 1;

            ptr_of_this_method = ILIntepreter.Minus(__esp, 5);
            GameObject root = (GameObject)typeof(GameObject).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), TypeFlags.Default);
            __intp.Free(ptr_of_this_method);

            // The flags are passed back in declared order, the reverse of the order they were
            // read. Changing this order would silently misassign the options.
            Fish.Utils.Convert2UINode(root, with_RectTransform, with_Foldout, with_Image, for_ObjectAssign);

            return __ret;
        }

        /// <summary>
        /// Wrapper for RemoveComponent(GameObject, string). The layout matches
        /// RemoveILRComponent_31; only the target method differs.
        /// </summary>
        static StackObject* RemoveComponent_38(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            string name = (string)typeof(string).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), TypeFlags.Default);
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            GameObject gameObject = (GameObject)typeof(GameObject).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), TypeFlags.Default);
            __intp.Free(ptr_of_this_method);

            Fish.Utils.RemoveComponent(gameObject, name);

            return __ret;
        }

        /// <summary>
        /// Wrapper for GetFishResId(int). It needs no AppDomain because both the argument and the
        /// result are plain integers held inline in Value.
        /// </summary>
        static StackObject* GetFishResId_39(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            int fish_id = ptr_of_this_method->Value;

            int result_of_this_method = Fish.Utils.GetFishResId(fish_id);

            // The int result overwrites the argument slot as an Integer. Returning __ret + 1
            // leaves one value on the stack.
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        /// <summary>
        /// Wrapper for GetUrlParamsWithCode. The SortedDictionary argument is converted with a
        /// plain cast check and freed, then replaced by the string result.
        /// </summary>
        static StackObject* GetUrlParamsWithCode_41(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            SortedDictionary<string, string> paramSorted = (SortedDictionary<string, string>)typeof(SortedDictionary<string, string>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), TypeFlags.Default);
            __intp.Free(ptr_of_this_method);

            string result_of_this_method = Fish.Utils.GetUrlParamsWithCode(paramSorted);

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Wrapper for AdjustUrl(string). It takes one string and returns a string in the same
        /// slot.
        /// </summary>
        static StackObject* AdjustUrl_42(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            string url = (string)typeof(string).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), TypeFlags.Default);
            __intp.Free(ptr_of_this_method);

            string result_of_this_method = Fish.Utils.AdjustUrl(url);

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Wrapper for HttpGet2(string, int, Action&lt;int, string&gt;). The callback is on top,
        /// the int rid is beneath it, and the url is at the bottom.
        /// </summary>
        static StackObject* HttpGet2_43(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 3);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // TypeFlags.IsDelegate asks CheckCLRTypes to treat the value as a delegate and convert
            // it to the CLR Action type, instead of doing a plain cast.
            Action<int, string> cb = (Action<int, string>)typeof(Action<int, string>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), TypeFlags.IsDelegate);
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            // rid is an int stored inline. Unlike the callback and url slots, it is not freed.
            int rid = ptr_of_this_method->Value;

            ptr_of_this_method = ILIntepreter.Minus(__esp, 3);
            string url = (string)typeof(string).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), TypeFlags.Default);
            __intp.Free(ptr_of_this_method);

            Fish.Utils.HttpGet2(url, rid, cb);

            return __ret;
        }

        /// <summary>
        /// Wrapper for Clamp(ref Vector2, Vector2, Vector2). The two by-value vectors are read
        /// first. Then the ref argument is read, Clamp runs, and the changed value is written back
        /// through the reference the caller supplied.
        /// </summary>
        static StackObject* Clamp_44(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 3);

            // value2, the third parameter, is on top of the stack.
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            Vector2 value2 = new Vector2();
            // When a Vector2 value-type binder is registered, ParseValue reads the vector straight
            // from the stack. Otherwise the code falls back to fetching it as a boxed object and
            // casting.
            if (CLRBindings.s_UnityEngine_Vector2_Binding_Binder != null)
            {
                CLRBindings.s_UnityEngine_Vector2_Binding_Binder.ParseValue(ref value2, __intp, ptr_of_this_method, __mStack, false);
            }
            else
            {
                value2 = (Vector2)typeof(Vector2).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), TypeFlags.IsValueType);
            }

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            Vector2 value1 = new Vector2();
            if (CLRBindings.s_UnityEngine_Vector2_Binding_Binder != null)
            {
                CLRBindings.s_UnityEngine_Vector2_Binding_Binder.ParseValue(ref value1, __intp, ptr_of_this_method, __mStack, false);
            }
            else
            {
                value1 = (Vector2)typeof(Vector2).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), TypeFlags.IsValueType);
            }

            // vt sits in the first parameter's slot. For a ref parameter that slot holds a
            // reference to the caller's storage, not the vector itself.
            ptr_of_this_method = ILIntepreter.Minus(__esp, 3);
            Vector2 vt = new Vector2();
            if (CLRBindings.s_UnityEngine_Vector2_Binding_Binder != null)
            {
                CLRBindings.s_UnityEngine_Vector2_Binding_Binder.ParseValue(ref vt, __intp, ptr_of_this_method, __mStack, false);
            }
            else
            {
                // In the boxed fallback, the reference must be followed to the stored value first.
                // Reading the reference slot directly would not yield the Vector2.
                ptr_of_this_method = ILIntepreter.GetObjectAndResolveReference(ptr_of_this_method);
                vt = (Vector2)typeof(Vector2).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), TypeFlags.IsValueType);
            }

            // After this call, vt holds the clamped value. The caller's variable is still
            // unchanged until the write-back below.
            Fish.Utils.Clamp(ref vt, value1, value2);

            // The by-value arguments are released only after the call. FreeStackValueType frees
            // any value-type storage a binder placed on the stack, and Free then clears the slot
            // itself.
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            __intp.FreeStackValueType(ptr_of_this_method);
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            __intp.FreeStackValueType(ptr_of_this_method);
            __intp.Free(ptr_of_this_method);

            // The reference kind stored in the first slot tells where vt came from. Each case
            // writes the result back to that location; without this step the caller would never
            // see the clamp.
            ptr_of_this_method = ILIntepreter.Minus(__esp, 3);
            switch (ptr_of_this_method->ObjectType)
            {
                // The reference points at another stack slot, such as a local or argument.
                // ResolveReference finds that destination slot.
                case ObjectTypes.StackObjectReference:
                    {
                        StackObject* ___dst = ILIntepreter.ResolveReference(ptr_of_this_method);
                        if (CLRBindings.s_UnityEngine_Vector2_Binding_Binder != null)
                        {
                            // With a binder, WriteBackValue stores the fields back through the
                            // reference slot without boxing.
                            CLRBindings.s_UnityEngine_Vector2_Binding_Binder.WriteBackValue(__domain, ptr_of_this_method, __mStack, ref vt);
                        }
                        else
                        {
                            object ___obj = vt;
                            // If the destination holds a managed object, the boxed vector replaces
                            // the entry in __mStack. A cross-binding adaptor is unwrapped to its
                            // ILInstance first, so script sees its own instance.
                            if (___dst->ObjectType >= ObjectTypes.Object)
                            {
                                if (___obj is CrossBindingAdaptorType)
                                    ___obj = ((CrossBindingAdaptorType)___obj).ILInstance;
                                __mStack[___dst->Value] = ___obj;
                            }
                            else
                            {
                                // A non-object destination receives the value through UnboxObject,
                                // which writes it into the slot's inline form.
                                ILIntepreter.UnboxObject(___dst, ___obj, __mStack, __domain);
                            }
                        }
                    }
                    break;
                // For a field reference, Value indexes the owning object in __mStack and ValueLow
                // is the field index. An interpreted ILTypeInstance is set through its indexer; a
                // CLR object is set through its CLRType.
                case ObjectTypes.FieldReference:
                    {
                        object ___obj = __mStack[ptr_of_this_method->Value];
                        if (___obj is ILTypeInstance)
                        {
                            ((ILTypeInstance)___obj)[ptr_of_this_method->ValueLow] = vt;
                        }
                        else
                        {
                            CLRType ___type = __domain.GetType(___obj.GetType()) as CLRType;
                            ___type.SetFieldValue(ptr_of_this_method->ValueLow, ref ___obj, vt, false);
                        }
                    }
                    break;
                // For a static field, Value identifies the declaring type for __domain.GetType and
                // ValueLow gives the field index. Interpreted and CLR types each store the value
                // their own way.
                case ObjectTypes.StaticFieldReference:
                    {
                        IType ___type = __domain.GetType(ptr_of_this_method->Value);
                        if (___type is ILType)
                        {
                            ((ILType)___type).StaticInstance[ptr_of_this_method->ValueLow] = vt;
                        }
                        else
                        {
                            ((CLRType)___type).SetStaticFieldValue(ptr_of_this_method->ValueLow, vt);
                        }
                    }
                    break;
                // For an array element, Value indexes the Vector2[] in __mStack and ValueLow is
                // the element index.
                case ObjectTypes.ArrayReference:
                    {
                        Vector2[] instance_of_arrayReference = __mStack[ptr_of_this_method->Value] as Vector2[];
                        instance_of_arrayReference[ptr_of_this_method->ValueLow] = vt;
                    }
                    break;
            }

            // The reference slot is freed last because the switch above still needs its Value and
            // ValueLow.
            __intp.Free(ptr_of_this_method);
            return __ret;
        }

        /// <summary>
        /// Wrapper for CheckIDCard15(string). The bool result is returned as an inline Integer 1/0.
        /// </summary>
        static StackObject* CheckIDCard15_45(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            string card = (string)typeof(string).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), TypeFlags.Default);
            __intp.Free(ptr_of_this_method);

            bool result_of_this_method = Fish.Utils.CheckIDCard15(card);

            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method ? 1 : 0;
            return __ret + 1;
        }

        /// <summary>
        /// Same layout as CheckIDCard15_45, calling CheckIDCard18 instead.
        /// </summary>
        static StackObject* CheckIDCard18_46(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            string card = (string)typeof(string).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), TypeFlags.Default);
            __intp.Free(ptr_of_this_method);

            bool result_of_this_method = Fish.Utils.CheckIDCard18(card);

            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method ? 1 : 0;
            return __ret + 1;
        }

        /// <summary>
        /// Wrapper for HttpGet. The slot layout and delegate conversion are the same as in
        /// HttpGet2_43; only the target method differs.
        /// </summary>
        static StackObject* HttpGet_47(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 3);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            Action<int, string> cb = (Action<int, string>)typeof(Action<int, string>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), TypeFlags.IsDelegate);
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            int rid = ptr_of_this_method->Value;

            ptr_of_this_method = ILIntepreter.Minus(__esp, 3);
            string url = (string)typeof(string).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), TypeFlags.Default);
            __intp.Free(ptr_of_this_method);

            Fish.Utils.HttpGet(url, rid, cb);

            return __ret;
        }

        /// <summary>
        /// Wrapper for FormatTime(int). The int argument is read inline, and its slot is then
        /// reused for the returned string.
        /// </summary>
        static StackObject* FormatTime_49(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            int time = ptr_of_this_method->Value;

            string result_of_this_method = Fish.Utils.FormatTime(time);

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Wrapper for GetComponentInChildren(Transform, string). It pops both slots and pushes the
        /// Component result into the Transform's former slot.
        /// </summary>
        static StackObject* GetComponentInChildren_50(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            string typeName = (string)typeof(string).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), TypeFlags.Default);
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            Transform trans = (Transform)typeof(Transform).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), TypeFlags.Default);
            __intp.Free(ptr_of_this_method);

            Component result_of_this_method = Fish.Utils.GetComponentInChildren(trans, typeName);

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Wrapper for the parameterless GetTimeStampStr. Like GetServerDateTime_6, it pushes its
        /// string result at __esp.
        /// </summary>
        static StackObject* GetTimeStampStr_51(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);

            string result_of_this_method = Fish.Utils.GetTimeStampStr();

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Wrapper for CheckUserNameLengthLimit(string, int). limitLength is on top and read
        /// inline; userNameStr below it is freed. The returned string lands in the lower slot.
        /// </summary>
        static StackObject* CheckUserNameLengthLimit_53(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            int limitLength = ptr_of_this_method->Value;

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            string userNameStr = (string)typeof(string).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), TypeFlags.Default);
            __intp.Free(ptr_of_this_method);

            string result_of_this_method = Fish.Utils.CheckUserNameLengthLimit(userNameStr, limitLength);

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Wrapper for GetUrlParams. It has the same shape as GetUrlParamsWithCode_41 but calls the
        /// variant without the code parameter.
        /// </summary>
        static StackObject* GetUrlParams_54(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            SortedDictionary<string, string> paramSorted = (SortedDictionary<string, string>)typeof(SortedDictionary<string, string>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), TypeFlags.Default);
            __intp.Free(ptr_of_this_method);

            string result_of_this_method = Fish.Utils.GetUrlParams(paramSorted);

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Wrapper for CalcDayLeft(string, int). dayLeft is read inline from the top slot, and
        /// suitableEndTime is freed from the slot beneath it.
        /// </summary>
        static StackObject* CalcDayLeft_55(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            int dayLeft = ptr_of_this_method->Value;

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            string suitableEndTime = (string)typeof(string).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), TypeFlags.Default);
            __intp.Free(ptr_of_this_method);

            string result_of_this_method = Fish.Utils.CalcDayLeft(suitableEndTime, dayLeft);

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Wrapper for HttpImgPngToNative(string). It pops the url and returns nothing, so the
        /// stack top drops back by one slot.
        /// </summary>
        static StackObject* HttpImgPngToNative_56(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            string url = (string)typeof(string).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), TypeFlags.Default);
            __intp.Free(ptr_of_this_method);

            Fish.Utils.HttpImgPngToNative(url);

            return __ret;
        }
    }
}
