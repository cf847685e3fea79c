using System;

namespace JALVEDOR.DDZ.Service
{
    /// <summary>
    /// Marks a class as the service of the given type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ServiceAttribute : Attribute
    {
        public Type ServiceType { get; }

        public ServiceAttribute(Type serviceType)
        {
            ServiceType = serviceType;
        }
    }
}
