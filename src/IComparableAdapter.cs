/*
 * Wraps an interpreted script instance as a CLR System.IComparable, so host code can compare it.
 * CreateCLRInstance builds one Adapter per instance, and each CompareTo call passes its argument
 * straight to the script's own CompareTo.
 */
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using System;

public class IComparableAdapter : CrossBindingAdaptor
{
    public override Type BaseCLRType
    {
        get
        {
            return typeof(System.IComparable);
        }
    }

    public override Type AdaptorType
    {
        get
        {
            return typeof(Adapter);
        }
    }

    public override object CreateCLRInstance(ILRuntime.Runtime.Enviorment.AppDomain appdomain, ILTypeInstance instance)
    {
        return new Adapter(appdomain, instance);
    }

    public class Adapter : IComparable, CrossBindingAdaptorType
    {
        ILTypeInstance instance;
        ILRuntime.Runtime.Enviorment.AppDomain appdomain;

        /// <summary>
        /// Binds to the script method named CompareTo, which takes one object and returns an int;
        /// the ILRuntime helper does the lookup when Invoke runs.
        /// </summary>
        ILRuntime.Runtime.Enviorment.CrossBindingFunctionInfo<System.Object, System.Int32> mCompareTo_0 = new ILRuntime.Runtime.Enviorment.CrossBindingFunctionInfo<System.Object, System.Int32>("CompareTo");

        public Adapter()
        {

        }

        public Adapter(ILRuntime.Runtime.Enviorment.AppDomain appdomain, ILTypeInstance instance)
        {
            this.appdomain = appdomain;
            this.instance = instance;
        }

        public ILTypeInstance ILInstance { get { return instance; } }


        public System.Int32 CompareTo(System.Object obj)
        {
            // The script's return value comes back unchanged, so its sign (negative, zero or
            // positive) follows the IComparable convention.
            return mCompareTo_0.Invoke(this.instance, obj);
        }
    }
}
