// Stand-in for ILRuntime.CLR.TypeSystem.ILType: a type of the interpreted assembly; none is loaded here, so it
// has no methods.
using ILRuntime.CLR.Method;

namespace ILRuntime.CLR.TypeSystem
{
    public class ILType : IType
    {
        public ILType(string fullName) { FullName = fullName; }

        public string FullName { get; }
        public System.Type TypeForCLR => typeof(Runtime.Intepreter.ILTypeInstance);
        public IMethod GetMethod(string name, int paramCount = -1, bool declaredOnly = false) => null;
        public IMethod GetMethod(string name) => null;
        public IMethod GetVirtualMethod(IMethod method) => null;
    }
}
