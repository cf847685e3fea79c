/*
 * Gives the interpreter direct access to four public fields of CfgCollectHall.CollectHallTable:
 * the strings AtlasName, SpriteName and Name, and the float Scale. Register looks up each field
 * with the same binding flags and installs a getter and a setter that take the instance as object.
 * For the three string fields it also installs copy-to-stack and assign-from-stack handlers that
 * work on interpreter stack slots. Scale is registered with only the getter and setter. The
 * numeric suffix _0 to _3 on each handler pairs it with one field in registration order.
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
namespace ILRuntime.Runtime.Generated
{
    unsafe partial class Fish_Config_Binding_CfgCollectHall_Binding_CollectHallTable_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // Only public members declared directly on CollectHallTable are found; inherited
            // fields are not.
            BindingFlags flag = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public;
            FieldInfo field;
            Type[] args;
            Type type = typeof(Fish.Config.CfgCollectHall.CollectHallTable);
            // GetField returns null if no public field with this exact name exists, and that value
            // is then passed to all three registrations.
            field = type.GetField("AtlasName", flag);
            app.RegisterCLRFieldGetter(field, get_AtlasName_0);
            app.RegisterCLRFieldSetter(field, set_AtlasName_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_AtlasName_0, AssignFromStack_AtlasName_0);
            field = type.GetField("SpriteName", flag);
            app.RegisterCLRFieldGetter(field, get_SpriteName_1);
            app.RegisterCLRFieldSetter(field, set_SpriteName_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_SpriteName_1, AssignFromStack_SpriteName_1);
            field = type.GetField("Scale", flag);
            app.RegisterCLRFieldGetter(field, get_Scale_2);
            app.RegisterCLRFieldSetter(field, set_Scale_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_Scale_2, AssignFromStack_Scale_2);
            field = type.GetField("Name", flag);
            app.RegisterCLRFieldGetter(field, get_Name_3);
            app.RegisterCLRFieldSetter(field, set_Name_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_Name_3, AssignFromStack_Name_3);


        }


        static object get_AtlasName_0(ref object o)
        {
            // The string reference is returned as it is; a null field comes back as null.
            return ((Fish.Config.CfgCollectHall.CollectHallTable)o).AtlasName;
        }

        static StackObject* CopyToStack_AtlasName_0(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgCollectHall.CollectHallTable)o).AtlasName;
            // PushObject places the string reference in the result slot through __mStack and
            // returns the slot pointer that follows it.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_AtlasName_0(ref object o, object v)
        {
            ((Fish.Config.CfgCollectHall.CollectHallTable)o).AtlasName = (System.String)v;
        }

        static StackObject* AssignFromStack_AtlasName_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // ToObject reads the slot at ptr_of_this_method as an object, and CheckCLRTypes
            // converts it to string before the cast.
            System.String @AtlasName = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.Config.CfgCollectHall.CollectHallTable)o).AtlasName = @AtlasName;
            // Returning the pointer it was given leaves the interpreter's stack position unchanged
            // after the store.
            return ptr_of_this_method;
        }

        static object get_SpriteName_1(ref object o)
        {
            // Same pattern as AtlasName, applied to SpriteName.
            return ((Fish.Config.CfgCollectHall.CollectHallTable)o).SpriteName;
        }

        static StackObject* CopyToStack_SpriteName_1(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgCollectHall.CollectHallTable)o).SpriteName;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_SpriteName_1(ref object o, object v)
        {
            ((Fish.Config.CfgCollectHall.CollectHallTable)o).SpriteName = (System.String)v;
        }

        static StackObject* AssignFromStack_SpriteName_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Like AtlasName, the stack value is converted to string before it is stored into
            // SpriteName.
            System.String @SpriteName = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.Config.CfgCollectHall.CollectHallTable)o).SpriteName = @SpriteName;
            return ptr_of_this_method;
        }

        static object get_Scale_2(ref object o)
        {
            // Scale is a float, so reading it through this getter returns a newly boxed value on
            // each call.
            return ((Fish.Config.CfgCollectHall.CollectHallTable)o).Scale;
        }

        static void set_Scale_2(ref object o, object v)
        {
            ((Fish.Config.CfgCollectHall.CollectHallTable)o).Scale = (System.Single)v;
        }

        static object get_Name_3(ref object o)
        {
            return ((Fish.Config.CfgCollectHall.CollectHallTable)o).Name;
        }

        static StackObject* CopyToStack_Name_3(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgCollectHall.CollectHallTable)o).Name;
            // Pushes the Name reference into the result slot, as is done for the other string
            // fields.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_Name_3(ref object o, object v)
        {
            ((Fish.Config.CfgCollectHall.CollectHallTable)o).Name = (System.String)v;
        }

        static StackObject* AssignFromStack_Name_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // CheckCLRTypes turns the stack value into a CLR string, which is then written to
            // Name.
            System.String @Name = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.Config.CfgCollectHall.CollectHallTable)o).Name = @Name;
            return ptr_of_this_method;
        }




    }
}
