/*
 * Lets interpreted script code read and write the Sprite array field sprites of Serialize.Sprites.
 * Register looks the field up once and registers two pairs of delegates. The getter/setter pair
 * works on boxed objects. The stack pair copies the array reference between the field and an
 * interpreter stack slot through __mStack. Only the reference moves, so an element changed from
 * script shows up in the component's array too.
 */
using System;
using System.Reflection;
using ILRuntime.Runtime;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Other;
using ILRuntime.Runtime.Generated;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Serialize_Sprites_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            FieldInfo field;
            Type type = typeof(global::Serialize.Sprites);

            field = type.GetField("sprites", flag);
            app.RegisterCLRFieldGetter(field, get_sprites_0);
            app.RegisterCLRFieldSetter(field, set_sprites_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_sprites_0, AssignFromStack_sprites_0);


        }

        static object get_sprites_0(ref object o)
        {
            return ((global::Serialize.Sprites)o).sprites;
        }

        /// <summary>
        /// PushObject puts the reference, null included, into __mStack and returns the pointer to
        /// the next free slot.
        /// </summary>
        static StackObject* CopyToStack_sprites_0(ref object o, ILIntepreter __intp, StackObject* __ret, UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Serialize.Sprites)o).sprites;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// A cast to Sprite[] accepts null; any other object type throws InvalidCastException.
        /// </summary>
        static void set_sprites_0(ref object o, object v)
        {
            ((global::Serialize.Sprites)o).sprites = (UnityEngine.Sprite[])v;
        }

        /// <summary>
        /// The slot's object passes through CheckCLRTypes for Sprite[] before the cast. The pointer
        /// comes back unchanged because assigning consumes no slot.
        /// </summary>
        static StackObject* AssignFromStack_sprites_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            UnityEngine.Sprite[] @sprites = (UnityEngine.Sprite[])typeof(UnityEngine.Sprite[]).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Serialize.Sprites)o).sprites = sprites;
            return ptr_of_this_method;
        }


    }
}
