/*
 * Gives the ILRuntime interpreter direct access to the five fields of Fish.Config.DailyQuest.
 * Register looks up each field by name and installs boxed get/set delegates plus a
 * CopyToStack/AssignFromStack pair. The three int fields (quest_id, quest_goal, quest_activevalue)
 * are written into and read from a stack slot's Value, tagged Integer. The two strings go through
 * the managed object stack with PushObject, StackObject.ToObject and CheckCLRTypes. Every helper
 * casts its target to DailyQuest, so any other object type throws InvalidCastException and a null
 * target throws NullReferenceException.
 */
using System;
using System.Reflection;
using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using ILRuntime.CLR.Utils;
using ILRuntime.Other;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Fish_Config_Binding_DailyQuest_Binding
    {
        /// <summary>
        /// The suffix on each helper name follows the order of the registrations below. Field names
        /// are plain strings, so they must match the declarations in DailyQuest exactly, and
        /// DeclaredOnly excludes inherited fields.
        /// </summary>
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            Type type = typeof(Fish.Config.DailyQuest);
            FieldInfo field;
            field = type.GetField("quest_id", flag);
            app.RegisterCLRFieldGetter(field, get_quest_id_0);
            app.RegisterCLRFieldSetter(field, set_quest_id_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_quest_id_0, AssignFromStack_quest_id_0);
            field = type.GetField("quest_icon", flag);
            app.RegisterCLRFieldGetter(field, get_quest_icon_1);
            app.RegisterCLRFieldSetter(field, set_quest_icon_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_quest_icon_1, AssignFromStack_quest_icon_1);
            field = type.GetField("quest_description", flag);
            app.RegisterCLRFieldGetter(field, get_quest_description_2);
            app.RegisterCLRFieldSetter(field, set_quest_description_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_quest_description_2, AssignFromStack_quest_description_2);
            field = type.GetField("quest_goal", flag);
            app.RegisterCLRFieldGetter(field, get_quest_goal_3);
            app.RegisterCLRFieldSetter(field, set_quest_goal_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_quest_goal_3, AssignFromStack_quest_goal_3);
            field = type.GetField("quest_activevalue", flag);
            app.RegisterCLRFieldGetter(field, get_quest_activevalue_4);
            app.RegisterCLRFieldSetter(field, set_quest_activevalue_4);
            app.RegisterCLRFieldBinding(field, CopyToStack_quest_activevalue_4, AssignFromStack_quest_activevalue_4);


        }



        /// <summary>
        /// Boxes quest_id, so the caller gets a copy of the value.
        /// </summary>
        static object get_quest_id_0(ref object o)
        {
            return ((Fish.Config.DailyQuest)o).quest_id;
        }
        /// <summary>
        /// For a quest_id of 1001, this writes ObjectType Integer and Value 1001 into __ret, then
        /// returns __ret + 1 as the next free slot.
        /// </summary>
        static StackObject* CopyToStack_quest_id_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.DailyQuest)o).quest_id;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
        /// <summary>
        /// The unboxing cast accepts only a boxed int; a boxed long throws InvalidCastException.
        /// </summary>
        static void set_quest_id_0(ref object o, object v)
        {
            ((Fish.Config.DailyQuest)o).quest_id = (System.Int32)v;
        }
        /// <summary>
        /// Reads the int from Value without checking ObjectType, and leaves the stack pointer where
        /// it was.
        /// </summary>
        static StackObject* AssignFromStack_quest_id_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @quest_id = ptr_of_this_method->Value;
            ((Fish.Config.DailyQuest)o).quest_id = @quest_id;
            return ptr_of_this_method;
        }

        static object get_quest_icon_1(ref object o)
        {
            return ((Fish.Config.DailyQuest)o).quest_icon;
        }
        /// <summary>
        /// The string reference is stored in __mStack via PushObject rather than in the slot's
        /// Value.
        /// </summary>
        static StackObject* CopyToStack_quest_icon_1(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.DailyQuest)o).quest_icon;

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// A null v clears quest_icon; any non-string throws InvalidCastException.
        /// </summary>
        static void set_quest_icon_1(ref object o, object v)
        {
            ((Fish.Config.DailyQuest)o).quest_icon = (System.String)v;
        }
        static StackObject* AssignFromStack_quest_icon_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // ToObject recovers the object referenced by the slot, and CheckCLRTypes converts it
            // toward System.String. The cast then either succeeds or throws.
            System.String @quest_icon = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.Config.DailyQuest)o).quest_icon = @quest_icon;
            return ptr_of_this_method;
        }

        static object get_quest_description_2(ref object o)
        {
            return ((Fish.Config.DailyQuest)o).quest_description;
        }
        /// <summary>
        /// The description uses the same reference path as quest_icon, in both directions.
        /// </summary>
        static StackObject* CopyToStack_quest_description_2(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.DailyQuest)o).quest_description;

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_quest_description_2(ref object o, object v)
        {
            ((Fish.Config.DailyQuest)o).quest_description = (System.String)v;
        }
        static StackObject* AssignFromStack_quest_description_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @quest_description = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.Config.DailyQuest)o).quest_description = @quest_description;
            return ptr_of_this_method;
        }

        static object get_quest_goal_3(ref object o)
        {
            return ((Fish.Config.DailyQuest)o).quest_goal;
        }
        /// <summary>
        /// quest_goal uses the raw-integer path: one slot, tagged Integer, with the pointer
        /// advanced by one.
        /// </summary>
        static StackObject* CopyToStack_quest_goal_3(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.DailyQuest)o).quest_goal;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
        /// <summary>
        /// Only a boxed int is accepted for quest_goal; other boxed types throw
        /// InvalidCastException.
        /// </summary>
        static void set_quest_goal_3(ref object o, object v)
        {
            ((Fish.Config.DailyQuest)o).quest_goal = (System.Int32)v;
        }
        static StackObject* AssignFromStack_quest_goal_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // No type check happens here, so whatever integer sits in Value becomes quest_goal.
            System.Int32 @quest_goal = ptr_of_this_method->Value;
            ((Fish.Config.DailyQuest)o).quest_goal = @quest_goal;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Boxes quest_activevalue on each call.
        /// </summary>
        static object get_quest_activevalue_4(ref object o)
        {
            return ((Fish.Config.DailyQuest)o).quest_activevalue;
        }
        /// <summary>
        /// This is the same raw-integer push as quest_id and quest_goal. For a quest_activevalue of
        /// 20, the slot becomes (Integer, 20) and __ret + 1 is returned.
        /// </summary>
        static StackObject* CopyToStack_quest_activevalue_4(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.DailyQuest)o).quest_activevalue;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
        static void set_quest_activevalue_4(ref object o, object v)
        {
            ((Fish.Config.DailyQuest)o).quest_activevalue = (System.Int32)v;
        }
        /// <summary>
        /// Returns ptr_of_this_method unchanged, so assigning the field does not move the stack
        /// pointer.
        /// </summary>
        static StackObject* AssignFromStack_quest_activevalue_4(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @quest_activevalue = ptr_of_this_method->Value;
            ((Fish.Config.DailyQuest)o).quest_activevalue = @quest_activevalue;
            return ptr_of_this_method;
        }



    }
}
