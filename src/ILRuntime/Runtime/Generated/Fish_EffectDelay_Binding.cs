/*
 * Lets interpreted code read and write the float field delayTime of Fish.EffectDelay through a
 * boxed getter and setter registered with the ILRuntime AppDomain, together with stack copy and
 * assign handlers for the same field.
 */
using System;
using System.Reflection;

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class Fish_EffectDelay_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = System.Reflection.BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            FieldInfo field = typeof(global::Fish.EffectDelay).GetField("delayTime", flag);
            app.RegisterCLRFieldGetter(field, get_delayTime_0);
            app.RegisterCLRFieldSetter(field, set_delayTime_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_delayTime_0, AssignFromStack_delayTime_0);


        }

        static object get_delayTime_0(ref object o)
        {
            return ((global::Fish.EffectDelay)o).delayTime;
        }

        /// <summary>
        /// Unboxing requires a boxed float; a boxed double or int throws instead of converting.
        /// </summary>
        static void set_delayTime_0(ref object o, object v)
        {
            ((global::Fish.EffectDelay)o).delayTime = (System.Single)v;
        }


    }
}
