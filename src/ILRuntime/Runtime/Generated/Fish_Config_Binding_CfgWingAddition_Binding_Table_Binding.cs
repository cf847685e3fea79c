/*
 * Lets interpreted code read and write the PrivilegeList field on CfgWingAddition.Table instances
 * through direct CLR handlers rather than reflection. Register wires a getter, a setter and a
 * stack-binding pair for this one List<int> field.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using ILRuntime.CLR.Utils;
using ILRuntime.Other;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Fish_Config_Binding_CfgWingAddition_Binding_Table_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.DeclaredOnly;

            FieldInfo field;
            Type type = typeof(Fish.Config.CfgWingAddition.Table);

            field = type.GetField("PrivilegeList", flag);
            app.RegisterCLRFieldGetter(field, get_PrivilegeList_0);
            app.RegisterCLRFieldSetter(field, set_PrivilegeList_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_PrivilegeList_0, AssignFromStack_PrivilegeList_0);


        }



        /// <summary>
        /// Here o is the Table instance being accessed. Passing an object of another type makes the
        /// cast throw.
        /// </summary>
        static object get_PrivilegeList_0(ref object o)
        {
            return ((Fish.Config.CfgWingAddition.Table)o).PrivilegeList;
        }

        /// <summary>
        /// Stores the list reference in __mStack, points the __ret slot at it, and returns the slot
        /// after it.
        /// </summary>
        static StackObject* CopyToStack_PrivilegeList_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((Fish.Config.CfgWingAddition.Table)o).PrivilegeList;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Unlike AssignFromStack, this does no CheckCLRTypes conversion, so v must already be a
        /// List&lt;int&gt; or null.
        /// </summary>
        static void set_PrivilegeList_0(ref object o, object v)
        {
            ((Fish.Config.CfgWingAddition.Table)o).PrivilegeList = (System.Collections.Generic.List<System.Int32>)v;
        }
        static StackObject* AssignFromStack_PrivilegeList_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The slot is resolved to an object and converted to List<int> before it is assigned.
            // The returned pointer is the one passed in, so the stack is left for the interpreter
            // to adjust.
            System.Collections.Generic.List<System.Int32> @PrivilegeList = (System.Collections.Generic.List<System.Int32>)typeof(System.Collections.Generic.List<System.Int32>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.Config.CfgWingAddition.Table)o).PrivilegeList = @PrivilegeList;
            return ptr_of_this_method;
        }



    }
}
