/*
 * Lets interpreted ILRuntime script types stand in for the CLR IAsyncStateMachine interface, so
 * the host's async machinery can drive a state machine written in script code. The outer adaptor
 * reports the interface and the adaptor type, and CreateCLRInstance wraps each script instance in
 * an Adaptor. The Adaptor forwards MoveNext and SetStateMachine to the script type's own methods
 * through the app domain's interpreter.
 */
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using System;
using System.Runtime.CompilerServices;

public class IAsyncStateMachineAdapter : CrossBindingAdaptor
{
    public override Type BaseCLRType
    {
        get
        {
            return typeof(IAsyncStateMachine);
        }
    }

    public override Type AdaptorType
    {
        get
        {
            return typeof(Adaptor);
        }
    }

    public override object CreateCLRInstance(ILRuntime.Runtime.Enviorment.AppDomain appdomain, ILTypeInstance instance)
    {
        return new Adaptor(appdomain, instance);
    }

    public class Adaptor : IAsyncStateMachine, CrossBindingAdaptorType
    {
        ILTypeInstance instance;
        ILRuntime.Runtime.Enviorment.AppDomain appdomain;
        /// <summary>
        /// Both method handles are looked up on the first call and then cached for the life of this
        /// adaptor.
        /// </summary>
        ILRuntime.CLR.Method.IMethod _MoveNext;
        ILRuntime.CLR.Method.IMethod _SetStateMachine;

        public Adaptor()
        {

        }

        public Adaptor(ILRuntime.Runtime.Enviorment.AppDomain appdomain, ILTypeInstance instance)
        {
            this.appdomain = appdomain;
            this.instance = instance;
        }

        public ILTypeInstance ILInstance { get { return instance; } }

        public void MoveNext()
        {
            if (_MoveNext == null)
            {
                // The lookup asks for a MoveNext that takes zero parameters.
                _MoveNext = instance.Type.GetMethod("MoveNext", 0, false);
            }
            appdomain.Invoke(_MoveNext, instance);
        }

        public void SetStateMachine(IAsyncStateMachine rSstateMachine)
        {

            if (_SetStateMachine == null)
            {
                // This lookup goes by name only, with no parameter count.
                _SetStateMachine = instance.Type.GetMethod("SetStateMachine");
            }
            appdomain.Invoke(_SetStateMachine, instance, rSstateMachine);
        }

        public override string ToString()
        {
            ILRuntime.CLR.Method.IMethod m = appdomain.ObjectType.GetMethod("ToString", 0, false);
            // Finds the script type's override of object.ToString. If there is none, or the
            // override is interpreted, the call goes to instance.ToString(); otherwise the type's
            // full name is returned.
            m = instance.Type.GetVirtualMethod(m);
            if (m == null || m is ILRuntime.CLR.Method.ILMethod)
            {
                return instance.ToString();
            }
            else
            {
                return instance.Type.FullName;
            }
        }
    }
}
