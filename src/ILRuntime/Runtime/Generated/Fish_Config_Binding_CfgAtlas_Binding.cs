/*
 * Connects the interpreter to the static members of Fish.Config.CfgAtlas, so interpreted code can
 * call LoadData and CheckExtension and read or replace the _atlases dictionary without reflection
 * at call time. Register must run on the AppDomain before interpreted code uses these members. It
 * looks each member up once and stores a delegate for it. Later the interpreter passes each
 * delegate its evaluation stack: method delegates pop arguments and push results, and field
 * delegates move the dictionary between a stack slot or boxed object and the static field.
 */
using System;
using System.Reflection;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Fish_Config_Binding_CfgAtlas_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // Public with DeclaredOnly finds only public members declared on CfgAtlas itself.
            // Instance and Static together let one flag set serve both kinds of member.
            BindingFlags flag = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.DeclaredOnly;
            MethodBase method;
            FieldInfo field;
            Type[] args;
            Type type = typeof(global::Fish.Config.CfgAtlas);
            args = new Type[]{};
            // The empty Type array selects only the parameterless LoadData overload.
            method = type.GetMethod("LoadData", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, LoadData_0);

            args = new Type[]{typeof(System.String), typeof(System.String)};
            method = type.GetMethod("CheckExtension", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, CheckExtension_1);


            field = type.GetField("_atlases", flag);
            app.RegisterCLRFieldGetter(field, get__atlases_0);
            app.RegisterCLRFieldSetter(field, set__atlases_0);
            // Besides the boxed getter and setter, this pair copies the field to and from an
            // interpreter stack slot directly.
            app.RegisterCLRFieldBinding(field, CopyToStack__atlases_0, AssignFromStack__atlases_0);



        }


        /// <summary>
        /// Stands in for CfgAtlas.LoadData. It takes no arguments and returns nothing, so __ret
        /// equals __esp and the stack top does not move.
        /// </summary>
        static StackObject* LoadData_0(ILIntepreter __intp, StackObject* __esp, ILRuntime.Other.UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);

            global::Fish.Config.CfgAtlas.LoadData();

            return __ret;
        }

        static StackObject* CheckExtension_1(ILIntepreter __intp, StackObject* __esp, ILRuntime.Other.UncheckedList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // Example: with two arguments pushed, __esp sits just past the second one.
            // Minus(__esp, 1) is the second argument and Minus(__esp, 2) is the first, which is
            // also where the result goes, so the call shrinks the stack by one slot.
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            // The top slot holds the last argument, so the second string is read first.
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            System.String secondArg = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            System.String firstArg = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);


            var result_of_this_method = global::Fish.Config.CfgAtlas.CheckExtension(firstArg, secondArg);

            // PushObject writes the result into the first argument's slot and returns the slot
            // after it as the new stack top.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }


        static object get__atlases_0(ref object o)
        {
            return global::Fish.Config.CfgAtlas._atlases;
        }
        static StackObject* CopyToStack__atlases_0(ref object o, ILIntepreter __intp, StackObject* __ret, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            var result_of_this_method = global::Fish.Config.CfgAtlas._atlases;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set__atlases_0(ref object o, object v)
        {
            global::Fish.Config.CfgAtlas._atlases = (System.Collections.Generic.Dictionary<System.String, System.Collections.Generic.Dictionary<System.String, System.Collections.Generic.HashSet<System.String>>>)v;
        }
        /// <summary>
        /// The field is static, so o is unused here and in the other field delegates. The slot's
        /// object is adapted by CheckCLRTypes, cast to the nested dictionary type and stored, and
        /// the same pointer is returned.
        /// </summary>
        static StackObject* AssignFromStack__atlases_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, ILRuntime.Other.UncheckedList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            global::Fish.Config.CfgAtlas._atlases = (System.Collections.Generic.Dictionary<System.String, System.Collections.Generic.Dictionary<System.String, System.Collections.Generic.HashSet<System.String>>>)typeof(System.Collections.Generic.Dictionary<System.String, System.Collections.Generic.Dictionary<System.String, System.Collections.Generic.HashSet<System.String>>>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            return ptr_of_this_method;
        }



    }
}
