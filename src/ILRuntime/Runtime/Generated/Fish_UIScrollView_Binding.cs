/*
 * Lets interpreted ILRuntime script code call methods of Fish.UIScrollView through static stubs.
 * Register looks up each method by name and exact parameter types and hooks a stub to it, so
 * script calls to that method run the stub. Each stub reads the arguments off the interpreter
 * stack from the top down, then converts the instance that sits below them and frees the consumed
 * slots. It then calls the real method and leaves either nothing or one result at the slot where
 * the instance was. The stubs take effect only once Register has been called on the AppDomain.
 */
using System;
using System.Reflection;
using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using ILRuntime.Other;
using ILRuntime.CLR.Utils;

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class Fish_UIScrollView_Binding
    {
        /// <summary>
        /// Binds each method by looking it up with an exact signature and passing the result to
        /// RegisterCLRMethodRedirection.
        /// </summary>
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly limits the lookup to members declared on Fish.UIScrollView itself,
            // while the other flags admit static, instance, public and non-public members alike.
            BindingFlags flag = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            MethodBase method;
            Type[] args;
            Type type = typeof(Fish.UIScrollView);
            // The Type array picks one overload by exact parameter types; GetMethod returns null
            // when no declared method matches.
            args = new Type[]{typeof(System.Boolean)};
            method = type.GetMethod("Clear", flag, null, args, null);
            // From here on, script calls to Clear(bool) are routed to Clear_0.
            app.RegisterCLRMethodRedirection(method, Clear_0);
            args = new Type[]{typeof(System.Int32)};
            method = type.GetMethod("Copy", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Copy_1);
            args = new Type[]{typeof(System.String), typeof(System.String), typeof(System.Int32)};
            method = type.GetMethod("Load", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Load_2);
            args = new Type[]{typeof(System.Int32)};
            method = type.GetMethod("GetItem", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetItem_3);
            args = new Type[]{typeof(System.Action)};
            method = type.GetMethod("ListenScroll", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, ListenScroll_4);
            args = new Type[]{typeof(System.Action)};
            method = type.GetMethod("ListenEndDrag", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, ListenEndDrag_5);
            args = new Type[]{typeof(System.Single)};
            method = type.GetMethod("AnimListX", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, AnimListX_6);

            // The itemCount property is bound through its getter's accessor name get_itemCount,
            // with an empty parameter list.
            args = new Type[]{};
            method = type.GetMethod("get_itemCount", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_itemCount_7);


        }


        /// <summary>
        /// On entry the instance is at __esp - 2 and the bool argument at __esp - 1, because
        /// arguments are pushed after the instance, in declaration order.
        /// </summary>
        static StackObject* Clear_0(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // __ret is the lowest slot the call uses (instance plus one argument); returning it
            // unchanged pops both and pushes nothing, which matches Clear's void return.
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // A boolean is held on the stack as an integer, and only a stored 1 reads as true
            // here.
            System.Boolean @all = ptr_of_this_method->Value == 1;

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            // The slot is resolved to a managed object through the shared object list __mStack,
            // passed through CheckCLRTypes for the target type and then cast.
            Fish.UIScrollView instance_of_this_method = (Fish.UIScrollView)typeof(Fish.UIScrollView).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            // The instance slot is freed only after its object has been copied into a local, so
            // the call below still has it.
            __intp.Free(ptr_of_this_method);

            instance_of_this_method.Clear(@all);

            return __ret;
        }

        static StackObject* Copy_1(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            System.Int32 @index = ptr_of_this_method->Value;

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            Fish.UIScrollView instance_of_this_method = (Fish.UIScrollView)typeof(Fish.UIScrollView).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.Copy(@index);

            // PushObject stores the returned object at __ret, over the old instance slot, and
            // returns the pointer just above it, so the caller sees one result in place of the two
            // inputs.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static StackObject* Load_2(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // Load takes three arguments plus the instance, so four slots are consumed: index at
            // __esp - 1, animType at __esp - 2, itemPath at __esp - 3 and the instance at __esp -
            // 4.
            StackObject* __ret = ILIntepreter.Minus(__esp, 4);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // The int is read straight from the slot's Value, and unlike the string and object
            // slots it is not passed to Free.
            System.Int32 @index = ptr_of_this_method->Value;

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            System.String @animType = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 3);
            System.String @itemPath = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 4);
            Fish.UIScrollView instance_of_this_method = (Fish.UIScrollView)typeof(Fish.UIScrollView).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            __intp.Free(ptr_of_this_method);

            // The arguments were read in reverse stack order but are passed in the declared order
            // itemPath, animType, index.
            var result_of_this_method = instance_of_this_method.Load(@itemPath, @animType, @index);

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static StackObject* GetItem_3(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            System.Int32 @index = ptr_of_this_method->Value;

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            Fish.UIScrollView instance_of_this_method = (Fish.UIScrollView)typeof(Fish.UIScrollView).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.GetItem(@index);

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static StackObject* ListenScroll_4(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // The IsDelegate flag tells CheckCLRTypes to treat the value as a delegate, so a
            // delegate made in script code can be handed over as a System.Action.
            System.Action action = (System.Action)typeof(System.Action).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), ILRuntime.CLR.Utils.Extensions.TypeFlags.IsDelegate);
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            Fish.UIScrollView instance_of_this_method = (Fish.UIScrollView)typeof(Fish.UIScrollView).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            __intp.Free(ptr_of_this_method);

            instance_of_this_method.ListenScroll(action);

            // Nothing is pushed, so both consumed slots are simply dropped.
            return __ret;
        }

        static StackObject* ListenEndDrag_5(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            System.Action action = (System.Action)typeof(System.Action).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack), ILRuntime.CLR.Utils.Extensions.TypeFlags.IsDelegate);
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            Fish.UIScrollView instance_of_this_method = (Fish.UIScrollView)typeof(Fish.UIScrollView).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            __intp.Free(ptr_of_this_method);

            instance_of_this_method.ListenEndDrag(action);

            return __ret;
        }

        static StackObject* get_itemCount_7(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The getter takes no arguments, so only the instance slot is consumed, at __esp - 1.
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);


            StackObject* ptr_of_this_method;
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            Fish.UIScrollView instance_of_this_method = (Fish.UIScrollView)typeof(Fish.UIScrollView).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            var result_of_this_method = instance_of_this_method.itemCount;

            // The int result is written in place without boxing: the slot is tagged Integer and
            // given the value.
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            // Returning __ret + 1 leaves exactly one value on the stack where the instance was.
            return __ret + 1;
        }
    }
}
