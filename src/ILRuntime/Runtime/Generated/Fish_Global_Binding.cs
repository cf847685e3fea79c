/*
 * Exposes the static members of Fish.Global to scripts run by the ILRuntime interpreter, so
 * interpreted code reads and writes them through direct wrappers instead of reflection. Register
 * looks up six property accessors and twenty-four fields on that type and hands the AppDomain a
 * wrapper for each. The accessor wrappers take their argument from, and leave their result on, the
 * interpreter's evaluation stack of StackObject slots. Each field also gets a boxed getter and
 * setter plus a pair that copies its value straight to or from a slot. The only state involved is
 * Fish.Global's own static storage, and none of these wrappers is reachable until Register has run
 * on the AppDomain.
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
    /// Has no fields of its own. It is marked unsafe because every wrapper works on StackObject
    /// slots through raw pointers, moving between them with pointer arithmetic such as __ret + 1.
    /// </summary>
    unsafe class Fish_Global_Binding
    {
        /// <summary>
        /// Binds each member by exact name and, for accessors, by exact parameter list, so renaming
        /// a member of Fish.Global or changing a setter's parameter type makes the matching
        /// GetMethod or GetField call return null. Each field gets three registrations: a boxed
        /// getter, a boxed setter, and a stack binding whose CopyToStack and AssignFromStack halves
        /// must use the slot encoding of the field's type.
        /// </summary>
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly leaves out inherited members, so a member Fish.Global only inherits
            // would not be found. Static is the flag that matters for these members, because every
            // wrapper reaches them through the type name rather than through an instance.
            BindingFlags flag = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public;
            // These three locals are reused for every lookup; each registration consumes the
            // current value before the next assignment overwrites it, so the order of assignment
            // and registration within each group must stay as it is.
            MethodBase method;
            FieldInfo field;
            Type[] args;
            // Every accessor and field lookup below is made on this one type.
            Type type = typeof(global::Fish.Global);
            // A setter lookup passes the value's type as the only parameter, and it has to match
            // the declared setter exactly, e.g. set_currentScene takes a System.String.
            args = new Type[]{typeof(System.String)};
            method = type.GetMethod("set_currentScene", flag, null, args, null);
            // Interpreted calls to the currentScene setter are routed to set_currentScene_0, which
            // reads its argument from the stack and assigns the static property directly.
            app.RegisterCLRMethodRedirection(method, set_currentScene_0);
            // Getters declare no parameters, so an empty array selects the parameterless accessor.
            args = new Type[]{};
            method = type.GetMethod("get_currentScene", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_currentScene_1);
            args = new Type[]{};
            // clientId and verified are bound only through their getters; no setter lookup is made
            // for either of them here.
            method = type.GetMethod("get_clientId", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_clientId_2);
            args = new Type[]{};
            method = type.GetMethod("get_verified", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_verified_3);
            args = new Type[]{typeof(System.Int32)};
            // nextCheckTime and checkInterval are the reverse case: only their int setters are
            // redirected, so interpreted reads of these two properties are not routed to any
            // wrapper in this class.
            method = type.GetMethod("set_nextCheckTime", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, set_nextCheckTime_4);
            args = new Type[]{typeof(System.Int32)};
            method = type.GetMethod("set_checkInterval", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, set_checkInterval_5);

            // Field lookups use the same flags. The numeric suffix on each wrapper name only keeps
            // the wrappers for different fields apart; nothing depends on it matching a field's
            // position in the type.
            field = type.GetField("platform", flag);
            // The getter and setter exchange the value as a plain object, boxing value types, and
            // ignore their ref target because the field is static.
            app.RegisterCLRFieldGetter(field, get_platform_0);
            app.RegisterCLRFieldSetter(field, set_platform_0);
            // The stack binding moves the value between the field and an interpreter slot:
            // reference types go through the managed object list __mStack, while int and bool
            // fields are written inline as Integer slots.
            app.RegisterCLRFieldBinding(field, CopyToStack_platform_0, AssignFromStack_platform_0);

            field = type.GetField("packageName", flag);
            app.RegisterCLRFieldGetter(field, get_packageName_1);
            app.RegisterCLRFieldSetter(field, set_packageName_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_packageName_1, AssignFromStack_packageName_1);

            // gameId is an int, so its CopyToStack and AssignFromStack wrappers use the slot's
            // Value directly rather than the managed object list.
            field = type.GetField("gameId", flag);
            app.RegisterCLRFieldGetter(field, get_gameId_2);
            app.RegisterCLRFieldSetter(field, set_gameId_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_gameId_2, AssignFromStack_gameId_2);

            field = type.GetField("fishGameId", flag);
            app.RegisterCLRFieldGetter(field, get_fishGameId_3);
            app.RegisterCLRFieldSetter(field, set_fishGameId_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_fishGameId_3, AssignFromStack_fishGameId_3);

            field = type.GetField("sdkGameID", flag);
            app.RegisterCLRFieldGetter(field, get_sdkGameID_4);
            app.RegisterCLRFieldSetter(field, set_sdkGameID_4);
            app.RegisterCLRFieldBinding(field, CopyToStack_sdkGameID_4, AssignFromStack_sdkGameID_4);

            field = type.GetField("authorCode", flag);
            app.RegisterCLRFieldGetter(field, get_authorCode_5);
            app.RegisterCLRFieldSetter(field, set_authorCode_5);
            app.RegisterCLRFieldBinding(field, CopyToStack_authorCode_5, AssignFromStack_authorCode_5);

            field = type.GetField("token", flag);
            app.RegisterCLRFieldGetter(field, get_token_6);
            app.RegisterCLRFieldSetter(field, set_token_6);
            app.RegisterCLRFieldBinding(field, CopyToStack_token_6, AssignFromStack_token_6);

            // disableCSButton is a bool and lives in a stack slot as the integer 1 or 0, the same
            // encoding the verified getter uses.
            field = type.GetField("disableCSButton", flag);
            app.RegisterCLRFieldGetter(field, get_disableCSButton_7);
            app.RegisterCLRFieldSetter(field, set_disableCSButton_7);
            app.RegisterCLRFieldBinding(field, CopyToStack_disableCSButton_7, AssignFromStack_disableCSButton_7);

            field = type.GetField("displayVersion", flag);
            app.RegisterCLRFieldGetter(field, get_displayVersion_8);
            app.RegisterCLRFieldSetter(field, set_displayVersion_8);
            app.RegisterCLRFieldBinding(field, CopyToStack_displayVersion_8, AssignFromStack_displayVersion_8);

            field = type.GetField("disableCSGroup", flag);
            app.RegisterCLRFieldGetter(field, get_disableCSGroup_9);
            app.RegisterCLRFieldSetter(field, set_disableCSGroup_9);
            app.RegisterCLRFieldBinding(field, CopyToStack_disableCSGroup_9, AssignFromStack_disableCSGroup_9);

            field = type.GetField("jwttoken", flag);
            app.RegisterCLRFieldGetter(field, get_jwttoken_10);
            app.RegisterCLRFieldSetter(field, set_jwttoken_10);
            app.RegisterCLRFieldBinding(field, CopyToStack_jwttoken_10, AssignFromStack_jwttoken_10);

            // userList holds a Newtonsoft.Json JArray and is moved through the managed object list
            // exactly like the string fields.
            field = type.GetField("userList", flag);
            app.RegisterCLRFieldGetter(field, get_userList_11);
            app.RegisterCLRFieldSetter(field, set_userList_11);
            app.RegisterCLRFieldBinding(field, CopyToStack_userList_11, AssignFromStack_userList_11);

            field = type.GetField("srvUrl", flag);
            app.RegisterCLRFieldGetter(field, get_srvUrl_12);
            app.RegisterCLRFieldSetter(field, set_srvUrl_12);
            app.RegisterCLRFieldBinding(field, CopyToStack_srvUrl_12, AssignFromStack_srvUrl_12);

            field = type.GetField("realNameSdk", flag);
            app.RegisterCLRFieldGetter(field, get_realNameSdk_13);
            app.RegisterCLRFieldSetter(field, set_realNameSdk_13);
            app.RegisterCLRFieldBinding(field, CopyToStack_realNameSdk_13, AssignFromStack_realNameSdk_13);

            field = type.GetField("privacyUrl", flag);
            app.RegisterCLRFieldGetter(field, get_privacyUrl_14);
            app.RegisterCLRFieldSetter(field, set_privacyUrl_14);
            app.RegisterCLRFieldBinding(field, CopyToStack_privacyUrl_14, AssignFromStack_privacyUrl_14);

            field = type.GetField("childPrivacyUrl", flag);
            app.RegisterCLRFieldGetter(field, get_childPrivacyUrl_15);
            app.RegisterCLRFieldSetter(field, set_childPrivacyUrl_15);
            app.RegisterCLRFieldBinding(field, CopyToStack_childPrivacyUrl_15, AssignFromStack_childPrivacyUrl_15);

            field = type.GetField("protocolUrl", flag);
            app.RegisterCLRFieldGetter(field, get_protocolUrl_16);
            app.RegisterCLRFieldSetter(field, set_protocolUrl_16);
            app.RegisterCLRFieldBinding(field, CopyToStack_protocolUrl_16, AssignFromStack_protocolUrl_16);

            field = type.GetField("loginTypeLeft", flag);
            app.RegisterCLRFieldGetter(field, get_loginTypeLeft_17);
            app.RegisterCLRFieldSetter(field, set_loginTypeLeft_17);
            app.RegisterCLRFieldBinding(field, CopyToStack_loginTypeLeft_17, AssignFromStack_loginTypeLeft_17);

            field = type.GetField("loginTypeRight", flag);
            app.RegisterCLRFieldGetter(field, get_loginTypeRight_18);
            app.RegisterCLRFieldSetter(field, set_loginTypeRight_18);
            app.RegisterCLRFieldBinding(field, CopyToStack_loginTypeRight_18, AssignFromStack_loginTypeRight_18);

            field = type.GetField("loginTypeAuto", flag);
            app.RegisterCLRFieldGetter(field, get_loginTypeAuto_19);
            app.RegisterCLRFieldSetter(field, set_loginTypeAuto_19);
            app.RegisterCLRFieldBinding(field, CopyToStack_loginTypeAuto_19, AssignFromStack_loginTypeAuto_19);

            field = type.GetField("exitSdk", flag);
            app.RegisterCLRFieldGetter(field, get_exitSdk_20);
            app.RegisterCLRFieldSetter(field, set_exitSdk_20);
            app.RegisterCLRFieldBinding(field, CopyToStack_exitSdk_20, AssignFromStack_exitSdk_20);

            // buildVer is an int like gameId; the two fields registered after it, userPwd and
            // sdkUrl, are strings.
            field = type.GetField("buildVer", flag);
            app.RegisterCLRFieldGetter(field, get_buildVer_21);
            app.RegisterCLRFieldSetter(field, set_buildVer_21);
            app.RegisterCLRFieldBinding(field, CopyToStack_buildVer_21, AssignFromStack_buildVer_21);

            field = type.GetField("userPwd", flag);
            app.RegisterCLRFieldGetter(field, get_userPwd_22);
            app.RegisterCLRFieldSetter(field, set_userPwd_22);
            app.RegisterCLRFieldBinding(field, CopyToStack_userPwd_22, AssignFromStack_userPwd_22);

            field = type.GetField("sdkUrl", flag);
            app.RegisterCLRFieldGetter(field, get_sdkUrl_23);
            app.RegisterCLRFieldSetter(field, set_sdkUrl_23);
            app.RegisterCLRFieldBinding(field, CopyToStack_sdkUrl_23, AssignFromStack_sdkUrl_23);


        }


        /// <summary>
        /// Redirected body of the static currentScene setter. The one argument sits one slot below
        /// __esp, and __ret points at that same slot, so returning it pops the argument and pushes
        /// nothing: with __esp at slot 10 the string is read from slot 9 and the stack ends at slot
        /// 9.
        /// </summary>
        static StackObject* set_currentScene_0(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // ToObject resolves the slot to the object it refers to in __mStack, and CheckCLRTypes
            // lets the interpreter adapt that value to System.String before the cast; a value that
            // is not a string makes the cast throw.
            System.String @value = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            // The slot is read before it is freed, because ToObject takes the string from it; Free
            // then releases the slot's hold on the managed object.
            __intp.Free(ptr_of_this_method);

            global::Fish.Global.currentScene = value;

            return __ret;
        }

        /// <summary>
        /// Redirected body of the static currentScene getter. With no arguments __ret equals __esp,
        /// and PushObject writes the result into that slot and returns the slot after it, so the
        /// stack grows by one: __esp at slot 10 leaves the string in slot 10 and returns slot 11.
        /// </summary>
        static StackObject* get_currentScene_1(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);


            var result_of_this_method = global::Fish.Global.currentScene;

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Same shape as the currentScene getter: no argument to pop, and the value of clientId is
        /// handed to PushObject as an object, which fills the slot at __ret and returns the next
        /// one.
        /// </summary>
        static StackObject* get_clientId_2(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);


            var result_of_this_method = global::Fish.Global.clientId;

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// A bool result is not pushed as an object: the slot at __ret is typed Integer and holds 1
        /// for true or 0 for false, and returning __ret + 1 reports one slot filled. The bool field
        /// bindings further down read values back with this same encoding.
        /// </summary>
        static StackObject* get_verified_3(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);


            var result_of_this_method = global::Fish.Global.verified;

            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method ? 1 : 0;
            return __ret + 1;
        }

        /// <summary>
        /// Redirected body of the static nextCheckTime setter. An int argument is stored inline in
        /// the slot's Value, so there is no managed object to release and no Free call; returning
        /// __ret, the argument's own slot, leaves the stack one slot lower.
        /// </summary>
        static StackObject* set_nextCheckTime_4(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);


            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // Value is read without looking at ObjectType, so this relies on the interpreter
            // having pushed an int for this call, which its type-checked call site ensures for an
            // int parameter.
            System.Int32 @value = ptr_of_this_method->Value;

            global::Fish.Global.nextCheckTime = value;

            return __ret;
        }

        /// <summary>
        /// Redirected body of the static checkInterval setter, identical in stack handling to
        /// set_nextCheckTime_4: the int comes from the slot just below __esp, and that slot becomes
        /// the new top.
        /// </summary>
        static StackObject* set_checkInterval_5(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);


            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            System.Int32 @value = ptr_of_this_method->Value;

            global::Fish.Global.checkInterval = value;

            return __ret;
        }



        /// <summary>
        /// Boxed getter for platform. o would carry the instance for an instance field; here it is
        /// never read because the field is static.
        /// </summary>
        static object get_platform_0(ref object o)
        {
            return global::Fish.Global.platform;
        }

        /// <summary>
        /// Writes platform into the slot at __ret through PushObject and returns the slot after it,
        /// the same contract the redirected getters keep.
        /// </summary>
        static StackObject* CopyToStack_platform_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = global::Fish.Global.platform;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// A null v stores null in platform; any v that is not a string makes the cast throw
        /// InvalidCastException and the field keeps its old value.
        /// </summary>
        static void set_platform_0(ref object o, object v)
        {
            global::Fish.Global.platform = (System.String)v;
        }

        /// <summary>
        /// Reads the string out of the slot the interpreter passes and returns that same pointer
        /// unchanged. Unlike set_currentScene_0, it makes no Free call on the slot.
        /// </summary>
        static StackObject* AssignFromStack_platform_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @platform = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            global::Fish.Global.platform = platform;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Boxed getter for packageName; like every getter in this class it ignores o and reads the
        /// static field.
        /// </summary>
        static object get_packageName_1(ref object o)
        {
            return global::Fish.Global.packageName;
        }

        /// <summary>
        /// Reference-typed field, so the value goes through PushObject into __mStack rather than
        /// being written inline into the slot.
        /// </summary>
        static StackObject* CopyToStack_packageName_1(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = global::Fish.Global.packageName;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// A string or null is accepted; any other type in v fails the cast before packageName is
        /// touched.
        /// </summary>
        static void set_packageName_1(ref object o, object v)
        {
            global::Fish.Global.packageName = (System.String)v;
        }

        /// <summary>
        /// Same flow as the platform binding: convert the slot's object with CheckCLRTypes, cast to
        /// string, assign, and hand back the unchanged slot pointer.
        /// </summary>
        static StackObject* AssignFromStack_packageName_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @packageName = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            global::Fish.Global.packageName = packageName;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Returns gameId boxed as an object; set_gameId_2 expects that same boxed int back.
        /// </summary>
        static object get_gameId_2(ref object o)
        {
            return global::Fish.Global.gameId;
        }

        /// <summary>
        /// Int fields skip PushObject: the slot at __ret is typed Integer with the number in Value,
        /// and __ret + 1 reports one slot filled. For example, gameId 7 leaves a slot holding
        /// Integer and 7 and returns the next slot.
        /// </summary>
        static StackObject* CopyToStack_gameId_2(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = global::Fish.Global.gameId;

            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        /// <summary>
        /// Unboxing needs v to be a boxed int exactly: a null v throws NullReferenceException and a
        /// boxed long or short throws InvalidCastException, leaving gameId unchanged in both cases.
        /// </summary>
        static void set_gameId_2(ref object o, object v)
        {
            global::Fish.Global.gameId = (System.Int32)v;
        }

        /// <summary>
        /// Takes the int straight from Value without checking ObjectType, so the slot has to hold
        /// an Integer already; nothing is freed because no managed object is involved.
        /// </summary>
        static StackObject* AssignFromStack_gameId_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @gameId = ptr_of_this_method->Value;
            global::Fish.Global.gameId = gameId;
            return ptr_of_this_method;
        }

        static object get_fishGameId_3(ref object o)
        {
            return global::Fish.Global.fishGameId;
        }

        /// <summary>
        /// Same inline Integer encoding as gameId: no entry in __mStack, just the type tag and the
        /// number, then __ret + 1.
        /// </summary>
        static StackObject* CopyToStack_fishGameId_3(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = global::Fish.Global.fishGameId;

            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        /// <summary>
        /// Like set_gameId_2, only a boxed int unboxes successfully; other boxed numeric types
        /// throw.
        /// </summary>
        static void set_fishGameId_3(ref object o, object v)
        {
            global::Fish.Global.fishGameId = (System.Int32)v;
        }

        /// <summary>
        /// Reads fishGameId from the slot's Value and returns the same pointer, leaving the slot in
        /// place.
        /// </summary>
        static StackObject* AssignFromStack_fishGameId_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @fishGameId = ptr_of_this_method->Value;
            global::Fish.Global.fishGameId = fishGameId;
            return ptr_of_this_method;
        }

        static object get_sdkGameID_4(ref object o)
        {
            return global::Fish.Global.sdkGameID;
        }

        /// <summary>
        /// Third int field with the inline encoding; the returned pointer is one past the slot that
        /// was written.
        /// </summary>
        static StackObject* CopyToStack_sdkGameID_4(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = global::Fish.Global.sdkGameID;

            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        /// <summary>
        /// sdkGameID takes its value by unboxing, so v must be a boxed Int32.
        /// </summary>
        static void set_sdkGameID_4(ref object o, object v)
        {
            global::Fish.Global.sdkGameID = (System.Int32)v;
        }

        /// <summary>
        /// Inline int read from Value; the slot pointer passes back unchanged, as with every
        /// AssignFromStack in this class.
        /// </summary>
        static StackObject* AssignFromStack_sdkGameID_4(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @sdkGameID = ptr_of_this_method->Value;
            global::Fish.Global.sdkGameID = sdkGameID;
            return ptr_of_this_method;
        }

        static object get_authorCode_5(ref object o)
        {
            return global::Fish.Global.authorCode;
        }

        /// <summary>
        /// authorCode is a string and goes through PushObject into the managed object list.
        /// </summary>
        static StackObject* CopyToStack_authorCode_5(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = global::Fish.Global.authorCode;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Null or a string is stored; anything else throws InvalidCastException before the
        /// assignment.
        /// </summary>
        static void set_authorCode_5(ref object o, object v)
        {
            global::Fish.Global.authorCode = (System.String)v;
        }

        /// <summary>
        /// Converts the slot's object to a string through CheckCLRTypes and stores it in
        /// authorCode; the slot itself is neither freed nor moved.
        /// </summary>
        static StackObject* AssignFromStack_authorCode_5(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @authorCode = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            global::Fish.Global.authorCode = authorCode;
            return ptr_of_this_method;
        }

        static object get_token_6(ref object o)
        {
            return global::Fish.Global.token;
        }

        /// <summary>
        /// token is pushed as an object reference through PushObject, exactly like the other string
        /// fields.
        /// </summary>
        static StackObject* CopyToStack_token_6(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = global::Fish.Global.token;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_token_6(ref object o, object v)
        {
            global::Fish.Global.token = (System.String)v;
        }

        /// <summary>
        /// Same conversion path as the other string bindings; the returned pointer is the slot that
        /// was read.
        /// </summary>
        static StackObject* AssignFromStack_token_6(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @token = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            global::Fish.Global.token = token;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Boxes disableCSButton as a bool; set_disableCSButton_7 unboxes it back, so the pair
        /// round-trips only bool values.
        /// </summary>
        static object get_disableCSButton_7(ref object o)
        {
            return global::Fish.Global.disableCSButton;
        }

        /// <summary>
        /// Encodes true as 1 and false as 0 in an Integer slot, matching get_verified_3, and
        /// returns the slot after the one written.
        /// </summary>
        static StackObject* CopyToStack_disableCSButton_7(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = global::Fish.Global.disableCSButton;

            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method ? 1 : 0;
            return __ret + 1;
        }

        /// <summary>
        /// v must be a boxed bool: a boxed int 1 is not read as true but throws
        /// InvalidCastException, and a null v throws NullReferenceException.
        /// </summary>
        static void set_disableCSButton_7(ref object o, object v)
        {
            global::Fish.Global.disableCSButton = (System.Boolean)v;
        }

        static StackObject* AssignFromStack_disableCSButton_7(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Only a Value of exactly 1 reads as true. A 0 gives false, and so does any other
            // number such as 2 or -1, so whatever writes this slot must use 1 for true.
            System.Boolean @disableCSButton = ptr_of_this_method->Value == 1;
            global::Fish.Global.disableCSButton = disableCSButton;
            return ptr_of_this_method;
        }

        static object get_displayVersion_8(ref object o)
        {
            return global::Fish.Global.displayVersion;
        }

        /// <summary>
        /// displayVersion is a string and is pushed by reference through PushObject.
        /// </summary>
        static StackObject* CopyToStack_displayVersion_8(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = global::Fish.Global.displayVersion;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_displayVersion_8(ref object o, object v)
        {
            global::Fish.Global.displayVersion = (System.String)v;
        }

        /// <summary>
        /// Converts and assigns displayVersion like the other string bindings, returning the same
        /// slot pointer.
        /// </summary>
        static StackObject* AssignFromStack_displayVersion_8(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @displayVersion = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            global::Fish.Global.displayVersion = displayVersion;
            return ptr_of_this_method;
        }

        static object get_disableCSGroup_9(ref object o)
        {
            return global::Fish.Global.disableCSGroup;
        }

        /// <summary>
        /// Second bool field, encoded as Integer 1 or 0 exactly like disableCSButton.
        /// </summary>
        static StackObject* CopyToStack_disableCSGroup_9(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = global::Fish.Global.disableCSGroup;

            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method ? 1 : 0;
            return __ret + 1;
        }

        /// <summary>
        /// Unboxing requires a boxed bool here too; an int or null in v throws.
        /// </summary>
        static void set_disableCSGroup_9(ref object o, object v)
        {
            global::Fish.Global.disableCSGroup = (System.Boolean)v;
        }

        static StackObject* AssignFromStack_disableCSGroup_9(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // As with disableCSButton, only Value 1 becomes true; every other value, not just 0,
            // becomes false.
            System.Boolean @disableCSGroup = ptr_of_this_method->Value == 1;
            global::Fish.Global.disableCSGroup = disableCSGroup;
            return ptr_of_this_method;
        }

        static object get_jwttoken_10(ref object o)
        {
            return global::Fish.Global.jwttoken;
        }

        /// <summary>
        /// jwttoken is a string field and goes through PushObject like the rest.
        /// </summary>
        static StackObject* CopyToStack_jwttoken_10(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = global::Fish.Global.jwttoken;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_jwttoken_10(ref object o, object v)
        {
            global::Fish.Global.jwttoken = (System.String)v;
        }

        /// <summary>
        /// CheckCLRTypes adapts the slot's object to System.String before the cast and assignment
        /// to jwttoken.
        /// </summary>
        static StackObject* AssignFromStack_jwttoken_10(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @jwttoken = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            global::Fish.Global.jwttoken = jwttoken;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Hands out the JArray stored in userList itself, not a copy, so changes made through the
        /// returned object show up in Fish.Global.userList.
        /// </summary>
        static object get_userList_11(ref object o)
        {
            return global::Fish.Global.userList;
        }

        /// <summary>
        /// The JArray reference is placed in __mStack by PushObject; the slot at __ret refers to it
        /// and the next slot is returned.
        /// </summary>
        static StackObject* CopyToStack_userList_11(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = global::Fish.Global.userList;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// v must be a JArray or null; any other object, including another JToken such as a
        /// JObject, fails the cast with InvalidCastException.
        /// </summary>
        static void set_userList_11(ref object o, object v)
        {
            global::Fish.Global.userList = (Newtonsoft.Json.Linq.JArray)v;
        }

        static StackObject* AssignFromStack_userList_11(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // CheckCLRTypes is given typeof(JArray) as the target, so the slot's object is adapted
            // to that type before the cast.
            Newtonsoft.Json.Linq.JArray @userList = (Newtonsoft.Json.Linq.JArray)typeof(Newtonsoft.Json.Linq.JArray).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            global::Fish.Global.userList = userList;
            return ptr_of_this_method;
        }

        static object get_srvUrl_12(ref object o)
        {
            return global::Fish.Global.srvUrl;
        }

        /// <summary>
        /// srvUrl is a string and goes through PushObject into the managed object list.
        /// </summary>
        static StackObject* CopyToStack_srvUrl_12(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = global::Fish.Global.srvUrl;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_srvUrl_12(ref object o, object v)
        {
            global::Fish.Global.srvUrl = (System.String)v;
        }

        /// <summary>
        /// Same string conversion as the other bindings; srvUrl receives the converted value and
        /// the slot pointer is returned unchanged.
        /// </summary>
        static StackObject* AssignFromStack_srvUrl_12(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @srvUrl = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            global::Fish.Global.srvUrl = srvUrl;
            return ptr_of_this_method;
        }

        static object get_realNameSdk_13(ref object o)
        {
            return global::Fish.Global.realNameSdk;
        }

        /// <summary>
        /// realNameSdk is a string field pushed by reference.
        /// </summary>
        static StackObject* CopyToStack_realNameSdk_13(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = global::Fish.Global.realNameSdk;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_realNameSdk_13(ref object o, object v)
        {
            global::Fish.Global.realNameSdk = (System.String)v;
        }

        /// <summary>
        /// Converts the slot's value to a string and stores it in realNameSdk, with no Free call.
        /// </summary>
        static StackObject* AssignFromStack_realNameSdk_13(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @realNameSdk = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            global::Fish.Global.realNameSdk = realNameSdk;
            return ptr_of_this_method;
        }

        static object get_privacyUrl_14(ref object o)
        {
            return global::Fish.Global.privacyUrl;
        }

        /// <summary>
        /// privacyUrl follows the same PushObject path as every other string field.
        /// </summary>
        static StackObject* CopyToStack_privacyUrl_14(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = global::Fish.Global.privacyUrl;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_privacyUrl_14(ref object o, object v)
        {
            global::Fish.Global.privacyUrl = (System.String)v;
        }

        /// <summary>
        /// Converts through CheckCLRTypes and assigns privacyUrl; the returned pointer is the slot
        /// that was read.
        /// </summary>
        static StackObject* AssignFromStack_privacyUrl_14(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @privacyUrl = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            global::Fish.Global.privacyUrl = privacyUrl;
            return ptr_of_this_method;
        }

        static object get_childPrivacyUrl_15(ref object o)
        {
            return global::Fish.Global.childPrivacyUrl;
        }

        /// <summary>
        /// childPrivacyUrl is pushed as an object reference, filling one slot.
        /// </summary>
        static StackObject* CopyToStack_childPrivacyUrl_15(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = global::Fish.Global.childPrivacyUrl;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_childPrivacyUrl_15(ref object o, object v)
        {
            global::Fish.Global.childPrivacyUrl = (System.String)v;
        }

        /// <summary>
        /// Same conversion and assignment as privacyUrl, targeting childPrivacyUrl instead.
        /// </summary>
        static StackObject* AssignFromStack_childPrivacyUrl_15(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @childPrivacyUrl = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            global::Fish.Global.childPrivacyUrl = childPrivacyUrl;
            return ptr_of_this_method;
        }

        static object get_protocolUrl_16(ref object o)
        {
            return global::Fish.Global.protocolUrl;
        }

        /// <summary>
        /// protocolUrl is a string field pushed through PushObject.
        /// </summary>
        static StackObject* CopyToStack_protocolUrl_16(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = global::Fish.Global.protocolUrl;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_protocolUrl_16(ref object o, object v)
        {
            global::Fish.Global.protocolUrl = (System.String)v;
        }

        /// <summary>
        /// Converts the slot's object to a string and stores it in protocolUrl.
        /// </summary>
        static StackObject* AssignFromStack_protocolUrl_16(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @protocolUrl = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            global::Fish.Global.protocolUrl = protocolUrl;
            return ptr_of_this_method;
        }

        static object get_loginTypeLeft_17(ref object o)
        {
            return global::Fish.Global.loginTypeLeft;
        }

        /// <summary>
        /// loginTypeLeft, like loginTypeRight and loginTypeAuto below, is a string field pushed by
        /// reference.
        /// </summary>
        static StackObject* CopyToStack_loginTypeLeft_17(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = global::Fish.Global.loginTypeLeft;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_loginTypeLeft_17(ref object o, object v)
        {
            global::Fish.Global.loginTypeLeft = (System.String)v;
        }

        /// <summary>
        /// Reads a string from the slot and assigns loginTypeLeft; the slot is left where it was.
        /// </summary>
        static StackObject* AssignFromStack_loginTypeLeft_17(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @loginTypeLeft = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            global::Fish.Global.loginTypeLeft = loginTypeLeft;
            return ptr_of_this_method;
        }

        static object get_loginTypeRight_18(ref object o)
        {
            return global::Fish.Global.loginTypeRight;
        }

        static StackObject* CopyToStack_loginTypeRight_18(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = global::Fish.Global.loginTypeRight;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_loginTypeRight_18(ref object o, object v)
        {
            global::Fish.Global.loginTypeRight = (System.String)v;
        }

        /// <summary>
        /// Same string conversion path, assigning loginTypeRight.
        /// </summary>
        static StackObject* AssignFromStack_loginTypeRight_18(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @loginTypeRight = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            global::Fish.Global.loginTypeRight = loginTypeRight;
            return ptr_of_this_method;
        }

        static object get_loginTypeAuto_19(ref object o)
        {
            return global::Fish.Global.loginTypeAuto;
        }

        static StackObject* CopyToStack_loginTypeAuto_19(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = global::Fish.Global.loginTypeAuto;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_loginTypeAuto_19(ref object o, object v)
        {
            global::Fish.Global.loginTypeAuto = (System.String)v;
        }

        /// <summary>
        /// Same string conversion path, assigning loginTypeAuto.
        /// </summary>
        static StackObject* AssignFromStack_loginTypeAuto_19(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @loginTypeAuto = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            global::Fish.Global.loginTypeAuto = loginTypeAuto;
            return ptr_of_this_method;
        }

        static object get_exitSdk_20(ref object o)
        {
            return global::Fish.Global.exitSdk;
        }

        /// <summary>
        /// exitSdk is a string field pushed through PushObject.
        /// </summary>
        static StackObject* CopyToStack_exitSdk_20(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = global::Fish.Global.exitSdk;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_exitSdk_20(ref object o, object v)
        {
            global::Fish.Global.exitSdk = (System.String)v;
        }

        /// <summary>
        /// Converts the slot's object and stores it in exitSdk, returning the unchanged slot
        /// pointer.
        /// </summary>
        static StackObject* AssignFromStack_exitSdk_20(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @exitSdk = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            global::Fish.Global.exitSdk = exitSdk;
            return ptr_of_this_method;
        }

        static object get_buildVer_21(ref object o)
        {
            return global::Fish.Global.buildVer;
        }

        /// <summary>
        /// buildVer uses the inline int encoding: Integer type tag, the number in Value, and __ret
        /// + 1 returned.
        /// </summary>
        static StackObject* CopyToStack_buildVer_21(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = global::Fish.Global.buildVer;

            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        /// <summary>
        /// Only a boxed int unboxes into buildVer; null or another boxed type throws and the field
        /// is left as it was.
        /// </summary>
        static void set_buildVer_21(ref object o, object v)
        {
            global::Fish.Global.buildVer = (System.Int32)v;
        }

        /// <summary>
        /// Reads buildVer from Value with no ObjectType check, so the slot must already hold an
        /// int.
        /// </summary>
        static StackObject* AssignFromStack_buildVer_21(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @buildVer = ptr_of_this_method->Value;
            global::Fish.Global.buildVer = buildVer;
            return ptr_of_this_method;
        }

        static object get_userPwd_22(ref object o)
        {
            return global::Fish.Global.userPwd;
        }

        /// <summary>
        /// userPwd is a string field pushed by reference through PushObject.
        /// </summary>
        static StackObject* CopyToStack_userPwd_22(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = global::Fish.Global.userPwd;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_userPwd_22(ref object o, object v)
        {
            global::Fish.Global.userPwd = (System.String)v;
        }

        /// <summary>
        /// Converts the slot's object to a string and stores it in userPwd, with no Free call.
        /// </summary>
        static StackObject* AssignFromStack_userPwd_22(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @userPwd = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            global::Fish.Global.userPwd = userPwd;
            return ptr_of_this_method;
        }

        static object get_sdkUrl_23(ref object o)
        {
            return global::Fish.Global.sdkUrl;
        }

        /// <summary>
        /// sdkUrl, the last field bound, is pushed through PushObject like the other strings.
        /// </summary>
        static StackObject* CopyToStack_sdkUrl_23(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = global::Fish.Global.sdkUrl;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_sdkUrl_23(ref object o, object v)
        {
            global::Fish.Global.sdkUrl = (System.String)v;
        }

        /// <summary>
        /// Final string binding: CheckCLRTypes adapts the slot's object, the cast to string
        /// follows, sdkUrl receives it, and the same slot pointer is returned.
        /// </summary>
        static StackObject* AssignFromStack_sdkUrl_23(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @sdkUrl = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            global::Fish.Global.sdkUrl = sdkUrl;
            return ptr_of_this_method;
        }
    }
}
