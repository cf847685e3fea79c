/*
 * Connects the ILRuntime interpreter to the host type Fish.FishAnchor so scripted code can call
 * GetLockMark and read or write its isPerspective, cachedTrans and zDepth fields without going
 * through reflection each time. Register must run on the AppDomain before scripts touch these
 * members. It looks each member up by name and hands the static handlers below to the domain.
 * Those handlers work on the interpreter's StackObject stack and the managed-object list __mStack,
 * converting between stack slots and CLR values in both directions.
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
    unsafe partial class Fish_FishAnchor_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly limits the lookups to members declared on FishAnchor itself, so
            // inherited members are not found here; a name that is not found makes GetMethod or
            // GetField return null.
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            FieldInfo field;
            Type[] args;
            Type type = typeof(global::Fish.FishAnchor);
            // An empty argument array selects the overload of GetLockMark that takes no
            // parameters.
            args = new Type[]{};
            method = type.GetMethod("GetLockMark", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetLockMark_0);
            field = type.GetField("isPerspective", flag);
            app.RegisterCLRFieldGetter(field, get_isPerspective_0);
            app.RegisterCLRFieldSetter(field, set_isPerspective_0);
            // The binding pair moves the value directly between a stack slot and the field, while
            // the getter and setter above work on boxed objects.
            app.RegisterCLRFieldBinding(field, CopyToStack_isPerspective_0, AssignFromStack_isPerspective_0);
            field = type.GetField("cachedTrans", flag);
            app.RegisterCLRFieldGetter(field, get_cachedTrans_1);
            app.RegisterCLRFieldSetter(field, set_cachedTrans_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_cachedTrans_1, AssignFromStack_cachedTrans_1);
            // zDepth is registered with only a getter and setter, so interpreted access to it goes
            // through the boxed object path.
            field = type.GetField("zDepth", flag);
            app.RegisterCLRFieldGetter(field, get_zDepth_2);
            app.RegisterCLRFieldSetter(field, set_zDepth_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_zDepth_2, AssignFromStack_zDepth_2);


            // Lets the interpreter allocate FishAnchor arrays through this delegate; for example,
            // s = 4 yields a four-element array.
            app.RegisterCLRCreateArrayInstance(type, s => new global::Fish.FishAnchor[s]);

        }


        /// <summary>
        /// Redirection target for instance.GetLockMark(). Because the method takes no parameters,
        /// the only stack entry it consumes is the instance at __esp - 1.
        /// </summary>
        static StackObject* GetLockMark_0(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // The result is written over the slot that held the instance, so the call consumes one
            // entry and leaves one.
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            global::Fish.FishAnchor instance_of_this_method = (global::Fish.FishAnchor)typeof(global::Fish.FishAnchor).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            // The instance slot is released before the result is pushed into that same slot.
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.GetLockMark();

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }


        static object get_isPerspective_0(ref object o)
        {
            return ((global::Fish.FishAnchor)o).isPerspective;
        }

        /// <summary>
        /// Booleans travel on the stack as Integer slots, with true stored as 1 and false as 0. The
        /// slot after __ret is returned as the next free position.
        /// </summary>
        static StackObject* CopyToStack_isPerspective_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.FishAnchor)o).isPerspective;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method ? 1 : 0;
            return __ret + 1;
        }

        /// <summary>
        /// Unboxing requires v to be a boxed bool; any other boxed type throws
        /// InvalidCastException.
        /// </summary>
        static void set_isPerspective_0(ref object o, object v)
        {
            ((global::Fish.FishAnchor)o).isPerspective = (System.Boolean)v;
        }

        static StackObject* AssignFromStack_isPerspective_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Only a slot value of exactly 1 reads as true, so 0, 2 or any other value sets the
            // field to false.
            System.Boolean @isPerspective = ptr_of_this_method->Value == 1;
            ((global::Fish.FishAnchor)o).isPerspective = @isPerspective;
            return ptr_of_this_method;
        }

        static object get_cachedTrans_1(ref object o)
        {
            return ((global::Fish.FishAnchor)o).cachedTrans;
        }

        static StackObject* CopyToStack_cachedTrans_1(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.FishAnchor)o).cachedTrans;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_cachedTrans_1(ref object o, object v)
        {
            ((global::Fish.FishAnchor)o).cachedTrans = (UnityEngine.Transform)v;
        }

        static StackObject* AssignFromStack_cachedTrans_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The stack entry is resolved to an object through __mStack and checked against
            // Transform before the cast.
            UnityEngine.Transform @cachedTrans = (UnityEngine.Transform)typeof(UnityEngine.Transform).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.FishAnchor)o).cachedTrans = @cachedTrans;
            return ptr_of_this_method;
        }

        static object get_zDepth_2(ref object o)
        {
            return ((global::Fish.FishAnchor)o).zDepth;
        }

        /// <summary>
        /// The cast unboxes, so v must be a boxed float; a boxed double such as 1.0 would throw.
        /// </summary>
        static void set_zDepth_2(ref object o, object v)
        {
            ((global::Fish.FishAnchor)o).zDepth = (System.Single)v;
        }


    }
}
