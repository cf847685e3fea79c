/*
 * Gives interpreted code read and write access to the PrivilegeList field, a List<int>, of
 * Fish.Config.CfgVipPrivilege.Table. Register runs once on the AppDomain and installs a boxed
 * getter and setter. It also installs a stack pair that pushes the list reference onto the
 * interpreter stack or assigns it from a stack slot. Each handler casts its instance argument to
 * Table.
 */
using System.Reflection;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using ILRuntime.CLR.Utils;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Fish_Config_Binding_CfgVipPrivilege_Binding_Table_Binding
    {
        /// <summary>
        /// The field is looked up with declared-only flags, so it must be declared on Table itself.
        /// </summary>
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            FieldInfo field;
            System.Type type = typeof(global::Fish.Config.CfgVipPrivilege.Table);

            field = type.GetField("PrivilegeList", flag);
            app.RegisterCLRFieldGetter(field, get_PrivilegeList_0);
            app.RegisterCLRFieldSetter(field, set_PrivilegeList_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_PrivilegeList_0, AssignFromStack_PrivilegeList_0);
        }
        /// <summary>
        /// Returns the live List&lt;int&gt; held by the table, not a copy.
        /// </summary>
        static object get_PrivilegeList_0(ref object o)
        {
            return ((global::Fish.Config.CfgVipPrivilege.Table)o).PrivilegeList;
        }
        /// <summary>
        /// Pushes the list reference via the managed object list and returns the slot past it as
        /// the new stack top.
        /// </summary>
        static StackObject* CopyToStack_PrivilegeList_0(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var result_of_this_method = ((global::Fish.Config.CfgVipPrivilege.Table)o).PrivilegeList;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// Throws InvalidCastException unless v is a List&lt;int&gt; or null.
        /// </summary>
        static void set_PrivilegeList_0(ref object o, object v)
        {
            ((global::Fish.Config.CfgVipPrivilege.Table)o).PrivilegeList = (System.Collections.Generic.List<System.Int32>)v;
        }
        /// <summary>
        /// Reads the slot at ptr_of_this_method, converts it to List&lt;int&gt; and assigns it. It
        /// returns the same pointer, so the slot is not popped here.
        /// </summary>
        static StackObject* AssignFromStack_PrivilegeList_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Collections.Generic.List<System.Int32> @PrivilegeList = (System.Collections.Generic.List<System.Int32>)typeof(System.Collections.Generic.List<System.Int32>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgVipPrivilege.Table)o).PrivilegeList = @PrivilegeList;
            return ptr_of_this_method;
        }
    }
}
