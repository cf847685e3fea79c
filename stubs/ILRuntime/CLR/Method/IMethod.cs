// Stand-in for ILRuntime.CLR.Method.IMethod: a method as the runtime knows it.
namespace ILRuntime.CLR.Method
{
    public interface IMethod
    {
        string Name { get; }
        int ParameterCount { get; }
    }
}
