// Stand-in for ILRuntime.Runtime.Enviorment.CrossBindingFunctionInfo: a script method a host adaptor forwards to.
// No script code runs here, so a call gives the result type's default.
namespace ILRuntime.Runtime.Enviorment
{
    public class CrossBindingFunctionInfo<T1, TResult>
    {
        public CrossBindingFunctionInfo(string name) { Name = name; }
        public string Name { get; }
        public TResult Invoke(Intepreter.ILTypeInstance instance, T1 p1) => default;
    }

    public class CrossBindingFunctionInfo<T1, T2, TResult>
    {
        public CrossBindingFunctionInfo(string name) { Name = name; }
        public string Name { get; }
        public TResult Invoke(Intepreter.ILTypeInstance instance, T1 p1, T2 p2) => default;
    }
}
