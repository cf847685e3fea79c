/*
 * A FIFO handoff between threads built on two queues. Producers enqueue into _msgQueue under its
 * lock, and readers move items into _msgQueueTemp before reading from there. PopMsg returns the
 * oldest message and throws, as Queue.Dequeue does, when both queues are empty. Enumeration drains
 * every queued message in order.
 */
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// 线程消息传递器,线程安全,泛型,非阻塞,可foreach遍历
/// </summary>
/// <typeparam name="T"></typeparam>
public class ThreadMessanger<T>
{
    Queue<T> _msgQueue;
    Queue<T> _msgQueueTemp;

    public ThreadMessanger()
    {
        _msgQueue = new Queue<T>();
        _msgQueueTemp = new Queue<T>();
    }

    /// <summary>
    /// 推消息
    /// </summary>
    /// <param name="msg"></param>
    public void PushMsg(T msg)
    {
        lock (_msgQueue)
        {
            _msgQueue.Enqueue(msg);
        }
    }

    /// <summary>
    /// 弹出消息
    /// </summary>
    /// <returns></returns>
    public T PopMsg()
    {
        //从_msgQueue缓存到_msgQueueTemp队列,以便lock不要锁太久;
        while (_msgQueue.Count > 0)
        {
            lock (_msgQueue)
            {
                // Each item moves under its own short lock, so producers can push between moves.
                _msgQueueTemp.Enqueue(_msgQueue.Dequeue());
            }
        }

        //从_msgQueueTemp队列取最早放入的消息;
        return _msgQueueTemp.Dequeue();

    }

    /// <summary>
    /// 获取迭代器
    /// </summary>
    /// <returns></returns>
    public IEnumerator<T> GetEnumerator()
    {
        //从_msgQueue缓存到_msgQueueTemp队列,以便lock不要锁太久;
        while (_msgQueue.Count > 0)
        {
            lock (_msgQueue)
            {
                _msgQueueTemp.Enqueue(_msgQueue.Dequeue());
            }
        }

        //从_msgQueueTemp队列取最早放入的消息;
        while (_msgQueueTemp.Count > 0)
        {
            // Items are removed as they are yielded, so ending the enumeration early leaves the
            // rest in _msgQueueTemp for later reads.
            yield return _msgQueueTemp.Dequeue();
        }

    }

    /// <summary>
    /// 清空两个队列
    /// </summary>
    public void Clear()
    {
        lock (_msgQueue)
        {
            _msgQueue.Clear();
        }

        lock (_msgQueueTemp)
        {
            _msgQueueTemp.Clear();
        }
    }
}
