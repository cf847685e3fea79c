// Stand-in for UnityEngine.ResourceRequest: an asynchronous load that finishes on a later frame.
using System;

namespace UnityEngine
{
    public class ResourceRequest : AsyncOperation
    {
        Object loaded;
        internal ResourceRequest(Func<Object> load) : base(null) { LoadWith(load); }
        void LoadWith(Func<Object> load) => completed += _ => loaded = load();
        public Object asset => loaded;
    }
}
