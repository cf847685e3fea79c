/*
 * Exposes the instance field showTime of Fish.WingProperty to the ILRuntime interpreter. Register
 * finds the public field and binds a getter and setter that work on boxed objects, plus
 * stack-level copy and assign handlers, so script code can read and write the field.
 */
using System;
using System.Reflection;
using System.Linq;


using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class Fish_WingProperty_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance;
            FieldInfo field;
            Type type = typeof(Fish.WingProperty);

            field = type.GetField("showTime", flag);
            app.RegisterCLRFieldGetter(field, get_showTime_0);
            app.RegisterCLRFieldSetter(field, set_showTime_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_showTime_0, AssignFromStack_showTime_0);


        }



        static object get_showTime_0(ref object o)
        {
            return ((Fish.WingProperty)o).showTime;
        }

        /// <summary>
        /// Unboxing with (System.Single) needs v to hold a boxed float; a boxed double or int
        /// throws InvalidCastException.
        /// </summary>
        static void set_showTime_0(ref object o, object v)
        {
            ((Fish.WingProperty)o).showTime = (System.Single)v;
        }


    }
}
