// Stand-in for ILRuntime.Runtime.Enviorment.ValueTypeBinder<T>: copies a value type to and from the stack
// without boxing.
using ILRuntime.Other;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Enviorment
{
    public unsafe class ValueTypeBinder<T> where T : struct
    {
    }
}
