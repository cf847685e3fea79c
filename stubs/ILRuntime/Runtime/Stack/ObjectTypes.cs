// Stand-in for ILRuntime.Runtime.Stack.ObjectTypes: what a stack slot holds. Kinds from Object on keep their value
// in the managed stack.
namespace ILRuntime.Runtime.Stack
{
    public enum ObjectTypes
    {
        Null, Integer, Long, Float, Double, StackObjectReference, StaticFieldReference,
        Object = 9, FieldReference, ArrayReference,
    }
}
