// Stand-in for ILRuntime.Runtime.CLRBinding.CLRBindingUtils: queues the binding registrations and applies them to
// an AppDomain when one is set up.
using System;
using System.Collections.Generic;

namespace ILRuntime.Runtime.CLRBinding
{
    public static class CLRBindingUtils
    {
        static readonly List<Action<Enviorment.AppDomain>> actions = new List<Action<Enviorment.AppDomain>>();
    }
}
