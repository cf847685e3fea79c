// Stand-in for ILRuntime.Other.UncheckedList<T>: the interpreter's managed-object stack.
using System.Collections.Generic;

namespace ILRuntime.Other
{
    public class UncheckedList<T> : List<T>
    {
    }
}
