// Stand-in for ILRuntime.CLR.Method.CLRMethod: a method of the host program.
using System.Reflection;

namespace ILRuntime.CLR.Method
{
    public class CLRMethod : IMethod
    {
        public CLRMethod(MethodBase method) { MethodInfo = method; }

        public MethodBase MethodInfo { get; }
        public string Name => MethodInfo.Name;
        public int ParameterCount => MethodInfo.GetParameters().Length;
    }
}
