/*
 * Exposes thirteen public fields of ConfigBossEffect to ILRuntime's interpreter, so interpreted
 * script code can read and write them through registered delegates instead of by reflection on
 * each access. Register looks up each field once by name and hands the AppDomain four routines for
 * it. Two of them, a getter and a setter, work with boxed objects. The other two form a stack pair
 * that copies the field into an interpreter stack slot or assigns it from one. Register has to run
 * on the AppDomain before interpreted code uses these bindings, and the routines share no static
 * state.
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
    unsafe partial class Fish_Config_Binding_ConfigBossEffect_Binding
    {
        /// <summary>
        /// Each block below repeats the same look-up-then-register pattern, and the numeric suffix
        /// on every routine name ties it to one field in this order. Adding or renaming a field
        /// therefore means adding a matching block and a matching set of routines.
        /// </summary>
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly limits the search to fields declared on ConfigBossEffect itself, so a
            // public field inherited from a base class would not be found. Public excludes private
            // and internal fields.
            BindingFlags flag = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public;
            // The type is resolved at compile time, so renaming it breaks the build, whereas the
            // field names below are plain strings that are only checked when Register runs.
            Type type = typeof(global::Fish.Config.ConfigBossEffect);
            FieldInfo field;

            // GetField returns null when no field with this exact, case-sensitive name matches the
            // flags, for example if explodeTime were made private or turned into a property.
            field = type.GetField("explodeTime", flag);
            app.RegisterCLRFieldGetter(field, get_explodeTime_0);
            app.RegisterCLRFieldSetter(field, set_explodeTime_0);
            // The stack pair lets the interpreter move the value between its own stack and the
            // field directly, alongside the boxed getter and setter registered just above.
            app.RegisterCLRFieldBinding(field, CopyToStack_explodeTime_0, AssignFromStack_explodeTime_0);

            field = type.GetField("extendExplodeTime", flag);
            app.RegisterCLRFieldGetter(field, get_extendExplodeTime_1);
            app.RegisterCLRFieldSetter(field, set_extendExplodeTime_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_extendExplodeTime_1, AssignFromStack_extendExplodeTime_1);

            field = type.GetField("roundTime", flag);
            app.RegisterCLRFieldGetter(field, get_roundTime_2);
            app.RegisterCLRFieldSetter(field, set_roundTime_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_roundTime_2, AssignFromStack_roundTime_2);

            field = type.GetField("extendRoundTime", flag);
            app.RegisterCLRFieldGetter(field, get_extendRoundTime_3);
            app.RegisterCLRFieldSetter(field, set_extendRoundTime_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_extendRoundTime_3, AssignFromStack_extendRoundTime_3);

            field = type.GetField("explodeFishDieDelayTime", flag);
            app.RegisterCLRFieldGetter(field, get_explodeFishDieDelayTime_4);
            app.RegisterCLRFieldSetter(field, set_explodeFishDieDelayTime_4);
            app.RegisterCLRFieldBinding(field, CopyToStack_explodeFishDieDelayTime_4, AssignFromStack_explodeFishDieDelayTime_4);

            field = type.GetField("extendExplodeFishDieDelayTime", flag);
            app.RegisterCLRFieldGetter(field, get_extendExplodeFishDieDelayTime_5);
            app.RegisterCLRFieldSetter(field, set_extendExplodeFishDieDelayTime_5);
            app.RegisterCLRFieldBinding(field, CopyToStack_extendExplodeFishDieDelayTime_5, AssignFromStack_extendExplodeFishDieDelayTime_5);

            // From here the fields hold strings; the six registrations above cover
            // single-precision float fields.
            field = type.GetField("effectPrefab", flag);
            app.RegisterCLRFieldGetter(field, get_effectPrefab_6);
            app.RegisterCLRFieldSetter(field, set_effectPrefab_6);
            app.RegisterCLRFieldBinding(field, CopyToStack_effectPrefab_6, AssignFromStack_effectPrefab_6);

            field = type.GetField("explodePrefab", flag);
            app.RegisterCLRFieldGetter(field, get_explodePrefab_7);
            app.RegisterCLRFieldSetter(field, set_explodePrefab_7);
            app.RegisterCLRFieldBinding(field, CopyToStack_explodePrefab_7, AssignFromStack_explodePrefab_7);

            field = type.GetField("carrierPrefab", flag);
            app.RegisterCLRFieldGetter(field, get_carrierPrefab_8);
            app.RegisterCLRFieldSetter(field, set_carrierPrefab_8);
            app.RegisterCLRFieldBinding(field, CopyToStack_carrierPrefab_8, AssignFromStack_carrierPrefab_8);

            field = type.GetField("carrierBallPrefab", flag);
            app.RegisterCLRFieldGetter(field, get_carrierBallPrefab_9);
            app.RegisterCLRFieldSetter(field, set_carrierBallPrefab_9);
            app.RegisterCLRFieldBinding(field, CopyToStack_carrierBallPrefab_9, AssignFromStack_carrierBallPrefab_9);

            field = type.GetField("extendEffectPrefab", flag);
            app.RegisterCLRFieldGetter(field, get_extendEffectPrefab_10);
            app.RegisterCLRFieldSetter(field, set_extendEffectPrefab_10);
            app.RegisterCLRFieldBinding(field, CopyToStack_extendEffectPrefab_10, AssignFromStack_extendEffectPrefab_10);

            field = type.GetField("screenEdgeEffect", flag);
            app.RegisterCLRFieldGetter(field, get_screenEdgeEffect_11);
            app.RegisterCLRFieldSetter(field, set_screenEdgeEffect_11);
            app.RegisterCLRFieldBinding(field, CopyToStack_screenEdgeEffect_11, AssignFromStack_screenEdgeEffect_11);

            // dropItemId is the only field here that holds a mutable collection, a List<int>.
            field = type.GetField("dropItemId", flag);
            app.RegisterCLRFieldGetter(field, get_dropItemId_12);
            app.RegisterCLRFieldSetter(field, set_dropItemId_12);
            app.RegisterCLRFieldBinding(field, CopyToStack_dropItemId_12, AssignFromStack_dropItemId_12);


        }



        /// <summary>
        /// Getters take the instance as object and return the field boxed, so every read of a float
        /// allocates a new box. For example, a value of 1.5f comes back as an object holding 1.5f.
        /// </summary>
        static object get_explodeTime_0(ref object o)
        {
            return ((global::Fish.Config.ConfigBossEffect)o).explodeTime;
        }
        /// <summary>
        /// The (System.Single) cast is an unboxing, so v must be a boxed float exactly. A boxed
        /// double 2.0 or a boxed int 2 throws InvalidCastException rather than converting, and a
        /// null v throws NullReferenceException.
        /// </summary>
        static void set_explodeTime_0(ref object o, object v)
        {
            ((global::Fish.Config.ConfigBossEffect)o).explodeTime = (System.Single)v;
        }

        /// <summary>
        /// This follows the same pattern as explodeTime, and the cast must stay in step with the
        /// field's declared type if that type ever changes.
        /// </summary>
        static object get_extendExplodeTime_1(ref object o)
        {
            return ((global::Fish.Config.ConfigBossEffect)o).extendExplodeTime;
        }
        static void set_extendExplodeTime_1(ref object o, object v)
        {
            ((global::Fish.Config.ConfigBossEffect)o).extendExplodeTime = (System.Single)v;
        }

        static object get_roundTime_2(ref object o)
        {
            return ((global::Fish.Config.ConfigBossEffect)o).roundTime;
        }
        /// <summary>
        /// This assignment through a cast compiles only because ConfigBossEffect is a reference
        /// type. The write therefore lands on the caller's object, and o itself is never reassigned
        /// despite being passed by ref.
        /// </summary>
        static void set_roundTime_2(ref object o, object v)
        {
            ((global::Fish.Config.ConfigBossEffect)o).roundTime = (System.Single)v;
        }

        static object get_extendRoundTime_3(ref object o)
        {
            return ((global::Fish.Config.ConfigBossEffect)o).extendRoundTime;
        }
        static void set_extendRoundTime_3(ref object o, object v)
        {
            ((global::Fish.Config.ConfigBossEffect)o).extendRoundTime = (System.Single)v;
        }

        static object get_explodeFishDieDelayTime_4(ref object o)
        {
            return ((global::Fish.Config.ConfigBossEffect)o).explodeFishDieDelayTime;
        }
        static void set_explodeFishDieDelayTime_4(ref object o, object v)
        {
            ((global::Fish.Config.ConfigBossEffect)o).explodeFishDieDelayTime = (System.Single)v;
        }

        static object get_extendExplodeFishDieDelayTime_5(ref object o)
        {
            return ((global::Fish.Config.ConfigBossEffect)o).extendExplodeFishDieDelayTime;
        }
        /// <summary>
        /// As with the other float setters, a wrongly typed or null v throws before the assignment
        /// happens, so the old value stays in place.
        /// </summary>
        static void set_extendExplodeFishDieDelayTime_5(ref object o, object v)
        {
            ((global::Fish.Config.ConfigBossEffect)o).extendExplodeFishDieDelayTime = (System.Single)v;
        }

        /// <summary>
        /// The string getter needs no boxing: the reference is returned as it is, and a null field
        /// comes back as null.
        /// </summary>
        static object get_effectPrefab_6(ref object o)
        {
            return ((global::Fish.Config.ConfigBossEffect)o).effectPrefab;
        }
        /// <summary>
        /// This reads the field and pushes it onto the interpreter stack at __ret, passing __mStack
        /// along for the object value. It returns the pointer PushObject gives back, which is where
        /// the interpreter carries on.
        /// </summary>
        static StackObject* CopyToStack_effectPrefab_6(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.ConfigBossEffect)o).effectPrefab;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// This is a plain reference cast: a null v stores null, while a non-string v throws
        /// InvalidCastException.
        /// </summary>
        static void set_effectPrefab_6(ref object o, object v)
        {
            ((global::Fish.Config.ConfigBossEffect)o).effectPrefab = (System.String)v;
        }
        /// <summary>
        /// This reads the value held at ptr_of_this_method and writes it into the field. The domain
        /// is fetched first because ToObject needs it to turn the stack slot back into a managed
        /// object.
        /// </summary>
        static StackObject* AssignFromStack_effectPrefab_6(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // CheckCLRTypes adjusts the interpreter's value toward the System.String CLR type, and
            // the result is then cast. Anything other than a string or null throws here, leaving
            // the field unchanged.
            var __v1 = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.ConfigBossEffect)o).effectPrefab = __v1;
            // The incoming pointer is returned unchanged; this routine does not move past the slot
            // it read.
            return ptr_of_this_method;
        }

        static object get_explodePrefab_7(ref object o)
        {
            return ((global::Fish.Config.ConfigBossEffect)o).explodePrefab;
        }
        static StackObject* CopyToStack_explodePrefab_7(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.ConfigBossEffect)o).explodePrefab;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_explodePrefab_7(ref object o, object v)
        {
            ((global::Fish.Config.ConfigBossEffect)o).explodePrefab = (System.String)v;
        }
        /// <summary>
        /// This uses the same conversion path as effectPrefab, and the field is written only after
        /// both the conversion and the cast have succeeded.
        /// </summary>
        static StackObject* AssignFromStack_explodePrefab_7(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var __v1 = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.ConfigBossEffect)o).explodePrefab = __v1;
            return ptr_of_this_method;
        }

        static object get_carrierPrefab_8(ref object o)
        {
            return ((global::Fish.Config.ConfigBossEffect)o).carrierPrefab;
        }
        /// <summary>
        /// Only the field read differs from the effectPrefab version, so the push behaves the same
        /// for null and non-null strings.
        /// </summary>
        static StackObject* CopyToStack_carrierPrefab_8(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.ConfigBossEffect)o).carrierPrefab;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_carrierPrefab_8(ref object o, object v)
        {
            ((global::Fish.Config.ConfigBossEffect)o).carrierPrefab = (System.String)v;
        }
        static StackObject* AssignFromStack_carrierPrefab_8(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var __v1 = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.ConfigBossEffect)o).carrierPrefab = __v1;
            return ptr_of_this_method;
        }

        static object get_carrierBallPrefab_9(ref object o)
        {
            return ((global::Fish.Config.ConfigBossEffect)o).carrierBallPrefab;
        }
        static StackObject* CopyToStack_carrierBallPrefab_9(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.ConfigBossEffect)o).carrierBallPrefab;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_carrierBallPrefab_9(ref object o, object v)
        {
            ((global::Fish.Config.ConfigBossEffect)o).carrierBallPrefab = (System.String)v;
        }
        /// <summary>
        /// The cast to System.String comes after CheckCLRTypes, so the field type and the type
        /// passed to CheckCLRTypes must match.
        /// </summary>
        static StackObject* AssignFromStack_carrierBallPrefab_9(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var __v1 = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.ConfigBossEffect)o).carrierBallPrefab = __v1;
            return ptr_of_this_method;
        }

        static object get_extendEffectPrefab_10(ref object o)
        {
            return ((global::Fish.Config.ConfigBossEffect)o).extendEffectPrefab;
        }
        static StackObject* CopyToStack_extendEffectPrefab_10(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.ConfigBossEffect)o).extendEffectPrefab;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_extendEffectPrefab_10(ref object o, object v)
        {
            ((global::Fish.Config.ConfigBossEffect)o).extendEffectPrefab = (System.String)v;
        }
        static StackObject* AssignFromStack_extendEffectPrefab_10(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var __v1 = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.ConfigBossEffect)o).extendEffectPrefab = __v1;
            return ptr_of_this_method;
        }

        static object get_screenEdgeEffect_11(ref object o)
        {
            return ((global::Fish.Config.ConfigBossEffect)o).screenEdgeEffect;
        }
        static StackObject* CopyToStack_screenEdgeEffect_11(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.ConfigBossEffect)o).screenEdgeEffect;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_screenEdgeEffect_11(ref object o, object v)
        {
            ((global::Fish.Config.ConfigBossEffect)o).screenEdgeEffect = (System.String)v;
        }
        /// <summary>
        /// As with the other string fields, screenEdgeEffect is assigned directly from the
        /// converted stack value, with no trimming or validation.
        /// </summary>
        static StackObject* AssignFromStack_screenEdgeEffect_11(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var __v1 = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.ConfigBossEffect)o).screenEdgeEffect = __v1;
            return ptr_of_this_method;
        }

        /// <summary>
        /// This returns the list reference itself, not a copy. Interpreted code that adds or
        /// removes items through it changes the config object's own list.
        /// </summary>
        static object get_dropItemId_12(ref object o)
        {
            return ((global::Fish.Config.ConfigBossEffect)o).dropItemId;
        }
        /// <summary>
        /// This pushes the list reference onto the interpreter stack in the same way the string
        /// variants push theirs.
        /// </summary>
        static StackObject* CopyToStack_dropItemId_12(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.ConfigBossEffect)o).dropItemId;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// The given list reference is stored directly, so the config and the caller then share one
        /// list. A null v clears the field, and a list of another element type, such as
        /// List&lt;long&gt;, throws InvalidCastException.
        /// </summary>
        static void set_dropItemId_12(ref object o, object v)
        {
            ((global::Fish.Config.ConfigBossEffect)o).dropItemId = (System.Collections.Generic.List<System.Int32>)v;
        }
        static StackObject* AssignFromStack_dropItemId_12(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The closed generic List<int> type is passed to CheckCLRTypes, so the stack value is
            // adjusted to that exact CLR type before the cast.
            var __v1 = (System.Collections.Generic.List<System.Int32>)typeof(System.Collections.Generic.List<System.Int32>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.ConfigBossEffect)o).dropItemId = __v1;
            // As with the string fields, the pointer is handed back unchanged after the
            // assignment.
            return ptr_of_this_method;
        }


    }
}
