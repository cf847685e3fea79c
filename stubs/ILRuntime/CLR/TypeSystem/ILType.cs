// Stand-in for ILRuntime.CLR.TypeSystem.ILType: a type of the interpreted assembly; none is loaded here, so it
// has no methods.
using ILRuntime.CLR.Method;

namespace ILRuntime.CLR.TypeSystem
{
    public class ILType : IType
    {
        public ILType(string fullName, int staticFieldCount = 0) { FullName = fullName; StaticInstance = new Runtime.Intepreter.ILTypeInstance(this, staticFieldCount); }

        public string FullName { get; }
        /// <summary>The static fields of the type.</summary>
        public Runtime.Intepreter.ILTypeInstance StaticInstance { get; }
        public System.Type TypeForCLR => typeof(Runtime.Intepreter.ILTypeInstance);
        public IMethod GetMethod(string name, int paramCount = -1, bool declaredOnly = false) => null;
        public IMethod GetMethod(string name) => null;
        public IMethod GetVirtualMethod(IMethod method) => null;
    }
}
