/*
 * Gives interpreted code read and write access to thirteen fields of
 * Fish.Config.CfgLegendTask.Table: five strings and eight floats. Register looks up each field by
 * name once and hands the AppDomain four delegates per field, keyed by its FieldInfo. The getter
 * and setter pairs pass values as boxed objects, while the stack pairs read a field into an
 * interpreter stack slot or write a slot back into the field. Every accessor casts the instance
 * argument o to Table, so o must hold one. The numeric suffix on each accessor name follows the
 * order in which fields are registered.
 */
using System;
using System.Reflection;

using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using AutoList = ILRuntime.Other.UncheckedList<object>;

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class Fish_Config_Binding_CfgLegendTask_Binding_Table_Binding
    {
        /// <summary>
        /// Each block repeats the same pattern: find the field, then register its getter, setter,
        /// and copy/assign pair.
        /// </summary>
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // A field is found only if Table itself declares it as public, whether static or
            // instance.
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            FieldInfo field;
            Type type = typeof(Fish.Config.CfgLegendTask.Table);

            // GetField is given no IgnoreCase flag, so each name string must match Table's field
            // name exactly, including case.
            field = type.GetField("FishName", flag);
            app.RegisterCLRFieldGetter(field, get_FishName_0);
            app.RegisterCLRFieldSetter(field, set_FishName_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_FishName_0, AssignFromStack_FishName_0);

            field = type.GetField("IconName", flag);
            app.RegisterCLRFieldGetter(field, get_IconName_1);
            app.RegisterCLRFieldSetter(field, set_IconName_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_IconName_1, AssignFromStack_IconName_1);

            field = type.GetField("AtlasName", flag);
            app.RegisterCLRFieldGetter(field, get_AtlasName_2);
            app.RegisterCLRFieldSetter(field, set_AtlasName_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_AtlasName_2, AssignFromStack_AtlasName_2);

            // The next eight fields are floats, and their boxed getters and setters come after the
            // string accessors below.
            field = type.GetField("X1", flag);
            app.RegisterCLRFieldGetter(field, get_X1_3);
            app.RegisterCLRFieldSetter(field, set_X1_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_X1_3, AssignFromStack_X1_3);

            field = type.GetField("Y1", flag);
            app.RegisterCLRFieldGetter(field, get_Y1_4);
            app.RegisterCLRFieldSetter(field, set_Y1_4);
            app.RegisterCLRFieldBinding(field, CopyToStack_Y1_4, AssignFromStack_Y1_4);

            field = type.GetField("XScale1", flag);
            app.RegisterCLRFieldGetter(field, get_XScale1_5);
            app.RegisterCLRFieldSetter(field, set_XScale1_5);
            app.RegisterCLRFieldBinding(field, CopyToStack_XScale1_5, AssignFromStack_XScale1_5);

            field = type.GetField("YScale1", flag);
            app.RegisterCLRFieldGetter(field, get_YScale1_6);
            app.RegisterCLRFieldSetter(field, set_YScale1_6);
            app.RegisterCLRFieldBinding(field, CopyToStack_YScale1_6, AssignFromStack_YScale1_6);

            field = type.GetField("X2", flag);
            app.RegisterCLRFieldGetter(field, get_X2_7);
            app.RegisterCLRFieldSetter(field, set_X2_7);
            app.RegisterCLRFieldBinding(field, CopyToStack_X2_7, AssignFromStack_X2_7);

            field = type.GetField("Y2", flag);
            app.RegisterCLRFieldGetter(field, get_Y2_8);
            app.RegisterCLRFieldSetter(field, set_Y2_8);
            app.RegisterCLRFieldBinding(field, CopyToStack_Y2_8, AssignFromStack_Y2_8);

            field = type.GetField("XScale2", flag);
            app.RegisterCLRFieldGetter(field, get_XScale2_9);
            app.RegisterCLRFieldSetter(field, set_XScale2_9);
            app.RegisterCLRFieldBinding(field, CopyToStack_XScale2_9, AssignFromStack_XScale2_9);

            field = type.GetField("YScale2", flag);
            app.RegisterCLRFieldGetter(field, get_YScale2_10);
            app.RegisterCLRFieldSetter(field, set_YScale2_10);
            app.RegisterCLRFieldBinding(field, CopyToStack_YScale2_10, AssignFromStack_YScale2_10);

            // The last two fields are strings again and follow the same four-accessor pattern as
            // FishName.
            field = type.GetField("CommingAtlas", flag);
            app.RegisterCLRFieldGetter(field, get_CommingAtlas_11);
            app.RegisterCLRFieldSetter(field, set_CommingAtlas_11);
            app.RegisterCLRFieldBinding(field, CopyToStack_CommingAtlas_11, AssignFromStack_CommingAtlas_11);

            field = type.GetField("CommingIcon", flag);
            app.RegisterCLRFieldGetter(field, get_CommingIcon_12);
            app.RegisterCLRFieldSetter(field, set_CommingIcon_12);
            app.RegisterCLRFieldBinding(field, CopyToStack_CommingIcon_12, AssignFromStack_CommingIcon_12);


        }



        /// <summary>
        /// Casting o to Table throws InvalidCastException if o holds anything else, and the same
        /// cast opens every accessor in this class.
        /// </summary>
        static object get_FishName_0(ref object o)
        {
            return ((Fish.Config.CfgLegendTask.Table)o).FishName;
        }
        /// <summary>
        /// A string cannot be stored inside an unmanaged slot, so PushObject places the reference
        /// through the managed list __mStack. It returns the slot just after the one it wrote.
        /// </summary>
        static StackObject* CopyToStack_FishName_0(ref object o, ILIntepreter __intp, StackObject* __ret, AutoList __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgLegendTask.Table)o).FishName;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// v is cast to string, so any other object type throws, while a null v just clears
        /// FishName.
        /// </summary>
        static void set_FishName_0(ref object o, object v)
        {
            ((Fish.Config.CfgLegendTask.Table)o).FishName = (System.String)v;
        }
        /// <summary>
        /// Reads the new value from the slot at ptr_of_this_method and returns that same pointer.
        /// </summary>
        static StackObject* AssignFromStack_FishName_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, AutoList __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            Fish.Config.CfgLegendTask.Table instance_of_this_method = (Fish.Config.CfgLegendTask.Table)o;
            // ToObject resolves the slot, following an object slot into __mStack, and
            // CheckCLRTypes adjusts the result to System.String before the cast.
            System.String @FishName = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            instance_of_this_method.FishName = FishName;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Returns the field's string reference itself, and because strings are immutable, the
        /// caller cannot change the field through it.
        /// </summary>
        static object get_IconName_1(ref object o)
        {
            return ((Fish.Config.CfgLegendTask.Table)o).IconName;
        }
        /// <summary>
        /// Uses the same push path as FishName, so the returned pointer is one slot above __ret.
        /// </summary>
        static StackObject* CopyToStack_IconName_1(ref object o, ILIntepreter __intp, StackObject* __ret, AutoList __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgLegendTask.Table)o).IconName;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// As with FishName, a null v stores null, and a non-string v throws.
        /// </summary>
        static void set_IconName_1(ref object o, object v)
        {
            ((Fish.Config.CfgLegendTask.Table)o).IconName = (System.String)v;
        }
        /// <summary>
        /// The string comes out of the slot through ToObject and CheckCLRTypes and is written into
        /// the Table held by o.
        /// </summary>
        static StackObject* AssignFromStack_IconName_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, AutoList __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            Fish.Config.CfgLegendTask.Table instance_of_this_method = (Fish.Config.CfgLegendTask.Table)o;
            System.String @IconName = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            instance_of_this_method.IconName = IconName;
            return ptr_of_this_method;
        }

        /// <summary>
        /// AtlasName is read the same way as the other string fields, with no copy made.
        /// </summary>
        static object get_AtlasName_2(ref object o)
        {
            return ((Fish.Config.CfgLegendTask.Table)o).AtlasName;
        }
        /// <summary>
        /// Pushes AtlasName onto the interpreter stack and returns the next free slot.
        /// </summary>
        static StackObject* CopyToStack_AtlasName_2(ref object o, ILIntepreter __intp, StackObject* __ret, AutoList __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgLegendTask.Table)o).AtlasName;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// The cast requires v to be a string or null.
        /// </summary>
        static void set_AtlasName_2(ref object o, object v)
        {
            ((Fish.Config.CfgLegendTask.Table)o).AtlasName = (System.String)v;
        }
        /// <summary>
        /// Writes the string from the slot into AtlasName and leaves the stack pointer where it
        /// was.
        /// </summary>
        static StackObject* AssignFromStack_AtlasName_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, AutoList __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            Fish.Config.CfgLegendTask.Table instance_of_this_method = (Fish.Config.CfgLegendTask.Table)o;
            System.String @AtlasName = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            instance_of_this_method.AtlasName = AtlasName;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Returning a float as object boxes it, so every call produces a new boxed Single.
        /// </summary>
        static object get_X1_3(ref object o)
        {
            return ((Fish.Config.CfgLegendTask.Table)o).X1;
        }

        /// <summary>
        /// (System.Single)v unboxes, so v must be a boxed float exactly. A boxed double such as 2.5
        /// or a boxed int such as 2 throws InvalidCastException, even though the number would fit.
        /// </summary>
        static void set_X1_3(ref object o, object v)
        {
            ((Fish.Config.CfgLegendTask.Table)o).X1 = (System.Single)v;
        }

        /// <summary>
        /// Boxes Y1 in the same way that get_X1_3 boxes X1.
        /// </summary>
        static object get_Y1_4(ref object o)
        {
            return ((Fish.Config.CfgLegendTask.Table)o).Y1;
        }

        /// <summary>
        /// Follows the same exact-type rule as set_X1_3, so pass 1f rather than 1 or 1.0.
        /// </summary>
        static void set_Y1_4(ref object o, object v)
        {
            ((Fish.Config.CfgLegendTask.Table)o).Y1 = (System.Single)v;
        }

        /// <summary>
        /// The box holds a copy, so later writes to XScale1 do not change a value already returned.
        /// </summary>
        static object get_XScale1_5(ref object o)
        {
            return ((Fish.Config.CfgLegendTask.Table)o).XScale1;
        }

        /// <summary>
        /// Only a boxed Single is accepted, and null also fails because it cannot unbox to a float.
        /// </summary>
        static void set_XScale1_5(ref object o, object v)
        {
            ((Fish.Config.CfgLegendTask.Table)o).XScale1 = (System.Single)v;
        }

        /// <summary>
        /// Returns YScale1 boxed as a Single.
        /// </summary>
        static object get_YScale1_6(ref object o)
        {
            return ((Fish.Config.CfgLegendTask.Table)o).YScale1;
        }

        /// <summary>
        /// Unboxes v into YScale1, which throws if v is not a boxed float.
        /// </summary>
        static void set_YScale1_6(ref object o, object v)
        {
            ((Fish.Config.CfgLegendTask.Table)o).YScale1 = (System.Single)v;
        }

        /// <summary>
        /// X2 is boxed on return in the same way as X1.
        /// </summary>
        static object get_X2_7(ref object o)
        {
            return ((Fish.Config.CfgLegendTask.Table)o).X2;
        }

        /// <summary>
        /// Stores v into X2, and v has to be a boxed Single.
        /// </summary>
        static void set_X2_7(ref object o, object v)
        {
            ((Fish.Config.CfgLegendTask.Table)o).X2 = (System.Single)v;
        }

        /// <summary>
        /// Returns Y2 as a freshly boxed float.
        /// </summary>
        static object get_Y2_8(ref object o)
        {
            return ((Fish.Config.CfgLegendTask.Table)o).Y2;
        }

        /// <summary>
        /// A boxed int or double passed as v makes this unboxing cast fail.
        /// </summary>
        static void set_Y2_8(ref object o, object v)
        {
            ((Fish.Config.CfgLegendTask.Table)o).Y2 = (System.Single)v;
        }

        /// <summary>
        /// Boxes XScale2, taking a snapshot of its current value.
        /// </summary>
        static object get_XScale2_9(ref object o)
        {
            return ((Fish.Config.CfgLegendTask.Table)o).XScale2;
        }

        /// <summary>
        /// Writes XScale2 only when v is a boxed float, and otherwise throws InvalidCastException.
        /// </summary>
        static void set_XScale2_9(ref object o, object v)
        {
            ((Fish.Config.CfgLegendTask.Table)o).XScale2 = (System.Single)v;
        }

        /// <summary>
        /// Returns YScale2 as a boxed Single.
        /// </summary>
        static object get_YScale2_10(ref object o)
        {
            return ((Fish.Config.CfgLegendTask.Table)o).YScale2;
        }

        /// <summary>
        /// Requires a boxed float, like the other seven float setters.
        /// </summary>
        static void set_YScale2_10(ref object o, object v)
        {
            ((Fish.Config.CfgLegendTask.Table)o).YScale2 = (System.Single)v;
        }

        /// <summary>
        /// Returns the CommingAtlas string reference without copying it.
        /// </summary>
        static object get_CommingAtlas_11(ref object o)
        {
            return ((Fish.Config.CfgLegendTask.Table)o).CommingAtlas;
        }
        /// <summary>
        /// Places the string through __mStack and returns the slot after __ret.
        /// </summary>
        static StackObject* CopyToStack_CommingAtlas_11(ref object o, ILIntepreter __intp, StackObject* __ret, AutoList __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgLegendTask.Table)o).CommingAtlas;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Accepts a string or null and throws for any other type.
        /// </summary>
        static void set_CommingAtlas_11(ref object o, object v)
        {
            ((Fish.Config.CfgLegendTask.Table)o).CommingAtlas = (System.String)v;
        }
        /// <summary>
        /// Takes the value at ptr_of_this_method as the new CommingAtlas.
        /// </summary>
        static StackObject* AssignFromStack_CommingAtlas_11(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, AutoList __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            Fish.Config.CfgLegendTask.Table instance_of_this_method = (Fish.Config.CfgLegendTask.Table)o;
            // ToObject plus CheckCLRTypes turns the slot into a CLR string, and null passes
            // through the cast.
            System.String @CommingAtlas = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            instance_of_this_method.CommingAtlas = CommingAtlas;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Returns the CommingIcon reference held by the Table in o.
        /// </summary>
        static object get_CommingIcon_12(ref object o)
        {
            return ((Fish.Config.CfgLegendTask.Table)o).CommingIcon;
        }
        /// <summary>
        /// Pushes CommingIcon as an object slot and returns the new stack top, one above __ret.
        /// </summary>
        static StackObject* CopyToStack_CommingIcon_12(ref object o, ILIntepreter __intp, StackObject* __ret, AutoList __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgLegendTask.Table)o).CommingIcon;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Casting v to string means a non-string argument throws, while null clears the field.
        /// </summary>
        static void set_CommingIcon_12(ref object o, object v)
        {
            ((Fish.Config.CfgLegendTask.Table)o).CommingIcon = (System.String)v;
        }
        /// <summary>
        /// Reads the replacement CommingIcon from the slot and returns the slot pointer unchanged.
        /// </summary>
        static StackObject* AssignFromStack_CommingIcon_12(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, AutoList __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            Fish.Config.CfgLegendTask.Table instance_of_this_method = (Fish.Config.CfgLegendTask.Table)o;
            // Goes through the same ToObject and CheckCLRTypes path as the other string fields
            // before the value is assigned.
            System.String @CommingIcon = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            instance_of_this_method.CommingIcon = CommingIcon;
            return ptr_of_this_method;
        }


    }
}
