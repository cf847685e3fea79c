/*
 * Connects interpreted script code to the static members of the host type CfgArtifactComing, so
 * script calls and field accesses go straight to the CLR type through delegates instead of through
 * reflection. Register looks up four static methods and two static dictionary fields by name. It
 * gives the app domain a redirection delegate for each method, and a getter, setter, copy and
 * assign delegate for each field. Each method wrapper reads its arguments off the interpreter's
 * evaluation stack, calls the real method and writes any return value where the arguments began.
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
using AutoList = ILRuntime.Other.UncheckedList<object>;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Fish_Config_Binding_CfgArtifactComing_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly limits lookup to members declared on CfgArtifactComing itself rather
            // than inherited ones, while Instance and Static together let one flag set serve every
            // lookup here.
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            Type[] args;
            Type type = typeof(global::Fish.Config.CfgArtifactComing);
            // An empty argument type array selects the parameterless overload of the named method.
            args = new Type[]{};
            method = type.GetMethod("LoadUIData", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, LoadUIData_0);
            args = new Type[]{};
            method = type.GetMethod("LoadAccessData", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, LoadAccessData_1);
            // The single Int32 entry selects the overload taking one int, matching the wrapper
            // that reads one int value from the stack.
            args = new Type[]{typeof(System.Int32)};
            method = type.GetMethod("GetArtifactComingUI", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetArtifactComingUI_2);

            args = new Type[]{typeof(System.Int32)};
            method = type.GetMethod("GetArtifactComingAccessMethod", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetArtifactComingAccessMethod_3);

            FieldInfo field;
            // Each field gets a boxed getter and setter pair plus a stack-based copy and assign
            // pair, and the numeric suffix ties the four delegates to the same field.
            field = type.GetField("_artifactComingUIDic", flag);

            app.RegisterCLRFieldGetter(field, get__artifactComingUIDic_0);
            app.RegisterCLRFieldSetter(field, set__artifactComingUIDic_0);
            app.RegisterCLRFieldBinding(field, CopyToStack__artifactComingUIDic_0, AssignFromStack__artifactComingUIDic_0);

            field = type.GetField("_artifactComingAccessMethodDic", flag);

            app.RegisterCLRFieldGetter(field, get__artifactComingAccessMethodDic_1);
            app.RegisterCLRFieldSetter(field, set__artifactComingAccessMethodDic_1);
            app.RegisterCLRFieldBinding(field, CopyToStack__artifactComingAccessMethodDic_1, AssignFromStack__artifactComingAccessMethodDic_1);


        }


        static StackObject* LoadUIData_0(ILIntepreter __intp, StackObject* __esp, AutoList __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // With no arguments nothing is popped, so the return pointer is the current stack top,
            // and because the method is void nothing is pushed back.
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);

            global::Fish.Config.CfgArtifactComing.LoadUIData();
            return __ret;
        }

        static StackObject* LoadAccessData_1(ILIntepreter __intp, StackObject* __esp, AutoList __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);

            global::Fish.Config.CfgArtifactComing.LoadAccessData();
            return __ret;
        }

        static StackObject* GetArtifactComingUI_2(ILIntepreter __intp, StackObject* __esp, AutoList __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // The one int argument sits one slot below the top, and the result is written over
            // that same slot. For example, with __esp at slot 5 the argument is at slot 4, the
            // result goes to slot 4 and the returned pointer is slot 5.
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // The int is read directly from the slot's Value field.
            System.Int32 @ArtifactId = ptr_of_this_method->Value;
            var __ret_result = global::Fish.Config.CfgArtifactComing.GetArtifactComingUI(@ArtifactId);
            // PushObject writes the result into the slot the argument occupied, using __mStack for
            // the object reference, and returns the pointer just above it.
            return ILIntepreter.PushObject(__ret, __mStack, __ret_result);
        }

        static StackObject* GetArtifactComingAccessMethod_3(ILIntepreter __intp, StackObject* __esp, AutoList __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // Same stack layout as GetArtifactComingUI_2: one int in and one object result out in
            // the same slot.
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            System.Int32 @ArtifactId = ptr_of_this_method->Value;
            var __ret_result = global::Fish.Config.CfgArtifactComing.GetArtifactComingAccessMethod(@ArtifactId);
            return ILIntepreter.PushObject(__ret, __mStack, __ret_result);
        }


        /// <summary>
        /// The ref object o parameter is not used because the field is static, so there is no
        /// instance to read from.
        /// </summary>
        static object get__artifactComingUIDic_0(ref object o)
        {
            return global::Fish.Config.CfgArtifactComing._artifactComingUIDic;
        }
        static StackObject* CopyToStack__artifactComingUIDic_0(ref object o, ILIntepreter __intp, StackObject* __ret, AutoList __mStack)
        {
            var result_of_this_method = global::Fish.Config.CfgArtifactComing._artifactComingUIDic;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set__artifactComingUIDic_0(ref object o, object v)
        {
            // The setter casts directly, so a value of any other type throws InvalidCastException.
            global::Fish.Config.CfgArtifactComing._artifactComingUIDic = (System.Collections.Generic.Dictionary<System.Int32, Fish.Config.CfgArtifactComing.ArtifactComingUI>)v;
        }
        static StackObject* AssignFromStack__artifactComingUIDic_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, AutoList __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // ToObject turns the stack slot into a managed object, and CheckCLRTypes adjusts it
            // toward the CLR dictionary type before the cast.
            global::Fish.Config.CfgArtifactComing._artifactComingUIDic = (System.Collections.Generic.Dictionary<System.Int32, Fish.Config.CfgArtifactComing.ArtifactComingUI>)typeof(System.Collections.Generic.Dictionary<System.Int32, Fish.Config.CfgArtifactComing.ArtifactComingUI>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            // The same pointer is returned because assigning from the slot does not move the
            // stack.
            return ptr_of_this_method;
        }

        static object get__artifactComingAccessMethodDic_1(ref object o)
        {
            // Same pattern as the UI dictionary accessors, applied to the access-method
            // dictionary.
            return global::Fish.Config.CfgArtifactComing._artifactComingAccessMethodDic;
        }
        static StackObject* CopyToStack__artifactComingAccessMethodDic_1(ref object o, ILIntepreter __intp, StackObject* __ret, AutoList __mStack)
        {
            var result_of_this_method = global::Fish.Config.CfgArtifactComing._artifactComingAccessMethodDic;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set__artifactComingAccessMethodDic_1(ref object o, object v)
        {
            global::Fish.Config.CfgArtifactComing._artifactComingAccessMethodDic = (System.Collections.Generic.Dictionary<System.Int32, Fish.Config.CfgArtifactComing.ArtifactComingAccessMethod>)v;
        }
        static StackObject* AssignFromStack__artifactComingAccessMethodDic_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, AutoList __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Mirrors the UI dictionary assign, converting the slot and checking it against the
            // access-method dictionary type before the cast.
            global::Fish.Config.CfgArtifactComing._artifactComingAccessMethodDic = (System.Collections.Generic.Dictionary<System.Int32, Fish.Config.CfgArtifactComing.ArtifactComingAccessMethod>)typeof(System.Collections.Generic.Dictionary<System.Int32, Fish.Config.CfgArtifactComing.ArtifactComingAccessMethod>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            return ptr_of_this_method;
        }


    }
}
