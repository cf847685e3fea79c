// Stand-in for ILRuntime.Runtime.Enviorment.ValueTypeBinder<T>: copies a value type to and from the stack
// without boxing.
using ILRuntime.Other;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Enviorment
{
    public unsafe class ValueTypeBinder<T> where T : struct
    {
        public void PushValue(ref T value, ILIntepreter intp, StackObject* ptr, UncheckedList<object> mStack) => ILIntepreter.PushObject(ptr, mStack, value);

        public void ParseValue(ref T value, ILIntepreter intp, StackObject* ptr, UncheckedList<object> mStack, bool shouldFree = true)
        {
            value = (T)StackObject.ToObject(ptr, intp.AppDomain, mStack);
            if (shouldFree) intp.Free(ptr);
        }

        public void WriteBackValue(AppDomain domain, StackObject* ptr, UncheckedList<object> mStack, ref T value)
            => ILIntepreter.PushObject(ILIntepreter.ResolveReference(ptr), mStack, value);
    }
}
