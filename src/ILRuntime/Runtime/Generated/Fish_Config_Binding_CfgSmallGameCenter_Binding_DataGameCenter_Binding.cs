/*
 * Lets interpreted script code read and write the fields of DataGameCenter through delegates
 * registered with the ILRuntime AppDomain. Register finds each field by name with reflection. It
 * then hands the AppDomain a boxed getter and setter, plus a pair of accessors that work directly
 * on the interpreter's stack. Every accessor casts the incoming instance o to DataGameCenter, so a
 * different object throws InvalidCastException. The setters also need the value in exactly the
 * field's own type.
 */
using System;
using System.Reflection;
using System.Linq;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using ILRuntime.CLR.Utils;
using ILRuntime.Other;

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class Fish_Config_Binding_CfgSmallGameCenter_Binding_DataGameCenter_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // Combining Public, NonPublic, Instance and Static lets GetField find a field whatever
            // its visibility. DeclaredOnly limits the search to members declared on DataGameCenter
            // itself, so an inherited field would come back null.
            BindingFlags flag = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            FieldInfo field;
            Type[] args;
            // This one Type handle is reused for all seven field lookups below.
            Type type = typeof(global::Fish.Config.CfgSmallGameCenter.DataGameCenter);

            // The field local is overwritten at the start of each block, so every lookup must be
            // registered before the next GetField replaces it.
            field = type.GetField("videoName", flag);
            app.RegisterCLRFieldGetter(field, get_videoName_0);
            app.RegisterCLRFieldSetter(field, set_videoName_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_videoName_0, AssignFromStack_videoName_0);
            field = type.GetField("delayTime", flag);
            app.RegisterCLRFieldGetter(field, get_delayTime_1);
            app.RegisterCLRFieldSetter(field, set_delayTime_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_delayTime_1, AssignFromStack_delayTime_1);
            field = type.GetField("posX", flag);
            app.RegisterCLRFieldGetter(field, get_posX_2);
            app.RegisterCLRFieldSetter(field, set_posX_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_posX_2, AssignFromStack_posX_2);
            field = type.GetField("posY", flag);
            app.RegisterCLRFieldGetter(field, get_posY_3);
            app.RegisterCLRFieldSetter(field, set_posY_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_posY_3, AssignFromStack_posY_3);
            field = type.GetField("posZ", flag);
            app.RegisterCLRFieldGetter(field, get_posZ_4);
            app.RegisterCLRFieldSetter(field, set_posZ_4);
            app.RegisterCLRFieldBinding(field, CopyToStack_posZ_4, AssignFromStack_posZ_4);
            field = type.GetField("name", flag);
            app.RegisterCLRFieldGetter(field, get_name_5);
            app.RegisterCLRFieldSetter(field, set_name_5);
            app.RegisterCLRFieldBinding(field, CopyToStack_name_5, AssignFromStack_name_5);
            field = type.GetField("score", flag);
            app.RegisterCLRFieldGetter(field, get_score_6);
            app.RegisterCLRFieldSetter(field, set_score_6);
            app.RegisterCLRFieldBinding(field, CopyToStack_score_6, AssignFromStack_score_6);


        }



        /// <summary>
        /// Returns the string reference held by the instance, or null if none is set.
        /// </summary>
        static object get_videoName_0(ref object o)
        {
            return ((global::Fish.Config.CfgSmallGameCenter.DataGameCenter)o).videoName;
        }
        /// <summary>
        /// Reads videoName and writes it onto the interpreter stack at __ret through PushObject,
        /// returning the pointer PushObject hands back.
        /// </summary>
        static StackObject* CopyToStack_videoName_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgSmallGameCenter.DataGameCenter)o).videoName;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// v must be a string or null; any other object makes the cast throw.
        /// </summary>
        static void set_videoName_0(ref object o, object v)
        {
            ((global::Fish.Config.CfgSmallGameCenter.DataGameCenter)o).videoName = (System.String)v;
        }
        /// <summary>
        /// Turns the stack slot at ptr_of_this_method into an object, runs it through CheckCLRTypes
        /// for a string target and stores it. The pointer comes back unchanged.
        /// </summary>
        static StackObject* AssignFromStack_videoName_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @videoName = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, (ILRuntime.Runtime.Enviorment.AppDomain)__domain, __mStack));
            ((global::Fish.Config.CfgSmallGameCenter.DataGameCenter)o).videoName = @videoName;
            return ptr_of_this_method;
        }
        /// <summary>
        /// The float is boxed on return, so each call yields a freshly boxed Single.
        /// </summary>
        static object get_delayTime_1(ref object o)
        {
            return ((global::Fish.Config.CfgSmallGameCenter.DataGameCenter)o).delayTime;
        }
        /// <summary>
        /// Unboxing needs an exact type match, so v must be a boxed Single. A boxed double 1.5 or a
        /// boxed int 3 throws InvalidCastException instead of converting.
        /// </summary>
        static void set_delayTime_1(ref object o, object v)
        {
            ((global::Fish.Config.CfgSmallGameCenter.DataGameCenter)o).delayTime = (System.Single)v;
        }
        /// <summary>
        /// Same boxed pattern as delayTime, applied to the first of the three position components.
        /// </summary>
        static object get_posX_2(ref object o)
        {
            return ((global::Fish.Config.CfgSmallGameCenter.DataGameCenter)o).posX;
        }
        /// <summary>
        /// As with delayTime, only a boxed Single is accepted here, not a boxed double or int.
        /// </summary>
        static void set_posX_2(ref object o, object v)
        {
            ((global::Fish.Config.CfgSmallGameCenter.DataGameCenter)o).posX = (System.Single)v;
        }
        static object get_posY_3(ref object o)
        {
            return ((global::Fish.Config.CfgSmallGameCenter.DataGameCenter)o).posY;
        }
        /// <summary>
        /// posY follows the same exact-unboxing rule as posX.
        /// </summary>
        static void set_posY_3(ref object o, object v)
        {
            ((global::Fish.Config.CfgSmallGameCenter.DataGameCenter)o).posY = (System.Single)v;
        }
        static object get_posZ_4(ref object o)
        {
            return ((global::Fish.Config.CfgSmallGameCenter.DataGameCenter)o).posZ;
        }
        /// <summary>
        /// posZ follows the same exact-unboxing rule as posX.
        /// </summary>
        static void set_posZ_4(ref object o, object v)
        {
            ((global::Fish.Config.CfgSmallGameCenter.DataGameCenter)o).posZ = (System.Single)v;
        }
        static object get_name_5(ref object o)
        {
            return ((global::Fish.Config.CfgSmallGameCenter.DataGameCenter)o).name;
        }
        /// <summary>
        /// Same stack push as CopyToStack_videoName_0, but for the name field.
        /// </summary>
        static StackObject* CopyToStack_name_5(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgSmallGameCenter.DataGameCenter)o).name;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_name_5(ref object o, object v)
        {
            ((global::Fish.Config.CfgSmallGameCenter.DataGameCenter)o).name = (System.String)v;
        }
        /// <summary>
        /// Converts the stack value to a string as in AssignFromStack_videoName_0 and writes it to
        /// name, leaving the pointer where it was.
        /// </summary>
        static StackObject* AssignFromStack_name_5(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @name = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, (ILRuntime.Runtime.Enviorment.AppDomain)__domain, __mStack));
            ((global::Fish.Config.CfgSmallGameCenter.DataGameCenter)o).name = @name;
            return ptr_of_this_method;
        }
        /// <summary>
        /// The long is returned boxed as an Int64.
        /// </summary>
        static object get_score_6(ref object o)
        {
            return ((global::Fish.Config.CfgSmallGameCenter.DataGameCenter)o).score;
        }
        /// <summary>
        /// v must be a boxed long. A boxed int 100 fails to unbox here even though the value would
        /// fit, because unboxing never widens.
        /// </summary>
        static void set_score_6(ref object o, object v)
        {
            ((global::Fish.Config.CfgSmallGameCenter.DataGameCenter)o).score = (System.Int64)v;
        }


    }
}
