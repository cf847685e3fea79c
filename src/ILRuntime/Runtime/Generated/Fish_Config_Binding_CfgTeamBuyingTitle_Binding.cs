/*
 * Bridges interpreted ILRuntime code to the compiled config classes CfgTeamBuyingTitle, its nested
 * Table, and CfgUpdateGift, so scripts reach them without reflective invocation. Each Register
 * call looks up members by reflection and hands the AppDomain a delegate to call in their place.
 * Method wrappers read arguments from the interpreter stack below __esp, call the real static
 * method, and write any result into the slot where the first argument sat. Field members come in
 * pairs: getter/setter delegates work on boxed objects, while CopyToStack/AssignFromStack
 * delegates move values straight between the field and a stack slot.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Linq.Expressions;
using ILRuntime.Runtime;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Other;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using ILRuntime.Runtime.Generated;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Fish_Config_Binding_CfgTeamBuyingTitle_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly together with Public limits lookups to public members declared on the
            // type itself, so inherited or non-public members are not matched.
            BindingFlags flag = BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance | BindingFlags.DeclaredOnly;
            MethodBase method;
            FieldInfo field;
            Type[] args;
            Type type = typeof(CfgTeamBuyingTitle);
            // GetMethod matches the overload by this exact parameter list, so an empty array
            // selects the parameterless overload.
            args = new Type[]{};
            method = type.GetMethod("LoadData", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, LoadData_0);
            args = new Type[]{typeof(System.Int32)};
            method = type.GetMethod("GetTable", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetTable_1);
            args = new Type[]{};
            method = type.GetMethod("GetMaxForBonus", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetMaxForBonus_2);
            args = new Type[]{};
            method = type.GetMethod("GetRandomTitle", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetRandomTitle_3);

            // Static fields are bound like instance fields; the wrappers ignore the object
            // argument for them.
            field = type.GetField("_tables", flag);
            app.RegisterCLRFieldGetter(field, get__tables_0);
            app.RegisterCLRFieldSetter(field, set__tables_0);
            app.RegisterCLRFieldBinding(field, CopyToStack__tables_0, AssignFromStack__tables_0);


        }


        static StackObject* LoadData_0(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // With zero arguments the return slot is the current stack top.
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);


            // LoadData returns void, so nothing is written and the stack pointer comes back
            // unchanged.
            CfgTeamBuyingTitle.LoadData();
            return __ret;
        }

        static StackObject* GetTable_1(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // One argument means the result reuses that argument's slot: if __esp is slot n, the
            // id sits at n-1 and the result is written to n-1, leaving n as the new top.
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // An int is stored inline in the slot's Value, so it is read directly and nothing
            // needs freeing.
            System.Int32 @id = (int)ptr_of_this_method->Value;

            var result_of_this_method = CfgTeamBuyingTitle.GetTable(@id);

            // PushObject stores the reference result through __mStack and returns the pointer just
            // past the written slot.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static StackObject* GetMaxForBonus_2(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);


            var result_of_this_method = CfgTeamBuyingTitle.GetMaxForBonus();

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static StackObject* GetRandomTitle_3(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);


            var result_of_this_method = CfgTeamBuyingTitle.GetRandomTitle();

            // An int result is written inline by tagging the slot as Integer and storing the
            // value, then moving one slot up instead of going through PushObject.
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        /// <summary>
        /// Reads the static list, so the object reference passed in is not used.
        /// </summary>
        static object get__tables_0(ref object o)
        {
            return CfgTeamBuyingTitle._tables;
        }
        static StackObject* CopyToStack__tables_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            // Pushes the current list reference onto the interpreter stack at __ret, for direct
            // field loads.
            var result_of_this_method = CfgTeamBuyingTitle._tables;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set__tables_0(ref object o, object v)
        {
            // A direct cast, so a value of any other type throws InvalidCastException, while null
            // is stored as is.
            CfgTeamBuyingTitle._tables = (System.Collections.Generic.List<CfgTeamBuyingTitle.Table>)v;
        }
        static StackObject* AssignFromStack__tables_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // CheckCLRTypes turns the interpreter's stack representation into the CLR list type
            // before the cast, so a value created by script code can be assigned.
            CfgTeamBuyingTitle._tables = (System.Collections.Generic.List<CfgTeamBuyingTitle.Table>)typeof(System.Collections.Generic.List<CfgTeamBuyingTitle.Table>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            // The same slot pointer is returned, so the stack position is left for the interpreter
            // to manage.
            return ptr_of_this_method;
        }



    }
}
namespace ILRuntime.Runtime.Generated
{
    unsafe partial class Fish_Config_Binding_CfgTeamBuyingTitle_Binding_Table_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // Table members are instance fields, so every delegate here casts its object argument
            // to CfgTeamBuyingTitle.Table before touching the field.
            BindingFlags flag = BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance | BindingFlags.DeclaredOnly;
            FieldInfo field;
            Type type = typeof(CfgTeamBuyingTitle.Table);

            field = type.GetField("TeamTitleName", flag);
            app.RegisterCLRFieldGetter(field, get_TeamTitleName_0);
            app.RegisterCLRFieldSetter(field, set_TeamTitleName_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_TeamTitleName_0, AssignFromStack_TeamTitleName_0);

            field = type.GetField("TeamBonus", flag);
            app.RegisterCLRFieldGetter(field, get_TeamBonus_1);
            app.RegisterCLRFieldSetter(field, set_TeamBonus_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_TeamBonus_1, AssignFromStack_TeamBonus_1);


        }



        static object get_TeamTitleName_0(ref object o)
        {
            // The cast throws InvalidCastException if o is not a Table.
            return ((CfgTeamBuyingTitle.Table)o).TeamTitleName;
        }
        static StackObject* CopyToStack_TeamTitleName_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            // The string reference is pushed through __mStack, as with other object results.
            var result_of_this_method = ((CfgTeamBuyingTitle.Table)o).TeamTitleName;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_TeamTitleName_0(ref object o, object v)
        {
            ((CfgTeamBuyingTitle.Table)o).TeamTitleName = (System.String)v;
        }
        static StackObject* AssignFromStack_TeamTitleName_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The string slot holds a reference in __mStack, so it is converted through ToObject
            // and CheckCLRTypes rather than read from Value.
            System.String @TeamTitleName = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((CfgTeamBuyingTitle.Table)o).TeamTitleName = @TeamTitleName;
            return ptr_of_this_method;
        }

        static object get_TeamBonus_1(ref object o)
        {
            // Returning the float as object boxes it.
            return ((CfgTeamBuyingTitle.Table)o).TeamBonus;
        }
        /// <summary>
        /// Unboxing to Single needs a boxed float exactly; a boxed double or int throws
        /// InvalidCastException.
        /// </summary>
        static void set_TeamBonus_1(ref object o, object v)
        {
            ((CfgTeamBuyingTitle.Table)o).TeamBonus = (System.Single)v;
        }


    }
}
namespace ILRuntime.Runtime.Generated
{
    unsafe class Fish_Config_Binding_CfgUpdateGift_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance | BindingFlags.DeclaredOnly;
            MethodBase method;
            FieldInfo field;
            Type[] args;
            // Same pattern as the CfgTeamBuyingTitle binding, applied to CfgUpdateGift with one
            // string-keyed lookup and one static list field.
            Type type = typeof(CfgUpdateGift);
            args = new Type[]{};
            method = type.GetMethod("LoadData", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, LoadData_0);
            args = new Type[]{typeof(System.String)};
            method = type.GetMethod("GetUpdateGiftTable", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetUpdateGiftTable_1);

            field = type.GetField("_updateGiftTables", flag);
            app.RegisterCLRFieldGetter(field, get__updateGiftTables_0);
            app.RegisterCLRFieldSetter(field, set__updateGiftTables_0);
            app.RegisterCLRFieldBinding(field, CopyToStack__updateGiftTables_0, AssignFromStack__updateGiftTables_0);


        }


        static StackObject* LoadData_0(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // No arguments, so LoadData leaves the stack pointer as it was.
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);


            CfgUpdateGift.LoadData();
            return __ret;
        }

        static StackObject* GetUpdateGiftTable_1(ILIntepreter __intp, StackObject* __esp, UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // The single string argument's slot also serves as the return slot for the lookup
            // result.
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // Reference arguments live in __mStack, so the string is fetched through ToObject
            // instead of the slot's inline value.
            System.String type = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            // Freeing the argument slot after reading releases its managed reference before
            // PushObject writes the result into the same slot.
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = CfgUpdateGift.GetUpdateGiftTable(type);

            // The returned table object is pushed as a reference; a null result is pushed as is.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static object get__updateGiftTables_0(ref object o)
        {
            return CfgUpdateGift._updateGiftTables;
        }
        static StackObject* CopyToStack__updateGiftTables_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            // Copies the current list reference onto the stack at __ret without cloning it.
            var result_of_this_method = CfgUpdateGift._updateGiftTables;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set__updateGiftTables_0(ref object o, object v)
        {
            // Replaces the static list with the given one; a value of another type throws
            // InvalidCastException.
            CfgUpdateGift._updateGiftTables = (System.Collections.Generic.List<CfgUpdateGift.UpdateGiftTable>)v;
        }
        static StackObject* AssignFromStack__updateGiftTables_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Converts the stack value to the list type through CheckCLRTypes before storing it in
            // the static field.
            CfgUpdateGift._updateGiftTables = (System.Collections.Generic.List<CfgUpdateGift.UpdateGiftTable>)typeof(System.Collections.Generic.List<CfgUpdateGift.UpdateGiftTable>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            return ptr_of_this_method;
        }



    }
}
