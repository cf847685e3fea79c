/*
 * Lets interpreted script code read and write the FishDockIconName and MainPrefabName string
 * fields of a FuXingGiftTable object without going through reflection. Register must run against
 * the AppDomain before any script touches these fields. For each field it registers two paths. The
 * plain getter and setter take the value as an object. The binding pair reads or writes the value
 * directly in the interpreter's stack slots. Each instance is passed in as `o` and cast to
 * FuXingGiftTable, so a wrong instance type throws InvalidCastException.
 */
using System;
using System.Reflection;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Fish_Config_Binding_CfgFuXingGift_Binding_FuXingGiftTable_Binding
    {
        /// <summary>
        /// Matches each field by its exact name. If a name is not found, GetField returns null and
        /// that null is passed to the registration calls.
        /// </summary>
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly skips inherited members. Public plus NonPublic lets a field bind
            // whatever its access level.
            BindingFlags flag = BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
            FieldInfo field;
            Type[] args;
            Type type = typeof(global::Fish.Config.CfgFuXingGift.FuXingGiftTable);

            // Both fields are registered the same way; the numeric suffixes 0 and 1 only keep the
            // handler names apart.
            field = type.GetField("FishDockIconName", flag);
            app.RegisterCLRFieldGetter(field, get_FishDockIconName_0);
            app.RegisterCLRFieldSetter(field, set_FishDockIconName_0);
            // The interpreter uses this pair when script code loads or stores the field: the first
            // handler pushes the value onto its stack, and the second pops a value from its stack
            // into the field.
            app.RegisterCLRFieldBinding(field, CopyToStack_FishDockIconName_0, AssignFromStack_FishDockIconName_0);
            field = type.GetField("MainPrefabName", flag);
            app.RegisterCLRFieldGetter(field, get_MainPrefabName_1);
            app.RegisterCLRFieldSetter(field, set_MainPrefabName_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_MainPrefabName_1, AssignFromStack_MainPrefabName_1);


        }


        /// <summary>
        /// The result is returned boxed as object, so the caller gets the raw string reference,
        /// null included.
        /// </summary>
        static object get_FishDockIconName_0(ref object o)
        {
            return ((global::Fish.Config.CfgFuXingGift.FuXingGiftTable)o).FishDockIconName;
        }

        /// <summary>
        /// Pushes the string reference into the managed object list through PushObject and returns
        /// the new stack top, one slot above `__ret`.
        /// </summary>
        static StackObject* CopyToStack_FishDockIconName_0(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgFuXingGift.FuXingGiftTable)o).FishDockIconName;
            __ret = ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
            return __ret;
        }

        /// <summary>
        /// Casts `v` to string, so any non-string value throws InvalidCastException; a null value
        /// stores null.
        /// </summary>
        static void set_FishDockIconName_0(ref object o, object v)
        {
            ((global::Fish.Config.CfgFuXingGift.FuXingGiftTable)o).FishDockIconName = (System.String)v;
        }

        /// <summary>
        /// Reads the value held in the slot at `ptr_of_this_method`, assigns it to the field, and
        /// returns the same pointer, so this handler itself does not move the stack.
        /// </summary>
        static StackObject* AssignFromStack_FishDockIconName_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // ToObject gets the managed value for the slot, and CheckCLRTypes converts it to a CLR
            // string before the cast.
            System.String @FishDockIconName = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgFuXingGift.FuXingGiftTable)o).FishDockIconName = FishDockIconName;
            return ptr_of_this_method;
        }

        static object get_MainPrefabName_1(ref object o)
        {
            return ((global::Fish.Config.CfgFuXingGift.FuXingGiftTable)o).MainPrefabName;
        }

        /// <summary>
        /// Works the same way as the FishDockIconName copy, but for MainPrefabName.
        /// </summary>
        static StackObject* CopyToStack_MainPrefabName_1(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgFuXingGift.FuXingGiftTable)o).MainPrefabName;
            __ret = ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
            return __ret;
        }

        static void set_MainPrefabName_1(ref object o, object v)
        {
            ((global::Fish.Config.CfgFuXingGift.FuXingGiftTable)o).MainPrefabName = (System.String)v;
        }

        static StackObject* AssignFromStack_MainPrefabName_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @MainPrefabName = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgFuXingGift.FuXingGiftTable)o).MainPrefabName = MainPrefabName;
            return ptr_of_this_method;
        }



    }
}
