// Stand-in for ILRuntime.Runtime.Intepreter.ILTypeInstance: an object of an interpreted class, with its fields.
using ILRuntime.CLR.TypeSystem;

namespace ILRuntime.Runtime.Intepreter
{
    public class ILTypeInstance
    {
        readonly object[] fields;

        public ILTypeInstance(ILType type, int fieldCount = 0)
        {
            Type = type;
            fields = new object[fieldCount];
        }

        public ILType Type { get; }
        public object this[int index] { get => fields[index]; set => fields[index] = value; }
        public override string ToString() => Type?.FullName ?? base.ToString();
    }
}
