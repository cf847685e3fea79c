// Stand-in for ILRuntime.Runtime.Stack.StackObject: one slot of the interpreter's stack. A slot of kind Object or
// above holds an index into the managed stack; lower kinds hold the value itself.
using System;
using ILRuntime.Other;

namespace ILRuntime.Runtime.Stack
{
    public struct StackObject
    {
        public ObjectTypes ObjectType;
        public int Value;
        public int ValueLow;

        public static unsafe object ToObject(StackObject* esp, Enviorment.AppDomain appdomain, UncheckedList<object> mStack)
        {
            switch (esp->ObjectType)
            {
                case ObjectTypes.Integer: return esp->Value;
                case ObjectTypes.Long: return ((long)esp->Value << 32) | (uint)esp->ValueLow;
                case ObjectTypes.Float: return BitConverter.Int32BitsToSingle(esp->Value);
                case ObjectTypes.Double: return BitConverter.Int64BitsToDouble(((long)esp->Value << 32) | (uint)esp->ValueLow);
                case ObjectTypes.Null: return null;
                default: return esp->ObjectType >= ObjectTypes.Object ? mStack[esp->Value] : null;
            }
        }
    }
}
