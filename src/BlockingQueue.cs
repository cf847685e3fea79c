using System;
using System.Collections.Generic;
using System.Threading;

/// <summary>
/// A queue that blocks readers. Submit wakes any waiting readers, and the handle is reset once the
/// queue drains.
/// </summary>
public   class BlockingQueue<ITEM>
{
	/// <summary>
	/// 目标队列.
	/// </summary>
	private readonly Queue<ITEM> queue = new Queue<ITEM>();
	/// <summary>
	/// 事件处理.
	/// </summary>
	private readonly EventWaitHandle waitHandle = new EventWaitHandle(false, EventResetMode.ManualReset );
	/// <summary>
	/// 锁.
	/// </summary>
	private readonly object lockObject = new object();

	/// <summary>
	/// 加入一个元素
	/// </summary>
	/// <param name="item"></param>
	public void Submit(ITEM item)
	{
		lock (this.lockObject)
		{
			this.queue.Enqueue(item);
			waitHandle.Set();
		}
	}

	/// <summary>
	/// 获得一个元素.
	/// </summary>
	/// <returns></returns>
	public ITEM GetItem()
	{
		// Blocks until an item is submitted or Close is called.
		waitHandle.WaitOne();
		lock (this.lockObject)
		{
			// After Close with an empty queue, this returns default(ITEM) instead of blocking.
			ITEM result = default(ITEM);
			if (this.queue.Count > 0)
			{
                result = this.queue.Dequeue();
            }
			if (this.queue.Count < 1)
			{
				this.waitHandle.Reset();
			}
			return result;
		}
	}

	/// <summary>
	/// 关闭所有处理动作.
	/// </summary>
	public void Close()
	{
		// Releases all waiting readers without adding an item.
		waitHandle.Set();
	}

	/// <summary>
	/// 获得缓冲区元素总数.
	/// </summary>
	public Int32 Count
	{
		get { return this.queue.Count; }
	}

	public void Clear()
	{
		lock (this.lockObject)
		{
			this.queue.Clear();
			this.waitHandle.Reset();
		}

	}
}
