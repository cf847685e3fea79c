// Stand-in for ILRuntime.Runtime.Enviorment.AppDomain: the registry that the generated CLR bindings fill (method
// redirections, field accessors, default and array constructors). No script assembly is loaded or run here.
using System;
using System.Collections.Generic;
using System.Reflection;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.TypeSystem;

namespace ILRuntime.Runtime.Enviorment
{
    public class AppDomain
    {
        public readonly Dictionary<MethodBase, CLRRedirectionDelegate> RedirectMap = new Dictionary<MethodBase, CLRRedirectionDelegate>();
        public readonly Dictionary<FieldInfo, CLRFieldGetterDelegate> FieldGetterMap = new Dictionary<FieldInfo, CLRFieldGetterDelegate>();
        public readonly Dictionary<FieldInfo, CLRFieldSetterDelegate> FieldSetterMap = new Dictionary<FieldInfo, CLRFieldSetterDelegate>();
        public readonly Dictionary<FieldInfo, (CLRFieldBindingDelegate copyToStack, CLRFieldBindingDelegate assignFromStack)> FieldBindingMap = new Dictionary<FieldInfo, (CLRFieldBindingDelegate, CLRFieldBindingDelegate)>();
        public readonly Dictionary<Type, CLRCreateDefaultInstanceDelegate> CreateDefaultInstanceMap = new Dictionary<Type, CLRCreateDefaultInstanceDelegate>();
        public readonly Dictionary<Type, CLRCreateArrayInstanceDelegate> CreateArrayInstanceMap = new Dictionary<Type, CLRCreateArrayInstanceDelegate>();

        public IType ObjectType => GetType(typeof(object));

        public void RegisterCLRMethodRedirection(MethodBase method, CLRRedirectionDelegate func) { if (method != null) RedirectMap[method] = func; }
        public void RegisterCLRFieldGetter(FieldInfo field, CLRFieldGetterDelegate getter) { if (field != null) FieldGetterMap[field] = getter; }
        public void RegisterCLRFieldSetter(FieldInfo field, CLRFieldSetterDelegate setter) { if (field != null) FieldSetterMap[field] = setter; }
        public void RegisterCLRFieldBinding(FieldInfo field, CLRFieldBindingDelegate copyToStack, CLRFieldBindingDelegate assignFromStack)
        {
            if (field != null) FieldBindingMap[field] = (copyToStack, assignFromStack);
        }
        public void RegisterCLRCreateDefaultInstance(Type type, CLRCreateDefaultInstanceDelegate createDefaultInstance) => CreateDefaultInstanceMap[type] = createDefaultInstance;
        public void RegisterCLRCreateArrayInstance(Type type, CLRCreateArrayInstanceDelegate createArray) => CreateArrayInstanceMap[type] = createArray;

        /// <summary>
        /// Builds a new CLRType on every call; ILRuntime's AppDomain keeps one IType per CLR type
        /// and hands back that same object, so two results compare equal by reference there but not
        /// here.
        /// </summary>
        public IType GetType(Type type) => new CLRType(type);
        public IType GetType(object token) => token is Type t ? GetType(t) : null;

        /// <summary>No script code runs here: invoking a script method gives nothing.</summary>
        public object Invoke(IMethod m, object instance, params object[] p) => null;
    }
}
