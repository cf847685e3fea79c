/*
 * Exposes four fields of Fish.Config.WeaponUnlock to the ILRuntime interpreter so that interpreted
 * code reads and writes them through direct delegates instead of reflection. Register must be
 * called on the AppDomain before such code runs. It looks up each field by reflection and gives
 * the AppDomain a boxed getter, a boxed setter and a pair of stack accessors. The boxed pair works
 * on object values. The stack pair moves the integer straight between the field and an interpreter
 * StackObject slot.
 */
using System;
using System.Reflection;
using ILRuntime.Other;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class Fish_Config_Binding_WeaponUnlock_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly combined with Public limits the lookup to public fields declared on
            // WeaponUnlock itself, so these flags do not find a field that is inherited from a
            // base type or is not public.
            BindingFlags flag = System.Reflection.BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            Type type = typeof(global::Fish.Config.WeaponUnlock);

            // One FieldInfo variable is reused for every field, so each group of three
            // registrations must come right after its own GetField call for the delegates to
            // attach to the right field.
            FieldInfo field;
            field = type.GetField("unlockCost", flag);
            app.RegisterCLRFieldGetter(field, get_unlockCost_0);
            app.RegisterCLRFieldSetter(field, set_unlockCost_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_unlockCost_0, AssignFromStack_unlockCost_0);
            field = type.GetField("nextWeaponId", flag);
            app.RegisterCLRFieldGetter(field, get_nextWeaponId_1);
            app.RegisterCLRFieldSetter(field, set_nextWeaponId_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_nextWeaponId_1, AssignFromStack_nextWeaponId_1);
            field = type.GetField("unlockAward", flag);
            app.RegisterCLRFieldGetter(field, get_unlockAward_2);
            app.RegisterCLRFieldSetter(field, set_unlockAward_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_unlockAward_2, AssignFromStack_unlockAward_2);
            field = type.GetField("weaponId", flag);
            app.RegisterCLRFieldGetter(field, get_weaponId_3);
            app.RegisterCLRFieldSetter(field, set_weaponId_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_weaponId_3, AssignFromStack_weaponId_3);


        }



        /// <summary>
        /// Boxed read path: the int field comes back as an object, and the caller must unbox or
        /// cast it.
        /// </summary>
        static object get_unlockCost_0(ref object o)
        {
            return ((global::Fish.Config.WeaponUnlock)o).unlockCost;
        }
        /// <summary>
        /// Stack read path: writes the value into the slot at __ret, tags it as Integer and returns
        /// __ret + 1, which tells the interpreter that exactly one slot was pushed. For example, an
        /// unlockCost of 500 leaves that slot holding Integer 500, with the next free slot right
        /// after it.
        /// </summary>
        static StackObject* CopyToStack_unlockCost_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.WeaponUnlock)o).unlockCost;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        /// <summary>
        /// The (System.Int32) cast unboxes, so v must be a boxed int exactly; a boxed long or short
        /// throws InvalidCastException instead of being converted.
        /// </summary>
        static void set_unlockCost_0(ref object o, object v)
        {
            ((global::Fish.Config.WeaponUnlock)o).unlockCost = (System.Int32)v;
        }
        /// <summary>
        /// Stack write path: takes the int from ptr_of_this_method-&gt;Value without checking its
        /// ObjectType tag, stores it in the field and returns the same pointer, so nothing is
        /// pushed.
        /// </summary>
        static StackObject* AssignFromStack_unlockCost_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @unlockCost = ptr_of_this_method->Value;
            ((global::Fish.Config.WeaponUnlock)o).unlockCost = unlockCost;
            return ptr_of_this_method;
        }

        static object get_nextWeaponId_1(ref object o)
        {
            return ((global::Fish.Config.WeaponUnlock)o).nextWeaponId;
        }
        /// <summary>
        /// Same read pattern as unlockCost, applied to nextWeaponId: one Integer slot is filled and
        /// the pointer moves past it.
        /// </summary>
        static StackObject* CopyToStack_nextWeaponId_1(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.WeaponUnlock)o).nextWeaponId;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        static void set_nextWeaponId_1(ref object o, object v)
        {
            ((global::Fish.Config.WeaponUnlock)o).nextWeaponId = (System.Int32)v;
        }
        static StackObject* AssignFromStack_nextWeaponId_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @nextWeaponId = ptr_of_this_method->Value;
            ((global::Fish.Config.WeaponUnlock)o).nextWeaponId = nextWeaponId;
            return ptr_of_this_method;
        }

        static object get_unlockAward_2(ref object o)
        {
            return ((global::Fish.Config.WeaponUnlock)o).unlockAward;
        }

        /// <summary>
        /// unlockAward is a long, so the unboxing cast throws if v holds a boxed int such as 100
        /// instead of 100L.
        /// </summary>
        static void set_unlockAward_2(ref object o, object v)
        {
            ((global::Fish.Config.WeaponUnlock)o).unlockAward = (System.Int64)v;
        }
        static object get_weaponId_3(ref object o)
        {
            return ((global::Fish.Config.WeaponUnlock)o).weaponId;
        }
        static StackObject* CopyToStack_weaponId_3(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.WeaponUnlock)o).weaponId;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        static void set_weaponId_3(ref object o, object v)
        {
            ((global::Fish.Config.WeaponUnlock)o).weaponId = (System.Int32)v;
        }
        /// <summary>
        /// Same write pattern as unlockCost: the int comes from the slot's Value and the stack
        /// pointer stays where it was.
        /// </summary>
        static StackObject* AssignFromStack_weaponId_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @weaponId = ptr_of_this_method->Value;
            ((global::Fish.Config.WeaponUnlock)o).weaponId = weaponId;
            return ptr_of_this_method;
        }


    }
}
