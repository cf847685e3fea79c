/*
 * Keeps a stack of reusable IPoolObject instances: objects are built with Activator and Create,
 * handed out by Get, and reset by Clear when returned through Put. ReceivingContext is the pooled
 * state TcpConnection keeps while reading one length-prefixed frame.
 */
using System;
using System.Collections.Generic;

namespace Core
{
    public class ObjectPool<T> where T : IPoolObject
    {
        private readonly Stack<T> _stack = new Stack<T>();

        public ObjectPool(int defaultCount)
        {
            for (int i = 0; i < defaultCount; i++)
            {
                _stack.Push(CreateOne());
            }
        }

        public T Get()
        {
            // An empty pool makes a new object instead of failing, so Get always returns an
            // instance.
            if (_stack.Count <= 0)
                return CreateOne();

            return _stack.Pop();
        }

        public void Put(T obj)
        {
            // Clear runs on return, not on Get, so a freshly created object has only had Create
            // called.
            obj.Clear();
            _stack.Push(obj);
        }

        private T CreateOne()
        {
            T t = Activator.CreateInstance<T>();
            t.Create();
            return t;
        }
    }

    internal class ReceivingContext : IPoolObject
    {
        public int readlen;
        public int msglen;
        public byte[] msgbytes;

        public void Clear()
        {
            readlen = 0;
            msglen = 0;
            msgbytes = new byte[0];
        }

        public void Create()
        {
        }
    }
}
