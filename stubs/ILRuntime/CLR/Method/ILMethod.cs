// Stand-in for ILRuntime.CLR.Method.ILMethod: a method of the interpreted assembly.
namespace ILRuntime.CLR.Method
{
    public class ILMethod : IMethod
    {
        public ILMethod(string name, int parameterCount) { Name = name; ParameterCount = parameterCount; }

        public string Name { get; }
        public int ParameterCount { get; }
    }
}
