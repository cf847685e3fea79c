/*
 * Lets interpreted code use a Dictionary that maps (int, int) pairs to HashSet<string> values by
 * sending calls to ContainsKey, Add, the indexer getter, TryGetValue and the parameterless
 * constructor to the static handlers here. Register finds each member by its exact parameter types
 * and binds it to its handler on the AppDomain. Each instance handler reads its arguments from the
 * interpreter stack from the top down: the last argument is at esp-1 and the dictionary sits below
 * all of them. It then makes the real call and puts any result into the slot the dictionary held.
 * The pointer it returns becomes the new stack top.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

using ILRuntime.CLR.TypeSystem;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Other;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    /// <summary>
    /// Stateless: every member is static and works only on the stack pointer, object list and
    /// AppDomain it is passed.
    /// </summary>
    unsafe internal class System_Collections_Generic_Dictionary_2_ValueTuple_2_Int32_Int32_HashSet_1_String_Binding
    {
        public static unsafe void Register(global::ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly limits the lookups to members declared on this closed Dictionary type.
            // Public together with both Instance and Static lets one flag set serve both the
            // methods and the constructor.
            BindingFlags flag = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public;
            MethodBase method;
            Type[] args;
            Type type = typeof(global::System.Collections.Generic.Dictionary<global::System.ValueTuple<System.Int32, System.Int32>, global::System.Collections.Generic.HashSet<System.String>>);
            args = new Type[]{typeof(global::System.ValueTuple<System.Int32, System.Int32>)};
            // GetMethod matches the whole parameter list exactly, so the key must be given as this
            // very ValueTuple type.
            method = type.GetMethod("ContainsKey", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, ContainsKey_0);
            args = new Type[]{typeof(global::System.ValueTuple<System.Int32, System.Int32>), typeof(global::System.Collections.Generic.HashSet<System.String>)};
            method = type.GetMethod("Add", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Add_1);
            args = new Type[]{typeof(global::System.ValueTuple<System.Int32, System.Int32>)};
            // get_Item is the getter behind the indexer, so a dictionary[key] read in interpreted
            // code reaches get_Item_2.
            method = type.GetMethod("get_Item", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_Item_2);
            // TryGetValue's second parameter is an out parameter, so it only matches as a by-ref
            // HashSet type and not as a plain HashSet type.
            args = new Type[]{typeof(global::System.ValueTuple<System.Int32, System.Int32>), typeof(global::System.Collections.Generic.HashSet<System.String>).MakeByRefType()};
            method = type.GetMethod("TryGetValue", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, TryGetValue_3);
            args = new Type[]{};
            // An empty argument list selects the parameterless constructor, whose handler is
            // Ctor_0.
            method = type.GetConstructor(flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Ctor_0);
        }

        /// <summary>
        /// Uses two slots, with the dictionary at esp-2 and the key at esp-1. The bool answer is
        /// stored as Integer 1 or 0 in the dictionary's slot, and the handler returns one past that
        /// slot, so the call leaves exactly one value on the stack.
        /// </summary>
        static StackObject* ContainsKey_0(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);
            StackObject* ptr_of_this_method;
            global::System.ValueTuple<System.Int32, System.Int32> key;
            global::System.Collections.Generic.Dictionary<global::System.ValueTuple<System.Int32, System.Int32>, global::System.Collections.Generic.HashSet<System.String>> instance_of_this_method;

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // The slot is read as an object and checked with the value-type flag before the cast
            // unboxes it into a local ValueTuple.
            key = (global::System.ValueTuple<System.Int32, System.Int32>)typeof(global::System.ValueTuple<System.Int32, System.Int32>).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack), ILRuntime.CLR.Utils.Extensions.TypeFlags.IsValueType);
            // Each slot is freed as soon as its value has been copied out; from then on the
            // handler works only with locals.
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            instance_of_this_method = (global::System.Collections.Generic.Dictionary<global::System.ValueTuple<System.Int32, System.Int32>, global::System.Collections.Generic.HashSet<System.String>>)typeof(global::System.Collections.Generic.Dictionary<global::System.ValueTuple<System.Int32, System.Int32>, global::System.Collections.Generic.HashSet<System.String>>).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            // A pair matches only when both ints are equal and in the same order, so (1, 2) and
            // (2, 1) are different keys.
            var result_of_this_method = instance_of_this_method.ContainsKey(key);

            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method ? 1 : 0;
            return __ret + 1;
        }

        /// <summary>
        /// Uses three slots: the dictionary at esp-3, the key at esp-2 and the set at esp-1. Add
        /// returns nothing, so the handler returns __ret itself, which lowers the stack by three
        /// with nothing pushed.
        /// </summary>
        static StackObject* Add_1(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* __ret = ILIntepreter.Minus(__esp, 3);
            StackObject* ptr_of_this_method;
            global::System.Collections.Generic.HashSet<System.String> hashSet;
            global::System.ValueTuple<System.Int32, System.Int32> key;
            global::System.Collections.Generic.Dictionary<global::System.ValueTuple<System.Int32, System.Int32>, global::System.Collections.Generic.HashSet<System.String>> instance_of_this_method;

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            hashSet = (global::System.Collections.Generic.HashSet<System.String>)typeof(global::System.Collections.Generic.HashSet<System.String>).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            key = (global::System.ValueTuple<System.Int32, System.Int32>)typeof(global::System.ValueTuple<System.Int32, System.Int32>).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack), ILRuntime.CLR.Utils.Extensions.TypeFlags.IsValueType);
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 3);
            instance_of_this_method = (global::System.Collections.Generic.Dictionary<global::System.ValueTuple<System.Int32, System.Int32>, global::System.Collections.Generic.HashSet<System.String>>)typeof(global::System.Collections.Generic.Dictionary<global::System.ValueTuple<System.Int32, System.Int32>, global::System.Collections.Generic.HashSet<System.String>>).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);


            // Dictionary.Add throws ArgumentException when the pair is already present. By that
            // point all three slots have already been freed.
            instance_of_this_method.Add(key, hashSet);

            return __ret;
        }

        /// <summary>
        /// Uses the same two-slot layout as ContainsKey_0; the set that is found is pushed into the
        /// slot the dictionary held.
        /// </summary>
        static StackObject* get_Item_2(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);
            StackObject* ptr_of_this_method;
            global::System.ValueTuple<System.Int32, System.Int32> key;
            global::System.Collections.Generic.Dictionary<global::System.ValueTuple<System.Int32, System.Int32>, global::System.Collections.Generic.HashSet<System.String>> instance_of_this_method;

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            key = (global::System.ValueTuple<System.Int32, System.Int32>)typeof(global::System.ValueTuple<System.Int32, System.Int32>).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack), ILRuntime.CLR.Utils.Extensions.TypeFlags.IsValueType);
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            instance_of_this_method = (global::System.Collections.Generic.Dictionary<global::System.ValueTuple<System.Int32, System.Int32>, global::System.Collections.Generic.HashSet<System.String>>)typeof(global::System.Collections.Generic.Dictionary<global::System.ValueTuple<System.Int32, System.Int32>, global::System.Collections.Generic.HashSet<System.String>>).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);


            // The indexer throws KeyNotFoundException when the pair is missing, whereas
            // TryGetValue_3 reports a miss as 0.
            var result_of_this_method = instance_of_this_method[key];

            // PushObject records the set through __mStack at __ret and returns the stack top just
            // above it.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// No slot is freed before the call, because the out slot at esp-1 is still needed
        /// afterward to show where the found set must go. The bool result is written as Integer 1
        /// or 0 in the dictionary's slot at esp-3.
        /// </summary>
        static StackObject* TryGetValue_3(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 3);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // The out slot holds a reference to a location rather than a set, so RetriveObject
            // reads whatever that location holds now; TryGetValue overwrites it anyway.
            global::System.Collections.Generic.HashSet<System.String> @value = (global::System.Collections.Generic.HashSet<System.String>)typeof(global::System.Collections.Generic.HashSet<System.String>).CheckCLRTypes(__intp.RetriveObject(ptr_of_this_method, __mStack));
            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            global::System.ValueTuple<System.Int32, System.Int32> key = (global::System.ValueTuple<System.Int32, System.Int32>)typeof(global::System.ValueTuple<System.Int32, System.Int32>).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack), ILRuntime.CLR.Utils.Extensions.TypeFlags.IsValueType);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 3);
            global::System.Collections.Generic.Dictionary<global::System.ValueTuple<System.Int32, System.Int32>, global::System.Collections.Generic.HashSet<System.String>> instance_of_this_method = (global::System.Collections.Generic.Dictionary<global::System.ValueTuple<System.Int32, System.Int32>, global::System.Collections.Generic.HashSet<System.String>>)typeof(global::System.Collections.Generic.Dictionary<global::System.ValueTuple<System.Int32, System.Int32>, global::System.Collections.Generic.HashSet<System.String>>).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            // When the pair is missing, TryGetValue sets the out value to null, and the switch
            // below writes that null back.
            var result_of_this_method = instance_of_this_method.TryGetValue(key, out @value);

            // Looks at the out slot again to find which kind of location the caller passed for the
            // out argument.
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            ILRuntime.Runtime.Stack.ObjectTypes valueType = ptr_of_this_method->ObjectType;
            switch (valueType)
            {
                case ILRuntime.Runtime.Stack.ObjectTypes.StackObjectReference:
                    {
                        // The out argument is a local or a parameter, so the reference is followed
                        // to the slot that really holds it.
                        var dst = ILIntepreter.ResolveReference(ptr_of_this_method);
                        object target = @value;
                        // Slot kinds at or above Object keep their payload in __mStack at index
                        // Value, so the set is stored there. Lower kinds are primitive slots and
                        // are filled through UnboxObject.
                        if (dst->ObjectType >= ILRuntime.Runtime.Stack.ObjectTypes.Object)
                        {
                            // A cross-binding adaptor is swapped for the interpreted instance it
                            // wraps before it is stored.
                            if (target is ILRuntime.Runtime.Enviorment.CrossBindingAdaptorType) target = ((ILRuntime.Runtime.Enviorment.CrossBindingAdaptorType)target).ILInstance;

                            __mStack[dst->Value] = target;
                        }
                        else
                        {
                            ILIntepreter.UnboxObject(dst, target, __mStack, __domain);
                        }
                    }
                    break;
                case ILRuntime.Runtime.Stack.ObjectTypes.FieldReference:
                    {
                        // The out slot itself names the field's owner. Value indexes the owner
                        // and ValueLow is the field index.
                        var ___dst = ptr_of_this_method;
                        object obj_dst = __mStack[___dst->Value];
                        object target = @value;

                        // A field of an interpreted object is set through the instance's indexer;
                        // a CLR object is set through its CLRType's field setter.
                        if (obj_dst is ILTypeInstance)
                        {
                            ((ILTypeInstance)obj_dst)[___dst->ValueLow] = target;
                        }
                        else
                        {
                            var t = __domain.GetType(obj_dst.GetType()) as CLRType;
                            t.SetFieldValue(___dst->ValueLow, ref obj_dst, target, false);
                        }
                    }
                    break;
                case ILRuntime.Runtime.Stack.ObjectTypes.StaticFieldReference:
                    {
                        // For a static field, Value is a type id and ValueLow is the field index.
                        // Interpreted types keep their static fields in StaticInstance.
                        var ___type = __domain.GetType(ptr_of_this_method->Value);
                        if (___type is ILType)
                        {
                            ((ILType)___type).StaticInstance[ptr_of_this_method->ValueLow] = @value;
                        }
                        else
                        {
                            ((CLRType)___type).SetStaticFieldValue(ptr_of_this_method->ValueLow, @value);
                        }
                    }
                    break;
                case ILRuntime.Runtime.Stack.ObjectTypes.ArrayReference:
                    {
                        // Value is the index of the array in __mStack and ValueLow is the element
                        // index.
                        var instance_of_arrayReference = __mStack[ptr_of_this_method->Value] as global::System.Collections.Generic.HashSet<System.String>[];
                        instance_of_arrayReference[ptr_of_this_method->ValueLow] = @value;
                    }
                    break;
            }

            // There is no default case, so any other kind of out slot gets no write-back; after
            // the switch the out slot is released.
            __intp.Free(ptr_of_this_method);


            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            // The key slot goes through FreeStackValueType and then Free; after that the
            // dictionary slot at esp-3 is released.
            __intp.FreeStackValueType(ptr_of_this_method);
            __intp.Free(ptr_of_this_method);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 3);
            __intp.Free(ptr_of_this_method);

            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method ? 1 : 0;
            return __ret + 1;
        }

        /// <summary>
        /// Takes no arguments, so __ret is the current top of the stack; the new, empty dictionary
        /// is pushed there.
        /// </summary>
        static StackObject* Ctor_0(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);
            var result_of_this_method = new global::System.Collections.Generic.Dictionary<global::System.ValueTuple<System.Int32, System.Int32>, global::System.Collections.Generic.HashSet<System.String>>();
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
    }
}
