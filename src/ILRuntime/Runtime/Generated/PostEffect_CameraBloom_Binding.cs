/*
 * Lets interpreted code read and write four float fields of PostEffect.CameraBloom. Register looks
 * up each field once by reflection. It then gives the AppDomain a getter, a setter and a
 * stack-binding pair for that field. The getters box the field value into object, and the setters
 * unbox it with a direct cast.
 */
using System;
using System.Reflection;

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class PostEffect_CameraBloom_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // Public together with DeclaredOnly means an inherited or non-public field is not
            // found, and GetField then returns null.
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            Type type = typeof(global::PostEffect.CameraBloom);
            FieldInfo field;
            // The FieldInfo is captured inside the call so the setter and binding lines below
            // reuse it, which means each field's getter line has to come first.
            app.RegisterCLRFieldGetter(field = type.GetField("blurSize", flag), get_blurSize_0);
            app.RegisterCLRFieldSetter(field, set_blurSize_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_blurSize_0, AssignFromStack_blurSize_0);
            app.RegisterCLRFieldGetter(field = type.GetField("softKnee", flag), get_softKnee_1);
            app.RegisterCLRFieldSetter(field, set_softKnee_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_softKnee_1, AssignFromStack_softKnee_1);
            app.RegisterCLRFieldGetter(field = type.GetField("threshold", flag), get_threshold_2);
            app.RegisterCLRFieldSetter(field, set_threshold_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_threshold_2, AssignFromStack_threshold_2);
            app.RegisterCLRFieldGetter(field = type.GetField("intensity", flag), get_intensity_3);
            app.RegisterCLRFieldSetter(field, set_intensity_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_intensity_3, AssignFromStack_intensity_3);
        }
        static object get_blurSize_0(ref object o)
        {
            return ((global::PostEffect.CameraBloom)o).blurSize;
        }
        /// <summary>
        /// The unboxing cast needs v to be a boxed float exactly: a boxed double such as 0.5d, or a
        /// boxed int, throws InvalidCastException instead of converting.
        /// </summary>
        static void set_blurSize_0(ref object o, object v)
        {
            ((global::PostEffect.CameraBloom)o).blurSize = (System.Single)v;
        }
        static object get_softKnee_1(ref object o)
        {
            return ((global::PostEffect.CameraBloom)o).softKnee;
        }
        static void set_softKnee_1(ref object o, object v)
        {
            ((global::PostEffect.CameraBloom)o).softKnee = (System.Single)v;
        }
        static object get_threshold_2(ref object o)
        {
            return ((global::PostEffect.CameraBloom)o).threshold;
        }
        static void set_threshold_2(ref object o, object v)
        {
            ((global::PostEffect.CameraBloom)o).threshold = (System.Single)v;
        }
        static object get_intensity_3(ref object o)
        {
            return ((global::PostEffect.CameraBloom)o).intensity;
        }
        static void set_intensity_3(ref object o, object v)
        {
            ((global::PostEffect.CameraBloom)o).intensity = (System.Single)v;
        }
    }
}
