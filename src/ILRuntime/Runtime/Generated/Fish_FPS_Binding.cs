/*
 * Registers the static float field fps2 of Fish.FPS with the ILRuntime AppDomain so that
 * interpreted code can read and write it through delegates rather than reflection.
 */
using System;
using System.Reflection;

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class Fish_FPS_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = System.Reflection.BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            FieldInfo field;
            Type type = typeof(global::Fish.FPS);

            field = type.GetField("fps2", flag);
            app.RegisterCLRFieldGetter(field, get_fps2_0);
            app.RegisterCLRFieldSetter(field, set_fps2_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_fps2_0, AssignFromStack_fps2_0);


        }



        /// <summary>
        /// fps2 is static, so the instance argument o is never read and may be null.
        /// </summary>
        static object get_fps2_0(ref object o)
        {
            return global::Fish.FPS.fps2;
        }

        /// <summary>
        /// The unboxing cast needs a boxed float; boxes of other numeric types throw.
        /// </summary>
        static void set_fps2_0(ref object o, object v)
        {
            global::Fish.FPS.fps2 = (System.Single)v;
        }


    }
}
