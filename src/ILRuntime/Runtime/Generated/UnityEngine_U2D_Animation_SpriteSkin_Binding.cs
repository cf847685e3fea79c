/*
 * Lets interpreted script code call three SpriteSkin property accessors: the boneTransforms and
 * rootBone getters and the alwaysUpdate setter. Register looks up each accessor by its name and
 * exact parameter list and maps it to a stub. At run time each stub reads its operands from the
 * interpreter's stack, calls the real property, and writes any result back into the slots it
 * consumed.
 */
using System;
using System.Reflection;

using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Other;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe class UnityEngine_U2D_Animation_SpriteSkin_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly limits the lookup to members SpriteSkin declares itself, so inherited
            // accessors are not matched. Instance and Static together let either kind of member be
            // found.
            BindingFlags flag = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public;
            MethodBase method;
            Type[] args;
            Type type = typeof(global::UnityEngine.U2D.Animation.SpriteSkin);
            // An empty array selects the parameterless getter; the setter further down is matched
            // by its single bool parameter.
            args = new Type[]{};
            method = type.GetMethod("get_boneTransforms", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_boneTransforms_0);
            args = new Type[]{};
            method = type.GetMethod("get_rootBone", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_rootBone_1);
            args = new Type[]{typeof(System.Boolean)};
            method = type.GetMethod("set_alwaysUpdate", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, set_alwaysUpdate_2);
        }

        static StackObject* get_boneTransforms_0(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The instance is the only operand and sits at __esp - 1, so the result goes back into
            // that same slot. PushObject returns the slot after it as the new stack top.
            StackObject* ret = __esp - 1;
            StackObject* ptr_of_this_method;
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            global::UnityEngine.U2D.Animation.SpriteSkin instance_of_this_method = (global::UnityEngine.U2D.Animation.SpriteSkin)typeof(global::UnityEngine.U2D.Animation.SpriteSkin).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            // The slot is released before it is reused for the return value.
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.boneTransforms;

            object obj_result_of_this_method = result_of_this_method;
            return ILIntepreter.PushObject(ret, __mStack, obj_result_of_this_method);
        }

        static StackObject* get_rootBone_1(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ret = __esp - 1;
            StackObject* ptr_of_this_method;
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            global::UnityEngine.U2D.Animation.SpriteSkin instance_of_this_method = (global::UnityEngine.U2D.Animation.SpriteSkin)typeof(global::UnityEngine.U2D.Animation.SpriteSkin).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.rootBone;

            object obj_result_of_this_method = result_of_this_method;
            return ILIntepreter.PushObject(ret, __mStack, obj_result_of_this_method);
        }

        static StackObject* set_alwaysUpdate_2(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The setter consumes two operands, the instance below the value, and returns nothing,
            // so the new top is __esp - 2.
            StackObject* ret = __esp - 2;
            StackObject* ptr_of_this_method;
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // A bool is carried as an integer in Value. Only 1 becomes true, so 0 or any other
            // number gives false.
            System.Boolean @value = ptr_of_this_method->Value == 1;


            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            global::UnityEngine.U2D.Animation.SpriteSkin instance_of_this_method = (global::UnityEngine.U2D.Animation.SpriteSkin)typeof(global::UnityEngine.U2D.Animation.SpriteSkin).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            instance_of_this_method.alwaysUpdate = value;

            return ret;
        }
    }
}
