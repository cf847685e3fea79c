/*
 * Lets an interpreted script type serve as IComparer<float>, so host code that sorts or orders
 * floats can use a comparison written in script. CreateCLRInstance wraps each script instance in
 * an Adapter, and each Compare call is sent to the script's own Compare method.
 */
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using System;
using System.Collections.Generic;

public class IIComparerFloat : CrossBindingAdaptor
{
    public override Type BaseCLRType
    {
        get
        {
            return typeof(System.Collections.Generic.IComparer<float>);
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

    public class Adapter : IComparer<float>, CrossBindingAdaptorType
    {
        ILTypeInstance instance;
        ILRuntime.Runtime.Enviorment.AppDomain appdomain;

        /// <summary>
        /// Despite the field name, this binds to the script method named Compare, which takes two
        /// floats and returns an int to match IComparer&lt;float&gt;.Compare.
        /// </summary>
        ILRuntime.Runtime.Enviorment.CrossBindingFunctionInfo<System.Single, System.Single, System.Int32> mCompareTo_0 = new ILRuntime.Runtime.Enviorment.CrossBindingFunctionInfo<System.Single, System.Single, System.Int32>("Compare");

        public Adapter()
        {

        }

        public Adapter(ILRuntime.Runtime.Enviorment.AppDomain appdomain, ILTypeInstance instance)
        {
            this.appdomain = appdomain;
            this.instance = instance;
        }

        public ILTypeInstance ILInstance { get { return instance; } }


        public int Compare(float x, float y)
        {
            // x and y are passed in the same order, so the sign the script returns decides the
            // ordering; in an ascending sort, a negative result for x=1.5, y=2.0 puts 1.5 first.
            return mCompareTo_0.Invoke(this.instance, x, y);
        }
    }
}
