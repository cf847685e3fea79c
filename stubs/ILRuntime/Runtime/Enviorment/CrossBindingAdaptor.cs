// Stand-in for ILRuntime.Runtime.Enviorment.CrossBindingAdaptor: lets script classes derive from a host type.
using System;

namespace ILRuntime.Runtime.Enviorment
{
    public abstract class CrossBindingAdaptor
    {
        public abstract Type BaseCLRType { get; }
        public abstract Type AdaptorType { get; }
        public abstract object CreateCLRInstance(AppDomain appdomain, Intepreter.ILTypeInstance instance);
    }
}
