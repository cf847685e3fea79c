// Stand-in for ILRuntime.CLR.TypeSystem.IType: a type as the runtime knows it.
using ILRuntime.CLR.Method;

namespace ILRuntime.CLR.TypeSystem
{
    public interface IType
    {
        string FullName { get; }
        System.Type TypeForCLR { get; }
        IMethod GetMethod(string name, int paramCount, bool declaredOnly = false);
        IMethod GetVirtualMethod(IMethod method);
    }
}
