/*
 * Lets ILRuntime-interpreted code read and write seven fields of Fish.Config.Fish through direct
 * field access instead of reflection. The seven fields are a name string, three numeric values and
 * three int arrays. Register looks each field up by name and gives the AppDomain four delegates
 * for it. Two are a boxed getter and setter that trade values as object. The other two are a pair
 * that moves the value straight between the field and an interpreter stack slot. Int fields travel
 * as raw values inside the slot itself, while the string and arrays go through PushObject and the
 * managed object list __mStack that accompanies the stack.
 */
using System;
using System.Reflection;
using ILRuntime.Other;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using ILRuntime.CLR.Utils;
namespace ILRuntime.Runtime.Generated
{
    unsafe partial class Fish_Config_Binding_Fish_Binding
    {
        /// <summary>
        /// Registers the seven fields one after another. Each gets a boxed getter, a boxed setter
        /// and a stack-level copy/assign pair, and the _0 to _6 suffixes only tie each field to its
        /// own delegates.
        /// </summary>
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // Public plus NonPublic and Instance plus Static find a field whatever its visibility.
            // DeclaredOnly limits the search to fields Fish.Config.Fish declares itself, so an
            // inherited field with one of these names is not found and GetField returns null.
            BindingFlags flag = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            Type type = typeof(Fish.Config.Fish);
            FieldInfo field;
            field = type.GetField("fishName", flag);
            app.RegisterCLRFieldGetter(field, get_fishName_0);
            app.RegisterCLRFieldSetter(field, set_fishName_0);
            // The boxed getter and setter serve paths that pass values as object. This pair lets
            // the interpreter read and write the field directly from its evaluation stack.
            app.RegisterCLRFieldBinding(field, CopyToStack_fishName_0, AssignFromStack_fishName_0);
            field = type.GetField("fishType", flag);
            app.RegisterCLRFieldGetter(field, get_fishType_1);
            app.RegisterCLRFieldSetter(field, set_fishType_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_fishType_1, AssignFromStack_fishType_1);
            field = type.GetField("score", flag);
            app.RegisterCLRFieldGetter(field, get_score_2);
            app.RegisterCLRFieldSetter(field, set_score_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_score_2, AssignFromStack_score_2);
            field = type.GetField("fishValue", flag);
            app.RegisterCLRFieldGetter(field, get_fishValue_3);
            app.RegisterCLRFieldSetter(field, set_fishValue_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_fishValue_3, AssignFromStack_fishValue_3);
            field = type.GetField("scoreMultiples", flag);
            app.RegisterCLRFieldGetter(field, get_scoreMultiples_4);
            app.RegisterCLRFieldSetter(field, set_scoreMultiples_4);
            app.RegisterCLRFieldBinding(field, CopyToStack_scoreMultiples_4, AssignFromStack_scoreMultiples_4);
            field = type.GetField("moneyEffect", flag);
            app.RegisterCLRFieldGetter(field, get_moneyEffect_5);
            app.RegisterCLRFieldSetter(field, set_moneyEffect_5);
            app.RegisterCLRFieldBinding(field, CopyToStack_moneyEffect_5, AssignFromStack_moneyEffect_5);
            field = type.GetField("dieEffect", flag);
            app.RegisterCLRFieldGetter(field, get_dieEffect_6);
            app.RegisterCLRFieldSetter(field, set_dieEffect_6);
            app.RegisterCLRFieldBinding(field, CopyToStack_dieEffect_6, AssignFromStack_dieEffect_6);


        }



        /// <summary>
        /// The field's string comes back as the same reference. A receiver that is not a
        /// Fish.Config.Fish throws InvalidCastException at the cast, as in every accessor in this
        /// class.
        /// </summary>
        static object get_fishName_0(ref object o)
        {
            return ((Fish.Config.Fish)o).fishName;
        }

        /// <summary>
        /// A string is a reference value, so it is not written into the slot's Value. It is handed
        /// to PushObject along with __mStack, and the method returns whatever slot pointer
        /// PushObject gives back.
        /// </summary>
        static StackObject* CopyToStack_fishName_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.Fish)o).fishName;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// The cast accepts only a string or null. Any other boxed type throws
        /// InvalidCastException, so callers must pass a value already of the field's type.
        /// </summary>
        static void set_fishName_0(ref object o, object v)
        {
            ((Fish.Config.Fish)o).fishName = (System.String)v;
        }

        /// <summary>
        /// Reads the value already sitting in the slot at ptr_of_this_method and stores it in the
        /// field.
        /// </summary>
        static StackObject* AssignFromStack_fishName_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // ToObject turns the slot into an object using the domain and __mStack, and the result
            // goes through CheckCLRTypes for System.String before the explicit cast.
            System.String @fishName = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            ((Fish.Config.Fish)o).fishName = fishName;
            // The same pointer is returned, so this method itself advances no slot.
            return ptr_of_this_method;
        }

        static object get_fishType_1(ref object o)
        {
            return ((Fish.Config.Fish)o).fishType;
        }

        /// <summary>
        /// Int fields skip the object list: the slot is tagged Integer and the value goes into
        /// Value. For fishType 3 the slot at __ret ends up as Integer/3, and the method returns
        /// __ret + 1, the slot after it.
        /// </summary>
        static StackObject* CopyToStack_fishType_1(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.Fish)o).fishType;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        /// <summary>
        /// Unboxing needs an exact boxed Int32, so a boxed long or short throws
        /// InvalidCastException here even when its value is small.
        /// </summary>
        static void set_fishType_1(ref object o, object v)
        {
            ((Fish.Config.Fish)o).fishType = (System.Int32)v;
        }

        static StackObject* AssignFromStack_fishType_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Takes the raw int from Value without checking ObjectType; a slot holding 7 sets
            // fishType to 7.
            System.Int32 @fishType = ptr_of_this_method->Value;

            ((Fish.Config.Fish)o).fishType = fishType;
            return ptr_of_this_method;
        }

        static object get_score_2(ref object o)
        {
            return ((Fish.Config.Fish)o).score;
        }

        /// <summary>
        /// Same raw-slot path as fishType: a score of 250 leaves the slot as Integer/250 and
        /// returns __ret + 1.
        /// </summary>
        static StackObject* CopyToStack_score_2(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.Fish)o).score;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        static void set_score_2(ref object o, object v)
        {
            ((Fish.Config.Fish)o).score = (System.Int32)v;
        }

        static StackObject* AssignFromStack_score_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @score = ptr_of_this_method->Value;

            ((Fish.Config.Fish)o).score = score;
            return ptr_of_this_method;
        }

        /// <summary>
        /// fishValue is a float field; this getter returns it boxed as Single.
        /// </summary>
        static object get_fishValue_3(ref object o)
        {
            return ((Fish.Config.Fish)o).fishValue;
        }

        /// <summary>
        /// Only a boxed Single passes this cast, so a boxed double such as 1.5 rather than 1.5f
        /// throws InvalidCastException.
        /// </summary>
        static void set_fishValue_3(ref object o, object v)
        {
            ((Fish.Config.Fish)o).fishValue = (System.Single)v;
        }

        static object get_scoreMultiples_4(ref object o)
        {
            return ((Fish.Config.Fish)o).scoreMultiples;
        }

        /// <summary>
        /// An int[] is a reference, so it goes through PushObject like the string. The array
        /// reference is pushed rather than its elements.
        /// </summary>
        static StackObject* CopyToStack_scoreMultiples_4(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.Fish)o).scoreMultiples;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_scoreMultiples_4(ref object o, object v)
        {
            ((Fish.Config.Fish)o).scoreMultiples = (System.Int32[])v;
        }

        static StackObject* AssignFromStack_scoreMultiples_4(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // After CheckCLRTypes the object from the slot must be an int[], or the explicit cast
            // throws InvalidCastException.
            System.Int32[] @scoreMultiples = (System.Int32[])typeof(System.Int32[]).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            ((Fish.Config.Fish)o).scoreMultiples = scoreMultiples;
            return ptr_of_this_method;
        }

        /// <summary>
        /// moneyEffect and dieEffect below follow the same int[] pattern as scoreMultiples. They
        /// push the reference on read and apply CheckCLRTypes and a cast on write.
        /// </summary>
        static object get_moneyEffect_5(ref object o)
        {
            return ((Fish.Config.Fish)o).moneyEffect;
        }

        static StackObject* CopyToStack_moneyEffect_5(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.Fish)o).moneyEffect;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_moneyEffect_5(ref object o, object v)
        {
            ((Fish.Config.Fish)o).moneyEffect = (System.Int32[])v;
        }

        static StackObject* AssignFromStack_moneyEffect_5(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32[] @moneyEffect = (System.Int32[])typeof(System.Int32[]).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            ((Fish.Config.Fish)o).moneyEffect = moneyEffect;
            return ptr_of_this_method;
        }

        static object get_dieEffect_6(ref object o)
        {
            return ((Fish.Config.Fish)o).dieEffect;
        }

        static StackObject* CopyToStack_dieEffect_6(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.Fish)o).dieEffect;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// A null v passes the int[] cast and sets dieEffect to null.
        /// </summary>
        static void set_dieEffect_6(ref object o, object v)
        {
            ((Fish.Config.Fish)o).dieEffect = (System.Int32[])v;
        }

        static StackObject* AssignFromStack_dieEffect_6(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32[] @dieEffect = (System.Int32[])typeof(System.Int32[]).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            ((Fish.Config.Fish)o).dieEffect = dieEffect;
            // As with every AssignFromStack here, the slot pointer goes back unchanged.
            return ptr_of_this_method;
        }


    }
}
