/*
 * Lets ILRuntime-interpreted code reach members of two host config types directly rather than
 * through general reflection. Each Register method finds a member by reflection and hands the
 * AppDomain delegates for it. Plain getters and setters work on boxed objects. The stack-level
 * copy and assign delegates move values between the interpreter's StackObject stack and its
 * managed object list. The static GetTable method is redirected to a handler that reads its
 * argument from the evaluation stack. Nothing is registered until Register is called with the
 * AppDomain.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class Fish_Config_Binding_CfgDragonWishBigIcon_Binding_Table_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // Public, Instance and Static together let one flag value find both instance and
            // static members, while DeclaredOnly limits lookups to members declared on the type
            // itself, not inherited ones.
            BindingFlags flag = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.DeclaredOnly;
            // Every field looked up below belongs to this nested Table type, so every accessor in
            // this class casts its object argument to Table.
            System.Type type = typeof(global::Fish.Config.CfgDragonWishBigIcon.Table);
            System.Reflection.FieldInfo field;
            // The single field variable is reused for each field; each block of three calls
            // registers a boxed getter, a boxed setter and a stack copy/assign pair for the field
            // just looked up.
            field = type.GetField("SmallIconName", flag);
            app.RegisterCLRFieldGetter(field, get_SmallIconName_0);
            app.RegisterCLRFieldSetter(field, set_SmallIconName_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_SmallIconName_0, AssignFromStack_SmallIconName_0);
            field = type.GetField("Dir", flag);
            app.RegisterCLRFieldGetter(field, get_Dir_1);
            app.RegisterCLRFieldSetter(field, set_Dir_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_Dir_1, AssignFromStack_Dir_1);
            field = type.GetField("IconName", flag);
            app.RegisterCLRFieldGetter(field, get_IconName_2);
            app.RegisterCLRFieldSetter(field, set_IconName_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_IconName_2, AssignFromStack_IconName_2);
            field = type.GetField("ScaleX", flag);
            app.RegisterCLRFieldGetter(field, get_ScaleX_3);
            app.RegisterCLRFieldSetter(field, set_ScaleX_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_ScaleX_3, AssignFromStack_ScaleX_3);
            field = type.GetField("ScaleY", flag);
            app.RegisterCLRFieldGetter(field, get_ScaleY_4);
            app.RegisterCLRFieldSetter(field, set_ScaleY_4);
            app.RegisterCLRFieldBinding(field, CopyToStack_ScaleY_4, AssignFromStack_ScaleY_4);
            field = type.GetField("OffsetX", flag);
            app.RegisterCLRFieldGetter(field, get_OffsetX_5);
            app.RegisterCLRFieldSetter(field, set_OffsetX_5);
            app.RegisterCLRFieldBinding(field, CopyToStack_OffsetX_5, AssignFromStack_OffsetX_5);
            field = type.GetField("OffsetY", flag);
            app.RegisterCLRFieldGetter(field, get_OffsetY_6);
            app.RegisterCLRFieldSetter(field, set_OffsetY_6);
            app.RegisterCLRFieldBinding(field, CopyToStack_OffsetY_6, AssignFromStack_OffsetY_6);



        }



        /// <summary>
        /// The instance arrives boxed as object by ref; the cast to Table throws
        /// InvalidCastException if the object is of another type.
        /// </summary>
        static object get_SmallIconName_0(ref object o)
        {
            return ((global::Fish.Config.CfgDragonWishBigIcon.Table)o).SmallIconName;
        }

        /// <summary>
        /// Reads the field and writes it into the slot at __ret through PushObject, returning the
        /// stack pointer that PushObject gives back.
        /// </summary>
        static StackObject* CopyToStack_SmallIconName_0(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgDragonWishBigIcon.Table)o).SmallIconName;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// The string cast accepts null, which stores null in the field; any non-string value
        /// throws InvalidCastException.
        /// </summary>
        static void set_SmallIconName_0(ref object o, object v)
        {
            ((global::Fish.Config.CfgDragonWishBigIcon.Table)o).SmallIconName = (System.String)v;
        }

        /// <summary>
        /// Converts the stack slot into a managed object with StackObject.ToObject and passes it
        /// through CheckCLRTypes for string before assigning it to the field.
        /// </summary>
        static StackObject* AssignFromStack_SmallIconName_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @SmallIconName = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgDragonWishBigIcon.Table)o).SmallIconName = @SmallIconName;
            // Returns the same pointer it was given, so this method does not itself move the stack
            // pointer.
            return ptr_of_this_method;
        }

        static object get_Dir_1(ref object o)
        {
            return ((global::Fish.Config.CfgDragonWishBigIcon.Table)o).Dir;
        }

        static StackObject* CopyToStack_Dir_1(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgDragonWishBigIcon.Table)o).Dir;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_Dir_1(ref object o, object v)
        {
            ((global::Fish.Config.CfgDragonWishBigIcon.Table)o).Dir = (System.String)v;
        }

        static StackObject* AssignFromStack_Dir_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @Dir = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgDragonWishBigIcon.Table)o).Dir = @Dir;
            return ptr_of_this_method;
        }

        static object get_IconName_2(ref object o)
        {
            return ((global::Fish.Config.CfgDragonWishBigIcon.Table)o).IconName;
        }

        static StackObject* CopyToStack_IconName_2(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.CfgDragonWishBigIcon.Table)o).IconName;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_IconName_2(ref object o, object v)
        {
            ((global::Fish.Config.CfgDragonWishBigIcon.Table)o).IconName = (System.String)v;
        }

        static StackObject* AssignFromStack_IconName_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @IconName = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.CfgDragonWishBigIcon.Table)o).IconName = @IconName;
            return ptr_of_this_method;
        }

        /// <summary>
        /// ScaleX is a float, so the getter returns it boxed as a Single.
        /// </summary>
        static object get_ScaleX_3(ref object o)
        {
            return ((global::Fish.Config.CfgDragonWishBigIcon.Table)o).ScaleX;
        }

        /// <summary>
        /// This is an unboxing cast, so v must be a boxed float exactly; a boxed double 1.0 or a
        /// boxed int 1 throws InvalidCastException rather than converting.
        /// </summary>
        static void set_ScaleX_3(ref object o, object v)
        {
            ((global::Fish.Config.CfgDragonWishBigIcon.Table)o).ScaleX = (System.Single)v;
        }

        /// <summary>
        /// Same shape as the ScaleX accessors, applied to ScaleY.
        /// </summary>
        static object get_ScaleY_4(ref object o)
        {
            return ((global::Fish.Config.CfgDragonWishBigIcon.Table)o).ScaleY;
        }

        static void set_ScaleY_4(ref object o, object v)
        {
            ((global::Fish.Config.CfgDragonWishBigIcon.Table)o).ScaleY = (System.Single)v;
        }

        /// <summary>
        /// Same shape as the ScaleX accessors, applied to OffsetX.
        /// </summary>
        static object get_OffsetX_5(ref object o)
        {
            return ((global::Fish.Config.CfgDragonWishBigIcon.Table)o).OffsetX;
        }

        static void set_OffsetX_5(ref object o, object v)
        {
            ((global::Fish.Config.CfgDragonWishBigIcon.Table)o).OffsetX = (System.Single)v;
        }

        /// <summary>
        /// Same shape as the ScaleX accessors, applied to OffsetY.
        /// </summary>
        static object get_OffsetY_6(ref object o)
        {
            return ((global::Fish.Config.CfgDragonWishBigIcon.Table)o).OffsetY;
        }

        static void set_OffsetY_6(ref object o, object v)
        {
            ((global::Fish.Config.CfgDragonWishBigIcon.Table)o).OffsetY = (System.Single)v;
        }



    }
}
namespace ILRuntime.Runtime.Generated
{
    /// <summary>
    /// Binds the static members of CfgDragonWish: the GetTable(int) method and the static _tables
    /// list.
    /// </summary>
    unsafe class Fish_Config_Binding_CfgDragonWish_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.DeclaredOnly;
            System.Type[] args;
            Type type = typeof(global::Fish.Config.CfgDragonWish);
            // The parameter-type array selects the GetTable overload whose only parameter is an
            // int.
            args = new Type[]{typeof(System.Int32)};
            MethodBase method = type.GetMethod("GetTable", flag, null, args, null);
            // After redirection, interpreted calls to GetTable run GetTable_0 against the
            // interpreter stack instead of a reflective invoke.
            app.RegisterCLRMethodRedirection(method, GetTable_0);
            System.Reflection.FieldInfo field;
            // _tables is static, so its accessors below ignore the object they are passed.
            field = type.GetField("_tables", flag);
            app.RegisterCLRFieldGetter(field, get__tables_0);
            app.RegisterCLRFieldSetter(field, set__tables_0);
            app.RegisterCLRFieldBinding(field, CopyToStack__tables_0, AssignFromStack__tables_0);


        }


        /// <summary>
        /// The single int argument sits one slot below __esp, and __ret points at that same slot,
        /// so the result overwrites the argument. For example, for GetTable(5) the slot at __esp
        /// minus 1 holds Value 5, and the returned Table is pushed into that slot.
        /// </summary>
        static StackObject* GetTable_0(ILIntepreter __intp, StackObject* __esp, ILRuntime.Other.UncheckedList<object> __mStack, ILRuntime.CLR.Method.CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // An int is read straight from the slot's Value field, with no ToObject conversion or
            // object-list lookup.
            System.Int32 @id = ptr_of_this_method->Value;

            // Static call, so no instance is taken from the stack; isNewObj and __method are not
            // used.
            var result_of_this_method = global::Fish.Config.CfgDragonWish.GetTable(@id);

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }


        /// <summary>
        /// Reads the static list; o plays no part in the result.
        /// </summary>
        static object get__tables_0(ref object o)
        {
            return global::Fish.Config.CfgDragonWish._tables;
        }

        static StackObject* CopyToStack__tables_0(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = global::Fish.Config.CfgDragonWish._tables;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set__tables_0(ref object o, object v)
        {
            // The cast accepts null, which clears the static list; any object that is not a List
            // of CfgDragonWish.Table throws InvalidCastException.
            global::Fish.Config.CfgDragonWish._tables = (System.Collections.Generic.List<global::Fish.Config.CfgDragonWish.Table>)v;
        }

        static StackObject* AssignFromStack__tables_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The slot is converted with ToObject and checked against the list type with
            // CheckCLRTypes before the static field is replaced.
            System.Collections.Generic.List<global::Fish.Config.CfgDragonWish.Table> @_tables = (System.Collections.Generic.List<global::Fish.Config.CfgDragonWish.Table>)typeof(System.Collections.Generic.List<global::Fish.Config.CfgDragonWish.Table>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            global::Fish.Config.CfgDragonWish._tables = @_tables;
            // Returns the pointer unchanged, as in the instance-field assign methods above.
            return ptr_of_this_method;
        }



    }
}
