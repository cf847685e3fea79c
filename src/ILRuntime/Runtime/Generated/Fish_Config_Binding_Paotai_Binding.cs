/*
 * Gives interpreted scripts native access to the two string fields of Fish.Config.Paotai,
 * fury_audio and fire_audio. Register looks each field up by name and registers two routes for it:
 * a boxed getter and setter, and a stack copy/assign pair. Both fields are strings, so the stack
 * pair moves them as references through __mStack rather than inline in a slot. The class redirects
 * no constructor, so only these fields are bound.
 */
using System;
using System.Reflection;
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
namespace ILRuntime.Runtime.Generated
{
    unsafe class Fish_Config_Binding_Paotai_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly means only fields declared on Paotai itself can be found by these
            // names.
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            FieldInfo field;
            Type type = typeof(global::Fish.Config.Paotai);
            field = type.GetField("fury_audio", flag);
            app.RegisterCLRFieldGetter(field, get_fury_audio_0);
            app.RegisterCLRFieldSetter(field, set_fury_audio_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_fury_audio_0, AssignFromStack_fury_audio_0);
            field = type.GetField("fire_audio", flag);
            app.RegisterCLRFieldGetter(field, get_fire_audio_1);
            app.RegisterCLRFieldSetter(field, set_fire_audio_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_fire_audio_1, AssignFromStack_fire_audio_1);
        }


        /// <summary>
        /// Hard-casts the target to Paotai; any other type throws InvalidCastException.
        /// </summary>
        static object get_fury_audio_0(ref object o)
        {
            return ((global::Fish.Config.Paotai)o).fury_audio;
        }
        /// <summary>
        /// PushObject stores the string reference through __mStack and returns the slot after the
        /// one written.
        /// </summary>
        static StackObject* CopyToStack_fury_audio_0(ref object o, ILIntepreter __intp, StackObject* __ret, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.Paotai)o).fury_audio;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_fury_audio_0(ref object o, object v)
        {
            ((global::Fish.Config.Paotai)o).fury_audio = (System.String)v;
        }
        /// <summary>
        /// The slot is resolved to an object, matched to System.String with CheckCLRTypes, then
        /// cast and stored; the pointer is returned unchanged for the caller to pop.
        /// </summary>
        static StackObject* AssignFromStack_fury_audio_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var @fury_audio = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.Paotai)o).fury_audio = @fury_audio;
            return ptr_of_this_method;
        }


        /// <summary>
        /// fire_audio follows exactly the same string pattern as fury_audio.
        /// </summary>
        static object get_fire_audio_1(ref object o)
        {
            return ((global::Fish.Config.Paotai)o).fire_audio;
        }
        static StackObject* CopyToStack_fire_audio_1(ref object o, ILIntepreter __intp, StackObject* __ret, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = ((global::Fish.Config.Paotai)o).fire_audio;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_fire_audio_1(ref object o, object v)
        {
            ((global::Fish.Config.Paotai)o).fire_audio = (System.String)v;
        }
        static StackObject* AssignFromStack_fire_audio_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, global::ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var @fire_audio = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Fish.Config.Paotai)o).fire_audio = @fire_audio;
            return ptr_of_this_method;
        }



    }
}
