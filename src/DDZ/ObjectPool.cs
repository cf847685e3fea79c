/*
 * Keeps one static stack of reusable instances for each T, shared by all callers behind a lock;
 * Get creates a new T when the stack is empty.
 */
using System.Collections.Generic;

namespace DDZ
{
  public class ObjectPool<T> where T : class, new()
  {
    private static Stack<T> _items = new Stack<T>();
    private static object _sync = new object();

    public static T Get()
    {
      // The unlocked check is only a shortcut; the locked recheck handles a stack emptied by
      // another thread in between.
      if (ObjectPool<T>._items.Count <= 0)
        return new T();
      T obj;
      lock (ObjectPool<T>._sync)
        obj = ObjectPool<T>._items.Count > 0 ? ObjectPool<T>._items.Pop() : null;
      if (obj == null)
        obj = new T();
      return obj;
    }

    public static void Free(T item)
    {
      if (item == null)
        return;
      lock (ObjectPool<T>._sync)
        ObjectPool<T>._items.Push(item);
    }
  }
}
