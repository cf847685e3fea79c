/*
 * Lets interpreted script code reach the host class Fish.Certificate through hand-written stack
 * wrappers rather than general reflection calls. Register looks up each target method and field
 * once with reflection and hands the interpreter a matching static wrapper for each. A method
 * wrapper reads its arguments from the interpreter's evaluation stack at fixed offsets below
 * __esp, with the last argument nearest the top and the instance deepest. It then calls the real
 * member and, for a bool result, writes 1 or 0 back as an Integer slot. Each field gets four
 * accessors: a boxed getter and setter, and a pair that copies the value to the stack or assigns
 * it from the stack.
 */
using System;
using System.Reflection;
using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using ILRuntime.CLR.Utils;
using ILRuntime.Other;

namespace ILRuntime.Runtime.Generated
{
    /// <summary>
    /// Marked unsafe because every wrapper reads and writes StackObject pointers directly.
    /// </summary>
    unsafe class Fish_Certificate_Binding
    {
        /// <summary>
        /// Builds the lookup for each member once and registers it on the given AppDomain.
        /// GetMethod matches the exact parameter type arrays built below, so each array must list
        /// the target's parameter types in declared order. A redirection only takes effect for
        /// calls the interpreter resolves after this has run.
        /// </summary>
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly leaves out inherited members, so only members declared on
            // Fish.Certificate itself are found. Public together with both Static and Instance
            // lets one flag set serve both the static fields and the instance members below.
            BindingFlags flag = BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance | BindingFlags.DeclaredOnly;
            MethodBase method;
            FieldInfo field;
            Type[] args;
            Type type = typeof(Fish.Certificate);

            // Six Int32 parameters, in the same order that SetGameData declares them.
            args = new Type[]{typeof(System.Int32), typeof(System.Int32), typeof(System.Int32), typeof(System.Int32), typeof(System.Int32), typeof(System.Int32)};
            method = type.GetMethod("SetGameData", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, SetGameData_0);

            args = new Type[]{};
            // Properties are found through their compiler-generated getter method, named get_ plus
            // the property name, which takes no parameters.
            method = type.GetMethod("get_isCertification", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_isCertification_1);

            // Two Boolean parameters followed by two Int32, which must match the order in which
            // SetCertificationData_2 passes its arguments.
            args = new Type[]{typeof(System.Boolean), typeof(System.Boolean), typeof(System.Int32), typeof(System.Int32)};
            method = type.GetMethod("SetCertificationData", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, SetCertificationData_2);

            args = new Type[]{};
            method = type.GetMethod("get_certificationComplete", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_certificationComplete_3);

            args = new Type[]{};
            method = type.GetMethod("get_isAudit", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_isAudit_4);

            args = new Type[]{typeof(System.Int32), typeof(System.String)};
            method = type.GetMethod("SetCertificationInfo", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, SetCertificationInfo_5);


            // Each field registers a boxed getter and setter plus a stack binding pair, under a
            // shared numeric suffix. Judging by the accessor bodies, inst, new_certification,
            // leftTime, bindNumberleftTime, login_auth_tip, recharge_auth_tip, game_adult and
            // certificationNew are static. isBindPhone, verified, isNeedBindNumber and
            // disableGuestAccount are instance fields.
            field = type.GetField("inst", flag);
            app.RegisterCLRFieldGetter(field, get_inst_0);
            app.RegisterCLRFieldSetter(field, set_inst_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_inst_0, AssignFromStack_inst_0);
            field = type.GetField("isBindPhone", flag);
            app.RegisterCLRFieldGetter(field, get_isBindPhone_1);
            app.RegisterCLRFieldSetter(field, set_isBindPhone_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_isBindPhone_1, AssignFromStack_isBindPhone_1);
            field = type.GetField("new_certification", flag);
            app.RegisterCLRFieldGetter(field, get_new_certification_2);
            app.RegisterCLRFieldSetter(field, set_new_certification_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_new_certification_2, AssignFromStack_new_certification_2);
            field = type.GetField("verified", flag);
            app.RegisterCLRFieldGetter(field, get_verified_3);
            app.RegisterCLRFieldSetter(field, set_verified_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_verified_3, AssignFromStack_verified_3);
            field = type.GetField("leftTime", flag);
            app.RegisterCLRFieldGetter(field, get_leftTime_4);
            app.RegisterCLRFieldSetter(field, set_leftTime_4);
            app.RegisterCLRFieldBinding(field, CopyToStack_leftTime_4, AssignFromStack_leftTime_4);
            field = type.GetField("isNeedBindNumber", flag);
            app.RegisterCLRFieldGetter(field, get_isNeedBindNumber_5);
            app.RegisterCLRFieldSetter(field, set_isNeedBindNumber_5);
            app.RegisterCLRFieldBinding(field, CopyToStack_isNeedBindNumber_5, AssignFromStack_isNeedBindNumber_5);
            field = type.GetField("bindNumberleftTime", flag);
            app.RegisterCLRFieldGetter(field, get_bindNumberleftTime_6);
            app.RegisterCLRFieldSetter(field, set_bindNumberleftTime_6);
            app.RegisterCLRFieldBinding(field, CopyToStack_bindNumberleftTime_6, AssignFromStack_bindNumberleftTime_6);
            field = type.GetField("disableGuestAccount", flag);
            app.RegisterCLRFieldGetter(field, get_disableGuestAccount_7);
            app.RegisterCLRFieldSetter(field, set_disableGuestAccount_7);
            app.RegisterCLRFieldBinding(field, CopyToStack_disableGuestAccount_7, AssignFromStack_disableGuestAccount_7);
            field = type.GetField("login_auth_tip", flag);
            app.RegisterCLRFieldGetter(field, get_login_auth_tip_8);
            app.RegisterCLRFieldSetter(field, set_login_auth_tip_8);
            app.RegisterCLRFieldBinding(field, CopyToStack_login_auth_tip_8, AssignFromStack_login_auth_tip_8);
            field = type.GetField("recharge_auth_tip", flag);
            app.RegisterCLRFieldGetter(field, get_recharge_auth_tip_9);
            app.RegisterCLRFieldSetter(field, set_recharge_auth_tip_9);
            app.RegisterCLRFieldBinding(field, CopyToStack_recharge_auth_tip_9, AssignFromStack_recharge_auth_tip_9);
            field = type.GetField("game_adult", flag);
            app.RegisterCLRFieldGetter(field, get_game_adult_10);
            app.RegisterCLRFieldSetter(field, set_game_adult_10);
            app.RegisterCLRFieldBinding(field, CopyToStack_game_adult_10, AssignFromStack_game_adult_10);
            field = type.GetField("certificationNew", flag);
            app.RegisterCLRFieldGetter(field, get_certificationNew_11);
            app.RegisterCLRFieldSetter(field, set_certificationNew_11);
            app.RegisterCLRFieldBinding(field, CopyToStack_certificationNew_11, AssignFromStack_certificationNew_11);

        }


        /// <summary>
        /// The frame holds six Int32 arguments plus the instance, so it is 7 slots. __ret = __esp -
        /// 7 is the instance slot at the bottom of the frame. Because SetGameData returns void,
        /// returning __ret pops all 7 slots and pushes nothing.
        /// </summary>
        static StackObject* SetGameData_0(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 7);

            // Arguments are pushed left to right, so the last parameter sits on top. gameKind is
            // at __esp - 1, serverType at __esp - 2, and so on down to matchId at __esp - 6.
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // Int32 arguments are read straight from the slot's Value field and are not freed.
            // Only the slots converted through ToObject are released with Free in this wrapper.
            System.Int32 @gameKind = ptr_of_this_method->Value;
            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            System.Int32 @serverType = ptr_of_this_method->Value;
            ptr_of_this_method = ILIntepreter.Minus(__esp, 3);
            System.Int32 @roomMultiple = ptr_of_this_method->Value;
            ptr_of_this_method = ILIntepreter.Minus(__esp, 4);
            System.Int32 @gameType = ptr_of_this_method->Value;
            ptr_of_this_method = ILIntepreter.Minus(__esp, 5);
            System.Int32 @serverModel = ptr_of_this_method->Value;
            ptr_of_this_method = ILIntepreter.Minus(__esp, 6);
            System.Int32 @matchId = ptr_of_this_method->Value;
            ptr_of_this_method = ILIntepreter.Minus(__esp, 7);
            // The instance comes from the managed object list through ToObject and CheckCLRTypes,
            // then is cast. The slot is freed as soon as the object is in hand, so nothing later
            // may read it.
            Fish.Certificate instance_of_this_method = (Fish.Certificate)typeof(Fish.Certificate).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            // Arguments were read top-down, so the call lists them in reverse of the read order,
            // matching the declared order.
            instance_of_this_method.SetGameData(@matchId, @serverModel, @gameType, @roomMultiple, @serverType, @gameKind);

            return __ret;
        }

        static StackObject* get_isCertification_1(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // The frame is only the instance slot, so __ret and the instance share __esp - 1. The
            // result then overwrites that same slot.
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            Fish.Certificate instance_of_this_method = (Fish.Certificate)typeof(Fish.Certificate).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.isCertification;

            // The bool result is stored as an Integer slot holding 1 for true and 0 for false.
            // Returning __ret + 1 leaves exactly one value on the stack in place of the instance.
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method ? 1 : 0;
            return __ret + 1;
        }

        static StackObject* SetCertificationData_2(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // The frame holds two Int32 arguments, two Boolean arguments and the instance, so it
            // is 5 slots. faceRecognitionStatus is on top at __esp - 1, and verified is at __esp -
            // 4.
            StackObject* __ret = ILIntepreter.Minus(__esp, 5);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            System.Int32 @faceRecognitionStatus = ptr_of_this_method->Value;
            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            System.Int32 @status = ptr_of_this_method->Value;
            ptr_of_this_method = ILIntepreter.Minus(__esp, 3);
            // A Boolean is decoded by comparing Value with 1. A slot holding 1 reads as true,
            // while 0, 2 or -1 all read as false.
            System.Boolean @newCertification = ptr_of_this_method->Value == 1;
            ptr_of_this_method = ILIntepreter.Minus(__esp, 4);
            System.Boolean @verified = ptr_of_this_method->Value == 1;
            ptr_of_this_method = ILIntepreter.Minus(__esp, 5);
            Fish.Certificate instance_of_this_method = (Fish.Certificate)typeof(Fish.Certificate).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            // Passes verified, newCertification, status and faceRecognitionStatus in declared
            // order, the reverse of the read order. The method returns void, so the whole 5-slot
            // frame is popped.
            instance_of_this_method.SetCertificationData(@verified, @newCertification, @status, @faceRecognitionStatus);

            return __ret;
        }

        /// <summary>
        /// Follows the same single-slot pattern as get_isCertification_1. certificationComplete
        /// replaces the instance slot as Integer 1 or 0.
        /// </summary>
        static StackObject* get_certificationComplete_3(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            Fish.Certificate instance_of_this_method = (Fish.Certificate)typeof(Fish.Certificate).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.certificationComplete;

            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method ? 1 : 0;
            return __ret + 1;
        }

        /// <summary>
        /// Follows the same pattern for isAudit. Note that this is the bool property, not the Int32
        /// parameter of the same name in SetCertificationInfo.
        /// </summary>
        static StackObject* get_isAudit_4(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            Fish.Certificate instance_of_this_method = (Fish.Certificate)typeof(Fish.Certificate).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.isAudit;

            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method ? 1 : 0;
            return __ret + 1;
        }

        static StackObject* SetCertificationInfo_5(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // The frame holds the string tips, the Int32 isAudit and the instance, so it is 3
            // slots. tips is on top at __esp - 1.
            StackObject* __ret = ILIntepreter.Minus(__esp, 3);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // A string is a reference type, so it is fetched from the managed list through
            // ToObject and its slot is freed. The Int32 below is read directly, like the other
            // value arguments.
            System.String @tips = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            System.Int32 @isAudit = ptr_of_this_method->Value;
            ptr_of_this_method = ILIntepreter.Minus(__esp, 3);
            Fish.Certificate instance_of_this_method = (Fish.Certificate)typeof(Fish.Certificate).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            // Calls with isAudit first and tips second, in declared order. The method returns
            // void, so returning __ret pops all 3 slots.
            instance_of_this_method.SetCertificationInfo(@isAudit, @tips);

            return __ret;
        }


        /// <summary>
        /// inst is static, so the object argument o is ignored and the class-level value is
        /// returned directly.
        /// </summary>
        static object get_inst_0(ref object o)
        {
            return Fish.Certificate.inst;
        }

        /// <summary>
        /// A reference value goes through PushObject, which stores it in __mStack and returns the
        /// next free slot. That returned pointer becomes the new stack top.
        /// </summary>
        static StackObject* CopyToStack_inst_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = Fish.Certificate.inst;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// An explicit cast from object to the class. A value of another type throws
        /// InvalidCastException, while null is stored as null.
        /// </summary>
        static void set_inst_0(ref object o, object v)
        {
            Fish.Certificate.inst = (Fish.Certificate)v;
        }

        /// <summary>
        /// Converts the slot to a CLR object and assigns the static field. It returns the same
        /// pointer it was given, so the stack position does not change here.
        /// </summary>
        static StackObject* AssignFromStack_inst_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            Fish.Certificate.inst = (Fish.Certificate)typeof(Fish.Certificate).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            return ptr_of_this_method;
        }

        /// <summary>
        /// isBindPhone is an instance field, so o must be the target Certificate object. Boxing the
        /// bool happens on return.
        /// </summary>
        static object get_isBindPhone_1(ref object o)
        {
            return ((Fish.Certificate)o).isBindPhone;
        }

        /// <summary>
        /// Writes the bool into __ret as Integer 1 or 0 and returns __ret + 1, which advances the
        /// stack by one slot.
        /// </summary>
        static StackObject* CopyToStack_isBindPhone_1(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Certificate)o).isBindPhone;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method ? 1 : 0;
            return __ret + 1;
        }

        /// <summary>
        /// (System.Boolean)v unboxes the value. A null v throws NullReferenceException, and a boxed
        /// non-bool throws InvalidCastException.
        /// </summary>
        static void set_isBindPhone_1(ref object o, object v)
        {
            ((Fish.Certificate)o).isBindPhone = (System.Boolean)v;
        }

        /// <summary>
        /// Reads the flag with the same Value == 1 rule as the method arguments, so any value other
        /// than 1 stores false.
        /// </summary>
        static StackObject* AssignFromStack_isBindPhone_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Boolean @isBindPhone = ptr_of_this_method->Value == 1;
            ((Fish.Certificate)o).isBindPhone = @isBindPhone;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Static bool field, so o is not used.
        /// </summary>
        static object get_new_certification_2(ref object o)
        {
            return Fish.Certificate.new_certification;
        }

        /// <summary>
        /// The static value is encoded as Integer 1 or 0 in the slot at __ret, and the stack
        /// advances by one.
        /// </summary>
        static StackObject* CopyToStack_new_certification_2(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = Fish.Certificate.new_certification;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method ? 1 : 0;
            return __ret + 1;
        }

        static void set_new_certification_2(ref object o, object v)
        {
            Fish.Certificate.new_certification = (System.Boolean)v;
        }

        /// <summary>
        /// Writes the static field from the slot without casting o and returns the slot pointer
        /// unchanged.
        /// </summary>
        static StackObject* AssignFromStack_new_certification_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            Fish.Certificate.new_certification = ptr_of_this_method->Value == 1;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Instance bool field, read from the Certificate object passed in o.
        /// </summary>
        static object get_verified_3(ref object o)
        {
            return ((Fish.Certificate)o).verified;
        }

        static StackObject* CopyToStack_verified_3(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Certificate)o).verified;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method ? 1 : 0;
            return __ret + 1;
        }

        static void set_verified_3(ref object o, object v)
        {
            ((Fish.Certificate)o).verified = (System.Boolean)v;
        }

        /// <summary>
        /// A slot Value of 1 sets verified to true, and every other Value sets it to false.
        /// </summary>
        static StackObject* AssignFromStack_verified_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Boolean @verified = ptr_of_this_method->Value == 1;
            ((Fish.Certificate)o).verified = @verified;
            return ptr_of_this_method;
        }

        /// <summary>
        /// leftTime is a static Int32 field, so o is not used.
        /// </summary>
        static object get_leftTime_4(ref object o)
        {
            return Fish.Certificate.leftTime;
        }

        /// <summary>
        /// The Int32 is copied as-is into the slot's Value with type Integer. No 1/0 mapping
        /// applies, so a stored 30 arrives on the stack as 30.
        /// </summary>
        static StackObject* CopyToStack_leftTime_4(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = Fish.Certificate.leftTime;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        /// <summary>
        /// Unboxing with (System.Int32) needs a boxed int exactly. A boxed long or short throws
        /// InvalidCastException instead of converting.
        /// </summary>
        static void set_leftTime_4(ref object o, object v)
        {
            Fish.Certificate.leftTime = (System.Int32)v;
        }

        /// <summary>
        /// Copies Value straight into the static field with no range check, since both are 32-bit
        /// integers.
        /// </summary>
        static StackObject* AssignFromStack_leftTime_4(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            Fish.Certificate.leftTime = ptr_of_this_method->Value;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Instance bool field, read through the object passed in o.
        /// </summary>
        static object get_isNeedBindNumber_5(ref object o)
        {
            return ((Fish.Certificate)o).isNeedBindNumber;
        }

        static StackObject* CopyToStack_isNeedBindNumber_5(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Certificate)o).isNeedBindNumber;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method ? 1 : 0;
            return __ret + 1;
        }

        static void set_isNeedBindNumber_5(ref object o, object v)
        {
            ((Fish.Certificate)o).isNeedBindNumber = (System.Boolean)v;
        }

        /// <summary>
        /// Uses the same Value == 1 decoding as the other bool fields, writing into the object
        /// referenced by o.
        /// </summary>
        static StackObject* AssignFromStack_isNeedBindNumber_5(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Boolean @isNeedBindNumber = ptr_of_this_method->Value == 1;
            ((Fish.Certificate)o).isNeedBindNumber = @isNeedBindNumber;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Static Int32 field, handled exactly like leftTime.
        /// </summary>
        static object get_bindNumberleftTime_6(ref object o)
        {
            return Fish.Certificate.bindNumberleftTime;
        }

        /// <summary>
        /// Copies the integer unchanged into the slot and advances the stack by one slot.
        /// </summary>
        static StackObject* CopyToStack_bindNumberleftTime_6(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = Fish.Certificate.bindNumberleftTime;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        static void set_bindNumberleftTime_6(ref object o, object v)
        {
            Fish.Certificate.bindNumberleftTime = (System.Int32)v;
        }

        /// <summary>
        /// Assigns the slot's raw Value to the static field and returns the pointer unchanged.
        /// </summary>
        static StackObject* AssignFromStack_bindNumberleftTime_6(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            Fish.Certificate.bindNumberleftTime = ptr_of_this_method->Value;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Instance bool field, read from the Certificate passed in o.
        /// </summary>
        static object get_disableGuestAccount_7(ref object o)
        {
            return ((Fish.Certificate)o).disableGuestAccount;
        }

        /// <summary>
        /// Encodes the flag as Integer 1 or 0 and advances the stack by one slot.
        /// </summary>
        static StackObject* CopyToStack_disableGuestAccount_7(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Certificate)o).disableGuestAccount;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method ? 1 : 0;
            return __ret + 1;
        }

        static void set_disableGuestAccount_7(ref object o, object v)
        {
            ((Fish.Certificate)o).disableGuestAccount = (System.Boolean)v;
        }

        /// <summary>
        /// Only a Value of exactly 1 sets the flag to true.
        /// </summary>
        static StackObject* AssignFromStack_disableGuestAccount_7(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Boolean @disableGuestAccount = ptr_of_this_method->Value == 1;
            ((Fish.Certificate)o).disableGuestAccount = @disableGuestAccount;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Static bool field, so o is ignored. This accessor and the other static bool fields below
        /// repeat the pattern of new_certification_2.
        /// </summary>
        static object get_login_auth_tip_8(ref object o)
        {
            return Fish.Certificate.login_auth_tip;
        }

        static StackObject* CopyToStack_login_auth_tip_8(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = Fish.Certificate.login_auth_tip;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method ? 1 : 0;
            return __ret + 1;
        }

        /// <summary>
        /// Unboxes v as a bool, so a null or non-bool value throws, just as in the other bool
        /// setters.
        /// </summary>
        static void set_login_auth_tip_8(ref object o, object v)
        {
            Fish.Certificate.login_auth_tip = (System.Boolean)v;
        }

        static StackObject* AssignFromStack_login_auth_tip_8(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            Fish.Certificate.login_auth_tip = ptr_of_this_method->Value == 1;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Static bool field, handled the same way as login_auth_tip.
        /// </summary>
        static object get_recharge_auth_tip_9(ref object o)
        {
            return Fish.Certificate.recharge_auth_tip;
        }

        static StackObject* CopyToStack_recharge_auth_tip_9(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = Fish.Certificate.recharge_auth_tip;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method ? 1 : 0;
            return __ret + 1;
        }

        static void set_recharge_auth_tip_9(ref object o, object v)
        {
            Fish.Certificate.recharge_auth_tip = (System.Boolean)v;
        }

        /// <summary>
        /// Decodes with Value == 1 and writes the static field directly.
        /// </summary>
        static StackObject* AssignFromStack_recharge_auth_tip_9(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            Fish.Certificate.recharge_auth_tip = ptr_of_this_method->Value == 1;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Static bool field, so o is not used.
        /// </summary>
        static object get_game_adult_10(ref object o)
        {
            return Fish.Certificate.game_adult;
        }

        /// <summary>
        /// Writes 1 or 0 with type Integer and returns the next slot.
        /// </summary>
        static StackObject* CopyToStack_game_adult_10(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = Fish.Certificate.game_adult;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method ? 1 : 0;
            return __ret + 1;
        }

        static void set_game_adult_10(ref object o, object v)
        {
            Fish.Certificate.game_adult = (System.Boolean)v;
        }

        static StackObject* AssignFromStack_game_adult_10(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            Fish.Certificate.game_adult = ptr_of_this_method->Value == 1;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Static bool field, distinct from the new_certification field registered under suffix 2.
        /// </summary>
        static object get_certificationNew_11(ref object o)
        {
            return Fish.Certificate.certificationNew;
        }

        /// <summary>
        /// Encodes the flag as Integer 1 or 0 and advances the stack by one slot.
        /// </summary>
        static StackObject* CopyToStack_certificationNew_11(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = Fish.Certificate.certificationNew;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method ? 1 : 0;
            return __ret + 1;
        }

        static void set_certificationNew_11(ref object o, object v)
        {
            Fish.Certificate.certificationNew = (System.Boolean)v;
        }

        /// <summary>
        /// Reads the slot as a bool using Value == 1 and stores it into the static field. It
        /// returns the unchanged pointer, as every AssignFromStack accessor here does.
        /// </summary>
        static StackObject* AssignFromStack_certificationNew_11(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            Fish.Certificate.certificationNew = ptr_of_this_method->Value == 1;
            return ptr_of_this_method;
        }



    }
}
