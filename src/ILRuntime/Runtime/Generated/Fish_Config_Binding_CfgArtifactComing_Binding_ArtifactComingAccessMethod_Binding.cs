/*
 * Exposes the public fields and the single-argument constructor of ArtifactComingAccessMethod to
 * ILRuntime-interpreted code. Register looks up each field by name and gives the AppDomain two
 * kinds of accessor. Boxed getter and setter delegates work on plain object values. CopyToStack
 * and AssignFromStack delegates move a value directly between the field and an interpreter stack
 * slot. Int and bool values live inline in a slot's Value, while string values travel through the
 * managed object list __mStack. Register is the only public entry point; every other method here
 * is reached through a delegate it registers.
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
    /// unsafe is required because every stack-facing method reads and writes StackObject pointers
    /// directly.
    /// </summary>
    unsafe class Fish_Config_Binding_CfgArtifactComing_Binding_ArtifactComingAccessMethod_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly limits lookups to members declared on the type itself, so inherited
            // fields or constructors are not found. Public excludes non-public fields.
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            FieldInfo field;
            Type[] args;
            Type type = typeof(global::Fish.Config.CfgArtifactComing.ArtifactComingAccessMethod);
            // All three registrations for a field are keyed by the same FieldInfo, so the boxed
            // accessors and the stack accessors always refer to the same member.
            field = type.GetField("MethodId", flag);
            app.RegisterCLRFieldGetter(field, get_MethodId_0);
            app.RegisterCLRFieldSetter(field, set_MethodId_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_MethodId_0, AssignFromStack_MethodId_0);
            field = type.GetField("Jump", flag);
            app.RegisterCLRFieldGetter(field, get_Jump_1);
            app.RegisterCLRFieldSetter(field, set_Jump_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_Jump_1, AssignFromStack_Jump_1);
            field = type.GetField("AtlasBundleName", flag);
            app.RegisterCLRFieldGetter(field, get_AtlasBundleName_2);
            app.RegisterCLRFieldSetter(field, set_AtlasBundleName_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_AtlasBundleName_2, AssignFromStack_AtlasBundleName_2);
            field = type.GetField("MethodIconImgName", flag);
            app.RegisterCLRFieldGetter(field, get_MethodIconImgName_3);
            app.RegisterCLRFieldSetter(field, set_MethodIconImgName_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_MethodIconImgName_3, AssignFromStack_MethodIconImgName_3);
            field = type.GetField("MethodDesc", flag);
            app.RegisterCLRFieldGetter(field, get_MethodDesc_4);
            app.RegisterCLRFieldSetter(field, set_MethodDesc_4);
            app.RegisterCLRFieldBinding(field, CopyToStack_MethodDesc_4, AssignFromStack_MethodDesc_4);
            field = type.GetField("MethodName", flag);
            app.RegisterCLRFieldGetter(field, get_MethodName_5);
            app.RegisterCLRFieldSetter(field, set_MethodName_5);
            app.RegisterCLRFieldBinding(field, CopyToStack_MethodName_5, AssignFromStack_MethodName_5);
            
            // The one constructor bound is the overload taking a single ArtifactComingAccessMethod
            // argument; other overloads are not redirected here.
            args = new Type[]{typeof(global::Fish.Config.CfgArtifactComing.ArtifactComingAccessMethod)};
            method = type.GetConstructor(flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Ctor_0);
        }

        /// <summary>
        /// Casts o to the bound type and returns the int boxed, so the caller must unbox it as int.
        /// </summary>
        static object get_MethodId_0(ref object o)
        {
            return ((global::Fish.Config.CfgArtifactComing.ArtifactComingAccessMethod)o).MethodId;
        }
        /// <summary>
        /// Writes the int straight into the slot at __ret and tags it Integer. It returns __ret +
        /// 1, so one read fills exactly one slot.
        /// </summary>
        static StackObject* CopyToStack_MethodId_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgArtifactComing.ArtifactComingAccessMethod)o).MethodId;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
        /// <summary>
        /// Unboxing with (int) requires v to be a boxed int; a boxed long or short throws
        /// InvalidCastException instead of converting.
        /// </summary>
        static void set_MethodId_0(ref object o, object v)
        {
            ((global::Fish.Config.CfgArtifactComing.ArtifactComingAccessMethod)o).MethodId = (int)v;
        }
        /// <summary>
        /// Reads the slot's raw Value as the int without checking its ObjectType tag, then returns
        /// the same pointer it was given.
        /// </summary>
        static StackObject* AssignFromStack_MethodId_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            int @MethodId = ptr_of_this_method->Value;
((global::Fish.Config.CfgArtifactComing.ArtifactComingAccessMethod)o).MethodId = @MethodId;
            return ptr_of_this_method;
        }
        static object get_Jump_1(ref object o)
        {
            return ((global::Fish.Config.CfgArtifactComing.ArtifactComingAccessMethod)o).Jump;
        }
        static StackObject* CopyToStack_Jump_1(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgArtifactComing.ArtifactComingAccessMethod)o).Jump;
            __ret->ObjectType = ObjectTypes.Integer;
            // A bool is encoded as Integer 1 for true and 0 for false, the encoding
            // AssignFromStack_Jump_1 expects.
            __ret->Value = result_of_this_method ? 1 : 0;
            return __ret + 1;
        }
        static void set_Jump_1(ref object o, object v)
        {
            ((global::Fish.Config.CfgArtifactComing.ArtifactComingAccessMethod)o).Jump = (bool)v;
        }
        static StackObject* AssignFromStack_Jump_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Only a Value of exactly 1 becomes true. For example, 0 and 2 both assign false, so
            // the slot must hold the 1/0 encoding written by CopyToStack_Jump_1.
            bool @Jump = ptr_of_this_method->Value == 1;
((global::Fish.Config.CfgArtifactComing.ArtifactComingAccessMethod)o).Jump = @Jump;
            return ptr_of_this_method;
        }
        static object get_AtlasBundleName_2(ref object o)
        {
            return ((global::Fish.Config.CfgArtifactComing.ArtifactComingAccessMethod)o).AtlasBundleName;
        }
        static StackObject* CopyToStack_AtlasBundleName_2(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgArtifactComing.ArtifactComingAccessMethod)o).AtlasBundleName;
            // A string is a reference type, so it is pushed through __mStack with PushObject
            // rather than stored in Value. The returned pointer is past the pushed value.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_AtlasBundleName_2(ref object o, object v)
        {
            ((global::Fish.Config.CfgArtifactComing.ArtifactComingAccessMethod)o).AtlasBundleName = (System.String)v;
        }
        static StackObject* AssignFromStack_AtlasBundleName_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // ToObject turns the slot back into a managed object using the domain and __mStack.
            // CheckCLRTypes then adapts that object to System.String before the cast.
            System.String @AtlasBundleName = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
((global::Fish.Config.CfgArtifactComing.ArtifactComingAccessMethod)o).AtlasBundleName = @AtlasBundleName;
            return ptr_of_this_method;
        }
        static object get_MethodIconImgName_3(ref object o)
        {
            return ((global::Fish.Config.CfgArtifactComing.ArtifactComingAccessMethod)o).MethodIconImgName;
        }
        static StackObject* CopyToStack_MethodIconImgName_3(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgArtifactComing.ArtifactComingAccessMethod)o).MethodIconImgName;
            // Same reference push as AtlasBundleName; the icon name string does not fit in Value.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_MethodIconImgName_3(ref object o, object v)
        {
            ((global::Fish.Config.CfgArtifactComing.ArtifactComingAccessMethod)o).MethodIconImgName = (System.String)v;
        }
        static StackObject* AssignFromStack_MethodIconImgName_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Same slot-to-object conversion as AtlasBundleName, then assigned to the icon name
            // field.
            System.String @MethodIconImgName = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
((global::Fish.Config.CfgArtifactComing.ArtifactComingAccessMethod)o).MethodIconImgName = @MethodIconImgName;
            return ptr_of_this_method;
        }
        static object get_MethodDesc_4(ref object o)
        {
            return ((global::Fish.Config.CfgArtifactComing.ArtifactComingAccessMethod)o).MethodDesc;
        }
        static StackObject* CopyToStack_MethodDesc_4(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgArtifactComing.ArtifactComingAccessMethod)o).MethodDesc;
            // Pushed through __mStack like the other string fields.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_MethodDesc_4(ref object o, object v)
        {
            ((global::Fish.Config.CfgArtifactComing.ArtifactComingAccessMethod)o).MethodDesc = (System.String)v;
        }
        static StackObject* AssignFromStack_MethodDesc_4(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Converted from the slot with ToObject and CheckCLRTypes before assignment.
            System.String @MethodDesc = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
((global::Fish.Config.CfgArtifactComing.ArtifactComingAccessMethod)o).MethodDesc = @MethodDesc;
            return ptr_of_this_method;
        }
        static object get_MethodName_5(ref object o)
        {
            return ((global::Fish.Config.CfgArtifactComing.ArtifactComingAccessMethod)o).MethodName;
        }
        static StackObject* CopyToStack_MethodName_5(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgArtifactComing.ArtifactComingAccessMethod)o).MethodName;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_MethodName_5(ref object o, object v)
        {
            ((global::Fish.Config.CfgArtifactComing.ArtifactComingAccessMethod)o).MethodName = (System.String)v;
        }
        static StackObject* AssignFromStack_MethodName_5(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The last string field follows the same path; the slot pointer is returned unchanged.
            System.String @MethodName = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
((global::Fish.Config.CfgArtifactComing.ArtifactComingAccessMethod)o).MethodName = @MethodName;
            return ptr_of_this_method;
        }



        /// <summary>
        /// Replaces the real constructor call. The interpreter enters with the one argument on top
        /// of the stack at __esp - 1.
        /// </summary>
        static StackObject* Ctor_0(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // The result slot is the argument's own slot, so after the call the stack holds one
            // value where it held one argument.
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            global::Fish.Config.CfgArtifactComing.ArtifactComingAccessMethod @paComing = (global::Fish.Config.CfgArtifactComing.ArtifactComingAccessMethod)typeof(global::Fish.Config.CfgArtifactComing.ArtifactComingAccessMethod).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            // The argument object is already in paComing, so freeing its slot before reuse does
            // not lose it.
            __intp.Free(ptr_of_this_method);


            // Builds the new instance from paComing; what it copies or shares from that argument
            // is decided by the constructor itself.
            var result_of_this_method = new global::Fish.Config.CfgArtifactComing.ArtifactComingAccessMethod(@paComing);

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }


    }
}
