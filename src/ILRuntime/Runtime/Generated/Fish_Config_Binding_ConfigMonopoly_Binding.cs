/*
 * Exposes eight public fields of Fish.Config.ConfigMonopoly to the ILRuntime interpreter so that
 * interpreted code can read and write them without general reflection. Register looks each field
 * up by name and gives the AppDomain four static delegates for it. The getter and setter move the
 * value as a plain object reference. The CopyToStack and AssignFromStack pair moves it straight
 * between the field and the interpreter's stack. Every accessor casts its target to
 * ConfigMonopoly, touches exactly one field and keeps no state, so Register must run on the
 * AppDomain before these delegates can be used.
 */
namespace ILRuntime.Runtime.Generated
{
    using System;
    using System.Reflection;
    using ILRuntime.CLR.Utils;
    using ILRuntime.Other;
    using ILRuntime.Runtime.Intepreter;
    using ILRuntime.Runtime.Stack;

    /// <summary>
    /// The class is unsafe because the stack-binding methods take and return raw StackObject
    /// pointers into the interpreter's stack.
    /// </summary>
    unsafe internal class Fish_Config_Binding_ConfigMonopoly_Binding
    {
        /// <summary>
        /// Repeats the same three registration calls for each field, reusing the single field
        /// variable. The number at the end of each accessor name follows the order of registration,
        /// from 0 for level_title to 7 for gift_image.
        /// </summary>
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // Public with both Instance and Static lets GetField match a name however the field is
            // stored. DeclaredOnly limits the search to fields declared on ConfigMonopoly itself,
            // so an inherited field of the same name is not found and GetField returns null.
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            Type type = typeof(Fish.Config.ConfigMonopoly);
            FieldInfo field;
            // The name string must match the declared field name exactly, since these flags do not
            // include IgnoreCase; after a rename, GetField returns null for the old name.
            field = type.GetField("level_title", flag);
            // The getter and setter delegates exchange the value as an object reference and have
            // no access to the interpreter stack.
            app.RegisterCLRFieldGetter(field, get_level_title_0);
            app.RegisterCLRFieldSetter(field, set_level_title_0);
            // The binding pair works on the interpreter stack directly: the first delegate writes
            // the field's value into a stack slot, and the second reads a slot and stores it into
            // the field.
            app.RegisterCLRFieldBinding(field, CopyToStack_level_title_0, AssignFromStack_level_title_0);
            field = type.GetField("level_image", flag);
            app.RegisterCLRFieldGetter(field, get_level_image_1);
            app.RegisterCLRFieldSetter(field, set_level_image_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_level_image_1, AssignFromStack_level_image_1);
            field = type.GetField("level_item_title_image", flag);
            app.RegisterCLRFieldGetter(field, get_level_item_title_image_2);
            app.RegisterCLRFieldSetter(field, set_level_item_title_image_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_level_item_title_image_2, AssignFromStack_level_item_title_image_2);
            field = type.GetField("bg", flag);
            app.RegisterCLRFieldGetter(field, get_bg_3);
            app.RegisterCLRFieldSetter(field, set_bg_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_bg_3, AssignFromStack_bg_3);
            field = type.GetField("map", flag);
            app.RegisterCLRFieldGetter(field, get_map_4);
            app.RegisterCLRFieldSetter(field, set_map_4);
            app.RegisterCLRFieldBinding(field, CopyToStack_map_4, AssignFromStack_map_4);
            field = type.GetField("transfer_left_image", flag);
            app.RegisterCLRFieldGetter(field, get_transfer_left_image_5);
            app.RegisterCLRFieldSetter(field, set_transfer_left_image_5);
            app.RegisterCLRFieldBinding(field, CopyToStack_transfer_left_image_5, AssignFromStack_transfer_left_image_5);
            field = type.GetField("transfer_right_image", flag);
            app.RegisterCLRFieldGetter(field, get_transfer_right_image_6);
            app.RegisterCLRFieldSetter(field, set_transfer_right_image_6);
            app.RegisterCLRFieldBinding(field, CopyToStack_transfer_right_image_6, AssignFromStack_transfer_right_image_6);
            field = type.GetField("gift_image", flag);
            app.RegisterCLRFieldGetter(field, get_gift_image_7);
            app.RegisterCLRFieldSetter(field, set_gift_image_7);
            app.RegisterCLRFieldBinding(field, CopyToStack_gift_image_7, AssignFromStack_gift_image_7);
        }

        /// <summary>
        /// The cast throws InvalidCastException if o is not a ConfigMonopoly, and a null o throws
        /// NullReferenceException on the field access; every accessor below behaves the same way.
        /// </summary>
        static object get_level_title_0(ref object o)
        {
            return ((@Fish.Config.ConfigMonopoly)o).level_title;
        }

        /// <summary>
        /// Reads level_title from the target and hands it to ILIntepreter.PushObject at __ret,
        /// returning the pointer PushObject gives back so the interpreter continues from there.
        /// </summary>
        static StackObject* CopyToStack_level_title_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((@Fish.Config.ConfigMonopoly)o).level_title;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// A null v casts to a null string and is stored as is; a v that is not a string throws
        /// InvalidCastException before the field changes.
        /// </summary>
        static void set_level_title_0(ref object o, object v)
        {
            ((@Fish.Config.ConfigMonopoly)o).level_title = (System.String)v;
        }

        /// <summary>
        /// Turns the slot at ptr_of_this_method into an object with StackObject.ToObject, which
        /// needs the AppDomain and the managed stack to resolve it. It then passes the object
        /// through CheckCLRTypes for System.String before the cast and assignment.
        /// </summary>
        static StackObject* AssignFromStack_level_title_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // If the converted value is not a string, the cast throws InvalidCastException and
            // level_title keeps its old value.
            System.String @value = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((@Fish.Config.ConfigMonopoly)o).level_title = value;
            // Returns the same pointer it received, so this method does not move the stack
            // position itself.
            return ptr_of_this_method;
        }

        /// <summary>
        /// level_image follows the same pattern as level_title; its suffix 1 matches its place in
        /// Register.
        /// </summary>
        static object get_level_image_1(ref object o)
        {
            return ((@Fish.Config.ConfigMonopoly)o).level_image;
        }

        static StackObject* CopyToStack_level_image_1(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((@Fish.Config.ConfigMonopoly)o).level_image;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_level_image_1(ref object o, object v)
        {
            ((@Fish.Config.ConfigMonopoly)o).level_image = (System.String)v;
        }

        /// <summary>
        /// Same stack-to-field path as for level_title, writing level_image instead.
        /// </summary>
        static StackObject* AssignFromStack_level_image_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @value = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((@Fish.Config.ConfigMonopoly)o).level_image = value;
            return ptr_of_this_method;
        }
        /// <summary>
        /// Accessors for level_item_title_image, registered third. Each setter in this class stores
        /// a System.String, so these delegates do no unboxing or value-type conversion.
        /// </summary>
        static object get_level_item_title_image_2(ref object o)
        {
            return ((@Fish.Config.ConfigMonopoly)o).level_item_title_image;
        }

        static StackObject* CopyToStack_level_item_title_image_2(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((@Fish.Config.ConfigMonopoly)o).level_item_title_image;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_level_item_title_image_2(ref object o, object v)
        {
            ((@Fish.Config.ConfigMonopoly)o).level_item_title_image = (System.String)v;
        }
        /// <summary>
        /// A value on the stack that does not convert to a string throws at the cast, before
        /// level_item_title_image is written.
        /// </summary>
        static StackObject* AssignFromStack_level_item_title_image_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @value = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((@Fish.Config.ConfigMonopoly)o).level_item_title_image = value;
            return ptr_of_this_method;
        }
        /// <summary>
        /// Accessors for bg, suffix 3; they read and write only bg and leave every other field as
        /// it was.
        /// </summary>
        static object get_bg_3(ref object o)
        {
            return ((@Fish.Config.ConfigMonopoly)o).bg;
        }

        static StackObject* CopyToStack_bg_3(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((@Fish.Config.ConfigMonopoly)o).bg;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_bg_3(ref object o, object v)
        {
            ((@Fish.Config.ConfigMonopoly)o).bg = (System.String)v;
        }

        /// <summary>
        /// Reads the stack slot, converts it to System.String and stores it into bg, returning the
        /// incoming pointer unchanged.
        /// </summary>
        static StackObject* AssignFromStack_bg_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @value = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((@Fish.Config.ConfigMonopoly)o).bg = value;
            return ptr_of_this_method;
        }
        /// <summary>
        /// Accessors for map, suffix 4; like the others, the setter takes its value as a
        /// System.String.
        /// </summary>
        static object get_map_4(ref object o)
        {
            return ((@Fish.Config.ConfigMonopoly)o).map;
        }

        static StackObject* CopyToStack_map_4(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((@Fish.Config.ConfigMonopoly)o).map;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_map_4(ref object o, object v)
        {
            ((@Fish.Config.ConfigMonopoly)o).map = (System.String)v;
        }

        /// <summary>
        /// Same conversion through StackObject.ToObject and CheckCLRTypes as the other
        /// AssignFromStack methods, writing map.
        /// </summary>
        static StackObject* AssignFromStack_map_4(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @value = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((@Fish.Config.ConfigMonopoly)o).map = value;
            return ptr_of_this_method;
        }
        /// <summary>
        /// transfer_left_image, suffix 5, and transfer_right_image, suffix 6, are separate fields
        /// with separate delegates; writing one leaves the other untouched.
        /// </summary>
        static object get_transfer_left_image_5(ref object o)
        {
            return ((@Fish.Config.ConfigMonopoly)o).transfer_left_image;
        }

        static StackObject* CopyToStack_transfer_left_image_5(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((@Fish.Config.ConfigMonopoly)o).transfer_left_image;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_transfer_left_image_5(ref object o, object v)
        {
            ((@Fish.Config.ConfigMonopoly)o).transfer_left_image = (System.String)v;
        }

        /// <summary>
        /// Stores the converted stack value into transfer_left_image only.
        /// </summary>
        static StackObject* AssignFromStack_transfer_left_image_5(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @value = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((@Fish.Config.ConfigMonopoly)o).transfer_left_image = value;
            return ptr_of_this_method;
        }
        static object get_transfer_right_image_6(ref object o)
        {
            return ((@Fish.Config.ConfigMonopoly)o).transfer_right_image;
        }

        static StackObject* CopyToStack_transfer_right_image_6(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((@Fish.Config.ConfigMonopoly)o).transfer_right_image;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_transfer_right_image_6(ref object o, object v)
        {
            ((@Fish.Config.ConfigMonopoly)o).transfer_right_image = (System.String)v;
        }

        /// <summary>
        /// Stores the converted stack value into transfer_right_image only.
        /// </summary>
        static StackObject* AssignFromStack_transfer_right_image_6(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @value = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((@Fish.Config.ConfigMonopoly)o).transfer_right_image = value;
            return ptr_of_this_method;
        }
        /// <summary>
        /// Accessors for gift_image, suffix 7, the last field registered in Register.
        /// </summary>
        static object get_gift_image_7(ref object o)
        {
            return ((@Fish.Config.ConfigMonopoly)o).gift_image;
        }

        static StackObject* CopyToStack_gift_image_7(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((@Fish.Config.ConfigMonopoly)o).gift_image;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// As with the other setters, a null v clears gift_image and a non-string v throws
        /// InvalidCastException.
        /// </summary>
        static void set_gift_image_7(ref object o, object v)
        {
            ((@Fish.Config.ConfigMonopoly)o).gift_image = (System.String)v;
        }

        static StackObject* AssignFromStack_gift_image_7(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @value = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((@Fish.Config.ConfigMonopoly)o).gift_image = value;
            // Returns the pointer it was given, leaving any stack adjustment to the caller.
            return ptr_of_this_method;
        }
    }
}
