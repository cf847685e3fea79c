/*
 * Exposes two public fields of Fish.Config.ConfigSeries, seriesIcon and series, to the ILRuntime
 * interpreter. Register finds each field by name and registers an object getter and setter, plus a
 * pair of delegates that copy the value to and from the interpreter stack. None of the accessors
 * keep state.
 */
namespace ILRuntime.Runtime.Generated
{
    using System;
    using System.Reflection;
    using ILRuntime.CLR.Utils;
    using ILRuntime.Other;
    using ILRuntime.Runtime.Intepreter;
    using ILRuntime.Runtime.Stack;

    unsafe internal class Fish_Config_Binding_ConfigSeries_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly limits the lookup to fields declared on ConfigSeries, so an inherited
            // field of the same name is not found and GetField returns null.
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            Type type = typeof(Fish.Config.ConfigSeries);
            FieldInfo field;
            field = type.GetField("seriesIcon", flag);
            app.RegisterCLRFieldGetter(field, get_seriesIcon_0);
            app.RegisterCLRFieldSetter(field, set_seriesIcon_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_seriesIcon_0, AssignFromStack_seriesIcon_0);
            field = type.GetField("series", flag);
            app.RegisterCLRFieldGetter(field, get_series_1);
            app.RegisterCLRFieldSetter(field, set_series_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_series_1, AssignFromStack_series_1);
        }

        /// <summary>
        /// Suffix 0 marks seriesIcon as the first field registered; the cast on o throws if o is
        /// not a ConfigSeries.
        /// </summary>
        static object get_seriesIcon_0(ref object o)
        {
            return ((@Fish.Config.ConfigSeries)o).seriesIcon;
        }

        static StackObject* CopyToStack_seriesIcon_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((@Fish.Config.ConfigSeries)o).seriesIcon;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_seriesIcon_0(ref object o, object v)
        {
            ((@Fish.Config.ConfigSeries)o).seriesIcon = (System.String)v;
        }

        static StackObject* AssignFromStack_seriesIcon_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Reads the slot with StackObject.ToObject, passes the result through CheckCLRTypes
            // for System.String, then casts it; a value that is not a string throws before the
            // field is written.
            System.String @value = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((@Fish.Config.ConfigSeries)o).seriesIcon = value;
            return ptr_of_this_method;
        }

        static object get_series_1(ref object o)
        {
            return ((@Fish.Config.ConfigSeries)o).series;
        }

        static StackObject* CopyToStack_series_1(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((@Fish.Config.ConfigSeries)o).series;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// A null v is stored as null, and any non-string v throws InvalidCastException.
        /// </summary>
        static void set_series_1(ref object o, object v)
        {
            ((@Fish.Config.ConfigSeries)o).series = (System.String)v;
        }

        static StackObject* AssignFromStack_series_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @value = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((@Fish.Config.ConfigSeries)o).series = value;
            // Returns the incoming pointer, so this method leaves the stack position unchanged.
            return ptr_of_this_method;
        }
    }
}
