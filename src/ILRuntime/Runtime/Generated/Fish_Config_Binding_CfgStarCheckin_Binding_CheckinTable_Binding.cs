/*
 * Exposes the fields of CheckinTable to the ILRuntime interpreter so interpreted code can read and
 * write them on a host object. Register looks up each field by reflection and gives the AppDomain
 * two kinds of accessor for it. The first kind is a boxed getter and setter that move the value as
 * object. The second is a stack pair that copies directly between the field and an interpreter
 * StackObject slot. These delegates only apply once Register has run on the AppDomain that
 * executes the script.
 */
using System;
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
    unsafe partial class Fish_Config_Binding_CfgStarCheckin_Binding_CheckinTable_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // Public and NonPublic together let private fields be bound. DeclaredOnly limits the
            // lookup to members declared on CheckinTable itself, so an inherited field of the same
            // name is not found.
            BindingFlags flag = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            FieldInfo field;
            Type[] args;
            Type type = typeof(global::Fish.Config.CfgStarCheckin.CheckinTable);

            // GetField returns null when no declared field matches this name under flag, so each
            // name must match the host field exactly.
            field = type.GetField("Chengyu", flag);
            app.RegisterCLRFieldGetter(field, get_Chengyu_0);
            app.RegisterCLRFieldSetter(field, set_Chengyu_0);
            // This pair lets the interpreter avoid boxing: CopyToStack pushes the field value onto
            // the evaluation stack, and AssignFromStack writes a stack slot back into the field.
            app.RegisterCLRFieldBinding(field, CopyToStack_Chengyu_0, AssignFromStack_Chengyu_0);
            field = type.GetField("ItemCount", flag);
            app.RegisterCLRFieldGetter(field, get_ItemCount_1);
            app.RegisterCLRFieldSetter(field, set_ItemCount_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_ItemCount_1, AssignFromStack_ItemCount_1);
            field = type.GetField("ItemCount2", flag);
            app.RegisterCLRFieldGetter(field, get_ItemCount2_2);
            app.RegisterCLRFieldSetter(field, set_ItemCount2_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_ItemCount2_2, AssignFromStack_ItemCount2_2);
            field = type.GetField("ItemCount3", flag);
            app.RegisterCLRFieldGetter(field, get_ItemCount3_3);
            app.RegisterCLRFieldSetter(field, set_ItemCount3_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_ItemCount3_3, AssignFromStack_ItemCount3_3);
            field = type.GetField("ItemCount4", flag);
            app.RegisterCLRFieldGetter(field, get_ItemCount4_4);
            app.RegisterCLRFieldSetter(field, set_ItemCount4_4);
            app.RegisterCLRFieldBinding(field, CopyToStack_ItemCount4_4, AssignFromStack_ItemCount4_4);
        }

        /// <summary>
        /// If o is not a CheckinTable, the cast throws InvalidCastException; the string is returned
        /// as is, and null is allowed.
        /// </summary>
        static object get_Chengyu_0(ref object o)
        {
            return ((global::Fish.Config.CfgStarCheckin.CheckinTable)o).Chengyu;
        }
        /// <summary>
        /// PushObject stores the string reference in the managed list __mStack, records its index
        /// in the slot at __ret, and returns the slot after it as the new stack top.
        /// </summary>
        static StackObject* CopyToStack_Chengyu_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgStarCheckin.CheckinTable)o).Chengyu;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// The cast accepts null, and a null v clears Chengyu.
        /// </summary>
        static void set_Chengyu_0(ref object o, object v)
        {
            ((global::Fish.Config.CfgStarCheckin.CheckinTable)o).Chengyu = (System.String)v;
        }
        /// <summary>
        /// ToObject turns the slot into a CLR object, and CheckCLRTypes adapts interpreter values
        /// to System.String before the store. The unchanged pointer is returned, so popping stays
        /// with the caller.
        /// </summary>
        static StackObject* AssignFromStack_Chengyu_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @Chengyu = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgStarCheckin.CheckinTable)o).Chengyu = Chengyu;
            return ptr_of_this_method;
        }

        /// <summary>
        /// ItemCount is a long, so returning it as object boxes a new value on every read.
        /// </summary>
        static object get_ItemCount_1(ref object o)
        {
            return ((global::Fish.Config.CfgStarCheckin.CheckinTable)o).ItemCount;
        }

        /// <summary>
        /// Unboxing needs a boxed Int64 exactly: a boxed int such as (object)5 throws
        /// InvalidCastException here, while (object)5L works.
        /// </summary>
        static void set_ItemCount_1(ref object o, object v)
        {
            ((global::Fish.Config.CfgStarCheckin.CheckinTable)o).ItemCount = (System.Int64)v;
        }

        /// <summary>
        /// Same boxing read as ItemCount, for ItemCount2.
        /// </summary>
        static object get_ItemCount2_2(ref object o)
        {
            return ((global::Fish.Config.CfgStarCheckin.CheckinTable)o).ItemCount2;
        }

        /// <summary>
        /// As with ItemCount, v must be a boxed long.
        /// </summary>
        static void set_ItemCount2_2(ref object o, object v)
        {
            ((global::Fish.Config.CfgStarCheckin.CheckinTable)o).ItemCount2 = (System.Int64)v;
        }

        /// <summary>
        /// Boxes ItemCount3 as object.
        /// </summary>
        static object get_ItemCount3_3(ref object o)
        {
            return ((global::Fish.Config.CfgStarCheckin.CheckinTable)o).ItemCount3;
        }

        /// <summary>
        /// v must be a boxed long, not a boxed int.
        /// </summary>
        static void set_ItemCount3_3(ref object o, object v)
        {
            ((global::Fish.Config.CfgStarCheckin.CheckinTable)o).ItemCount3 = (System.Int64)v;
        }

        /// <summary>
        /// Boxes ItemCount4 as object.
        /// </summary>
        static object get_ItemCount4_4(ref object o)
        {
            return ((global::Fish.Config.CfgStarCheckin.CheckinTable)o).ItemCount4;
        }

        /// <summary>
        /// v must be a boxed long; other numeric boxes throw on unboxing.
        /// </summary>
        static void set_ItemCount4_4(ref object o, object v)
        {
            ((global::Fish.Config.CfgStarCheckin.CheckinTable)o).ItemCount4 = (System.Int64)v;
        }
    }
}
