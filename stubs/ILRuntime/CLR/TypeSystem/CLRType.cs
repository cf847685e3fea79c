// Stand-in for ILRuntime.CLR.TypeSystem.CLRType: a type of the host program.
using System.Linq;
using ILRuntime.CLR.Method;

namespace ILRuntime.CLR.TypeSystem
{
    public class CLRType : IType
    {
        public CLRType(System.Type type) { TypeForCLR = type; }

        public System.Type TypeForCLR { get; }
        public string FullName => TypeForCLR.FullName;

        public IMethod GetMethod(string name, int paramCount, bool declaredOnly = false)
        {
            var m = TypeForCLR.GetMethods().FirstOrDefault(x => x.Name == name && x.GetParameters().Length == paramCount);
            return m == null ? null : new CLRMethod(m);
        }

        public IMethod GetVirtualMethod(IMethod method) => method;
    }
}
