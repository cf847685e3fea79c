// Stand-in for ILRuntime.Runtime.Enviorment.CrossBindingAdaptorType: a host object that wraps a script object.
namespace ILRuntime.Runtime.Enviorment
{
    public interface CrossBindingAdaptorType
    {
        Intepreter.ILTypeInstance ILInstance { get; }
    }
}
