// Stand-in for ILRuntime.Runtime.Intepreter.ILIntepreter: the stack helpers that the generated bindings call.
// There is no interpreter here: no script code runs.
using System;
using ILRuntime.Other;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Intepreter
{
    public unsafe class ILIntepreter
    {
        public ILIntepreter(Enviorment.AppDomain domain) { AppDomain = domain; }

        public Enviorment.AppDomain AppDomain { get; }

        public static StackObject* Minus(StackObject* a, int b) => a - b;

        public static StackObject* PushObject(StackObject* esp, UncheckedList<object> mStack, object obj, bool isBox = false)
        {
            if (obj == null) { esp->ObjectType = ObjectTypes.Null; esp->Value = -1; esp->ValueLow = 0; return esp + 1; }
            switch (obj)
            {
                case bool b: esp->ObjectType = ObjectTypes.Integer; esp->Value = b ? 1 : 0; break;
                case int i: esp->ObjectType = ObjectTypes.Integer; esp->Value = i; break;
                case float f: esp->ObjectType = ObjectTypes.Float; esp->Value = BitConverter.SingleToInt32Bits(f); break;
                case long l: esp->ObjectType = ObjectTypes.Long; esp->Value = (int)(l >> 32); esp->ValueLow = (int)l; break;
                case double d:
                    long bits = BitConverter.DoubleToInt64Bits(d);
                    esp->ObjectType = ObjectTypes.Double; esp->Value = (int)(bits >> 32); esp->ValueLow = (int)bits; break;
                default:
                    esp->ObjectType = ObjectTypes.Object; esp->Value = mStack.Count; mStack.Add(obj); break;
            }
            return esp + 1;
        }

        public static StackObject* ResolveReference(StackObject* esp) => esp->ObjectType == ObjectTypes.StackObjectReference ? (StackObject*)(((long)esp->Value << 32) | (uint)esp->ValueLow) : esp;

        public static StackObject* GetObjectAndResolveReference(StackObject* esp) => ResolveReference(esp);

        public static void UnboxObject(StackObject* esp, object obj, UncheckedList<object> mStack, Enviorment.AppDomain domain) => PushObject(esp, mStack, obj);

        /// <summary>
        /// Only clears the slot; ILRuntime's Free also removes the slot's object from the managed
        /// stack when it is the topmost entry.
        /// </summary>
        public void Free(StackObject* esp) { esp->ObjectType = ObjectTypes.Null; esp->Value = -1; esp->ValueLow = 0; }

        public void FreeStackValueType(StackObject* esp) => Free(esp);

        public object RetriveObject(StackObject* esp, UncheckedList<object> mStack) => StackObject.ToObject(esp, AppDomain, mStack);
    }
}
