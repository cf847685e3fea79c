#if !DisableILRuntime
using ILRuntime.Runtime.Intepreter;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Stack;
using UnityEngine;
namespace ILRuntime.Runtime.Generated {
    internal unsafe class Fish_FishViewGoldGod_Binding {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app) {
            System.Reflection.BindingFlags flag = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.DeclaredOnly;
            System.Type type = typeof(Fish.FishViewGoldGod);
            System.Reflection.FieldInfo field;
            field = type.GetField("value", flag);
            app.RegisterCLRFieldGetter(field, get_value_0);
            app.RegisterCLRFieldSetter(field, set_value_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_value_0, AssignFromStack_value_0);
            field = type.GetField("maxValue", flag);
            app.RegisterCLRFieldGetter(field, get_maxValue_1);
            app.RegisterCLRFieldSetter(field, set_maxValue_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_maxValue_1, AssignFromStack_maxValue_1);
            field = type.GetField("panelRenderer", flag);
            app.RegisterCLRFieldGetter(field, get_panelRenderer_2);
            app.RegisterCLRFieldSetter(field, set_panelRenderer_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_panelRenderer_2, AssignFromStack_panelRenderer_2);
            field = type.GetField("sprites", flag);
            app.RegisterCLRFieldGetter(field, get_sprites_3);
            app.RegisterCLRFieldSetter(field, set_sprites_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_sprites_3, AssignFromStack_sprites_3);
            field = type.GetField("level", flag);
            app.RegisterCLRFieldGetter(field, get_level_4);
            app.RegisterCLRFieldSetter(field, set_level_4);
            app.RegisterCLRFieldBinding(field, CopyToStack_level_4, AssignFromStack_level_4);
            field = type.GetField("panelText", flag);
            app.RegisterCLRFieldGetter(field, get_panelText_5);
            app.RegisterCLRFieldSetter(field, set_panelText_5);
            app.RegisterCLRFieldBinding(field, CopyToStack_panelText_5, AssignFromStack_panelText_5);
            field = type.GetField("bodyEffects", flag);
            app.RegisterCLRFieldGetter(field, get_bodyEffects_6);
            app.RegisterCLRFieldSetter(field, set_bodyEffects_6);
            app.RegisterCLRFieldBinding(field, CopyToStack_bodyEffects_6, AssignFromStack_bodyEffects_6);
            field = type.GetField("bodyRenderers", flag);
            app.RegisterCLRFieldGetter(field, get_bodyRenderers_7);
            app.RegisterCLRFieldSetter(field, set_bodyRenderers_7);
            app.RegisterCLRFieldBinding(field, CopyToStack_bodyRenderers_7, AssignFromStack_bodyRenderers_7);
            field = type.GetField("hurtEffect", flag);
            app.RegisterCLRFieldGetter(field, get_hurtEffect_8);
            app.RegisterCLRFieldSetter(field, set_hurtEffect_8);
            app.RegisterCLRFieldBinding(field, CopyToStack_hurtEffect_8, AssignFromStack_hurtEffect_8);
            field = type.GetField("panel", flag);
            app.RegisterCLRFieldGetter(field, get_panel_9);
            app.RegisterCLRFieldSetter(field, set_panel_9);
            app.RegisterCLRFieldBinding(field, CopyToStack_panel_9, AssignFromStack_panel_9);

        }
        static object get_value_0(ref object o) {
            return ((Fish.FishViewGoldGod)o).value;
        }
        static StackObject* CopyToStack_value_0(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack) {
            var result_of_this_method = ((Fish.FishViewGoldGod)o).value;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
        static void set_value_0(ref object o, object v) {
            ((Fish.FishViewGoldGod)o).value = (System.Int32)v;
        }
        static StackObject* AssignFromStack_value_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack) {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @value = ptr_of_this_method->Value;
            ((Fish.FishViewGoldGod)o).value = value;
            return ptr_of_this_method;
        }
        static object get_maxValue_1(ref object o) {
            return ((Fish.FishViewGoldGod)o).maxValue;
        }
        static StackObject* CopyToStack_maxValue_1(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack) {
            var result_of_this_method = ((Fish.FishViewGoldGod)o).maxValue;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
        static void set_maxValue_1(ref object o, object v) {
            ((Fish.FishViewGoldGod)o).maxValue = (System.Int32)v;
        }
        static StackObject* AssignFromStack_maxValue_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack) {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @value = ptr_of_this_method->Value;
            ((Fish.FishViewGoldGod)o).maxValue = value;
            return ptr_of_this_method;
        }
        static object get_panelRenderer_2(ref object o) {
            return ((Fish.FishViewGoldGod)o).panelRenderer;
        }
        static StackObject* CopyToStack_panelRenderer_2(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack) {
            var result_of_this_method = ((Fish.FishViewGoldGod)o).panelRenderer;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_panelRenderer_2(ref object o, object v) {
            ((Fish.FishViewGoldGod)o).panelRenderer = (UnityEngine.SpriteRenderer)v;
        }
        static StackObject* AssignFromStack_panelRenderer_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack) {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            UnityEngine.SpriteRenderer @value = (UnityEngine.SpriteRenderer)typeof(UnityEngine.SpriteRenderer).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.FishViewGoldGod)o).panelRenderer = value;
            return ptr_of_this_method;
        }
        static object get_sprites_3(ref object o) {
            return ((Fish.FishViewGoldGod)o).sprites;
        }
        static StackObject* CopyToStack_sprites_3(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack) {
            var result_of_this_method = ((Fish.FishViewGoldGod)o).sprites;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_sprites_3(ref object o, object v) {
            ((Fish.FishViewGoldGod)o).sprites = (UnityEngine.Sprite[])v;
        }
        static StackObject* AssignFromStack_sprites_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack) {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            UnityEngine.Sprite[] @value = (UnityEngine.Sprite[])typeof(UnityEngine.Sprite[]).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.FishViewGoldGod)o).sprites = value;
            return ptr_of_this_method;
        }
        static object get_level_4(ref object o) {
            return ((Fish.FishViewGoldGod)o).level;
        }
        static StackObject* CopyToStack_level_4(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack) {
            var result_of_this_method = ((Fish.FishViewGoldGod)o).level;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
        static void set_level_4(ref object o, object v) {
            ((Fish.FishViewGoldGod)o).level = (System.Int32)v;
        }
        static StackObject* AssignFromStack_level_4(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack) {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @value = ptr_of_this_method->Value;
            ((Fish.FishViewGoldGod)o).level = value;
            return ptr_of_this_method;
        }
        static object get_panelText_5(ref object o) {
            return ((Fish.FishViewGoldGod)o).panelText;
        }
        static StackObject* CopyToStack_panelText_5(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack) {
            var result_of_this_method = ((Fish.FishViewGoldGod)o).panelText;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_panelText_5(ref object o, object v) {
            ((Fish.FishViewGoldGod)o).panelText = (UnityEngine.TextMesh)v;
        }
        static StackObject* AssignFromStack_panelText_5(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack) {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            UnityEngine.TextMesh @value = (UnityEngine.TextMesh)typeof(UnityEngine.TextMesh).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.FishViewGoldGod)o).panelText = value;
            return ptr_of_this_method;
        }
        static object get_bodyEffects_6(ref object o) {
            return ((Fish.FishViewGoldGod)o).bodyEffects;
        }
        static StackObject* CopyToStack_bodyEffects_6(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack) {
            var result_of_this_method = ((Fish.FishViewGoldGod)o).bodyEffects;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_bodyEffects_6(ref object o, object v) {
            ((Fish.FishViewGoldGod)o).bodyEffects = (UnityEngine.GameObject[])v;
        }
        static StackObject* AssignFromStack_bodyEffects_6(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack) {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            UnityEngine.GameObject[] @value = (UnityEngine.GameObject[])typeof(UnityEngine.GameObject[]).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.FishViewGoldGod)o).bodyEffects = value;
            return ptr_of_this_method;
        }
        static object get_bodyRenderers_7(ref object o) {
            return ((Fish.FishViewGoldGod)o).bodyRenderers;
        }
        static StackObject* CopyToStack_bodyRenderers_7(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack) {
            var result_of_this_method = ((Fish.FishViewGoldGod)o).bodyRenderers;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_bodyRenderers_7(ref object o, object v) {
            ((Fish.FishViewGoldGod)o).bodyRenderers = (UnityEngine.GameObject[])v;
        }
        static StackObject* AssignFromStack_bodyRenderers_7(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack) {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            UnityEngine.GameObject[] @value = (UnityEngine.GameObject[])typeof(UnityEngine.GameObject[]).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.FishViewGoldGod)o).bodyRenderers = value;
            return ptr_of_this_method;
        }
        static object get_hurtEffect_8(ref object o) {
            return ((Fish.FishViewGoldGod)o).hurtEffect;
        }
        static StackObject* CopyToStack_hurtEffect_8(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack) {
            var result_of_this_method = ((Fish.FishViewGoldGod)o).hurtEffect;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_hurtEffect_8(ref object o, object v) {
            ((Fish.FishViewGoldGod)o).hurtEffect = (UnityEngine.GameObject)v;
        }
        static StackObject* AssignFromStack_hurtEffect_8(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack) {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            UnityEngine.GameObject @value = (UnityEngine.GameObject)typeof(UnityEngine.GameObject).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.FishViewGoldGod)o).hurtEffect = value;
            return ptr_of_this_method;
        }
        static object get_panel_9(ref object o) {
            return ((Fish.FishViewGoldGod)o).panel;
        }
        static StackObject* CopyToStack_panel_9(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack) {
            var result_of_this_method = ((Fish.FishViewGoldGod)o).panel;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_panel_9(ref object o, object v) {
            ((Fish.FishViewGoldGod)o).panel = (UnityEngine.GameObject)v;
        }
        static StackObject* AssignFromStack_panel_9(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack) {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            UnityEngine.GameObject @value = (UnityEngine.GameObject)typeof(UnityEngine.GameObject).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.FishViewGoldGod)o).panel = value;
            return ptr_of_this_method;
        }
    }

    internal unsafe class Fish_FishViewNormal_Binding {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app) {
            System.Reflection.BindingFlags flag = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.DeclaredOnly;
            System.Type type = typeof(Fish.FishViewNormal);
            System.Reflection.FieldInfo field;
            field = type.GetField("model", flag);
            app.RegisterCLRFieldGetter(field, get_model_0);
            app.RegisterCLRFieldSetter(field, set_model_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_model_0, AssignFromStack_model_0);
            field = type.GetField("actions", flag);
            app.RegisterCLRFieldGetter(field, get_actions_1);
            app.RegisterCLRFieldSetter(field, set_actions_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_actions_1, AssignFromStack_actions_1);

        }
        static object get_model_0(ref object o) {
            return ((Fish.FishViewNormal)o).model;
        }
        static StackObject* CopyToStack_model_0(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack) {
            var result_of_this_method = ((Fish.FishViewNormal)o).model;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_model_0(ref object o, object v) {
            ((Fish.FishViewNormal)o).model = (UnityEngine.GameObject)v;
        }
        static StackObject* AssignFromStack_model_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack) {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            UnityEngine.GameObject @value = (UnityEngine.GameObject)typeof(UnityEngine.GameObject).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.FishViewNormal)o).model = value;
            return ptr_of_this_method;
        }
        static object get_actions_1(ref object o) {
            return ((Fish.FishViewNormal)o).actions;
        }
        static StackObject* CopyToStack_actions_1(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack) {
            var result_of_this_method = ((Fish.FishViewNormal)o).actions;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_actions_1(ref object o, object v) {
            ((Fish.FishViewNormal)o).actions = (System.Collections.Generic.List<Fish.FishViewNormal.FishAction>)v;
        }
        static StackObject* AssignFromStack_actions_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack) {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Collections.Generic.List<Fish.FishViewNormal.FishAction> @value = (System.Collections.Generic.List<Fish.FishViewNormal.FishAction>)typeof(System.Collections.Generic.List<Fish.FishViewNormal.FishAction>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.FishViewNormal)o).actions = value;
            return ptr_of_this_method;
        }
    }

    internal unsafe partial class Fish_FishViewNormal_Binding_FishAction_Binding {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app) {
            System.Reflection.BindingFlags flag = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.DeclaredOnly;
            System.Reflection.MethodBase method;
            System.Reflection.FieldInfo field;
            System.Type[] args;
            System.Type type = typeof(Fish.FishViewNormal.FishAction);
            field = type.GetField("time", flag);
            app.RegisterCLRFieldGetter(field, get_time_0);
            app.RegisterCLRFieldSetter(field, set_time_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_time_0, AssignFromStack_time_0);
            field = type.GetField("action", flag);
            app.RegisterCLRFieldGetter(field, get_action_1);
            app.RegisterCLRFieldSetter(field, set_action_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_action_1, AssignFromStack_action_1);

            args = new System.Type[]{};
            method = type.GetConstructor(flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Ctor_0);

        }

        static object get_time_0(ref object o) {
            return ((Fish.FishViewNormal.FishAction)o).time;
        }
        static void set_time_0(ref object o, object v) {
            ((Fish.FishViewNormal.FishAction)o).time = (System.Single)v;
        }


        static object get_action_1(ref object o) {
            return ((Fish.FishViewNormal.FishAction)o).action;
        }
        static StackObject* CopyToStack_action_1(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack) {
            var result_of_this_method = ((Fish.FishViewNormal.FishAction)o).action;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_action_1(ref object o, object v) {
            ((Fish.FishViewNormal.FishAction)o).action = (System.String)v;
        }
        static StackObject* AssignFromStack_action_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack) {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @value = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Fish.FishViewNormal.FishAction)o).action = value;
            return ptr_of_this_method;
        }

        static StackObject* Ctor_0(ILIntepreter __intp, StackObject* __esp, ILRuntime.Other.UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);

            var result_of_this_method = new Fish.FishViewNormal.FishAction();

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }



    }

}
#endif
