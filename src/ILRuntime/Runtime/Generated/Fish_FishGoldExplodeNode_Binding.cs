/*
 * Binds the center Vector3 and size float fields of Fish.FishGoldExplodeNode for interpreted
 * scripts. Register looks both fields up by name and registers getters, setters and stack
 * copy-and-assign handlers for them. For center, the handlers use the shared Vector3 value-type
 * binder in CLRBindings when one has been set, and fall back to boxing otherwise.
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
    unsafe partial class Fish_FishGoldExplodeNode_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            FieldInfo field;
            Type type = typeof(global::Fish.FishGoldExplodeNode);

            field = type.GetField("center", flag);
            app.RegisterCLRFieldGetter(field, get_center_0);
            app.RegisterCLRFieldSetter(field, set_center_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_center_0, AssignFromStack_center_0);
            field = type.GetField("size", flag);
            app.RegisterCLRFieldGetter(field, get_size_1);
            app.RegisterCLRFieldSetter(field, set_size_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_size_1, AssignFromStack_size_1);


        }


        static object get_center_0(ref object o)
        {
            return ((global::Fish.FishGoldExplodeNode)o).center;
        }

        static StackObject* CopyToStack_center_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.FishGoldExplodeNode)o).center;
            // With a Vector3 binder set, the value is written straight into the __ret slot without
            // boxing and the top advances one slot; otherwise the vector is boxed and pushed as an
            // object.
            if(CLRBindings.s_UnityEngine_Vector3_Binding_Binder != null) {
                CLRBindings.s_UnityEngine_Vector3_Binding_Binder.PushValue(ref result_of_this_method, __intp, __ret, __mStack);
                return __ret + 1;
            }
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_center_0(ref object o, object v)
        {
            ((global::Fish.FishGoldExplodeNode)o).center = (UnityEngine.Vector3)v;
        }

        static StackObject* AssignFromStack_center_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // center starts as a zero vector and is then filled either in place by the binder or
            // by converting the stack entry to a boxed Vector3 and unboxing it.
            UnityEngine.Vector3 @center = new UnityEngine.Vector3();
            if(CLRBindings.s_UnityEngine_Vector3_Binding_Binder != null) {
                CLRBindings.s_UnityEngine_Vector3_Binding_Binder.ParseValue(ref @center, __intp, ptr_of_this_method, __mStack, true);
            } else {
                // The IsValueType flag is passed because Vector3 is a struct.
                @center = (UnityEngine.Vector3)typeof(UnityEngine.Vector3).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), ILRuntime.CLR.Utils.Extensions.TypeFlags.IsValueType);
            }

            ((global::Fish.FishGoldExplodeNode)o).center = @center;
            return ptr_of_this_method;
        }

        static object get_size_1(ref object o)
        {
            return ((global::Fish.FishGoldExplodeNode)o).size;
        }

        /// <summary>
        /// The cast unboxes, so v must be a boxed float; null or a boxed int makes the cast throw.
        /// </summary>
        static void set_size_1(ref object o, object v)
        {
            ((global::Fish.FishGoldExplodeNode)o).size = (System.Single)v;
        }


    }
}
