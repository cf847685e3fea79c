/*
 * Runs callbacks one after another in the order they were added. A timed item lets the next one
 * start after its duration in unscaled seconds; an untimed item waits until its callback, or later
 * code, calls ExecuteNextQueueItemManually, with a ten-second fallback. Each Add enqueues and
 * starts the queue, which registers with QueueExecutionMgr and runs the item at once if nothing is
 * executing; the manager calls Update every frame to advance the timers. With autoRemove, running
 * out of items calls Finish, which unregisters the queue until the next Add.
 */
using System.Collections.Generic;
using UnityEngine;
namespace DDZ
{
    /// <summary>
    /// 队列执行，按照队列添加顺序依次执行;
    /// 这个队列无法执行延时等操作，只是保证顺序性；
    /// </summary>
    public class QueueExecution
    {
        /// <summary>
        /// 延迟队列元素类;
        /// </summary>
        class QueueItem
        {
            public float duration;
            public QueueExecutionCallback callback;
            public object[] callbackParams;
            public bool durationConfirmed = true;
        }

        /// <summary>
        /// 延迟队列的回调函数类型;
        /// </summary>
        /// <param name="queueExecution">延迟队列对象;</param>
        /// <param name="callbackParams">延迟处理的回调函数的参数列表;</param>
        public delegate void QueueExecutionCallback(QueueExecution queueExecution, object[] callbackParams);

        /// <summary>
        /// 保存所有的延迟处理的队列;
        /// </summary>
        private Queue<QueueItem> _queueItems = new Queue<QueueItem>();
        /// <summary>
        /// 开始了吗
        /// </summary>
        private bool _isStart;
        /// <summary>
        /// 开始时间
        /// </summary>
        private float _startTime;
        /// <summary>
        /// 是否自动移除
        /// </summary>
        private bool _autoRemove;

        /// <summary>
        /// 获取一个队列执行对象;
        /// </summary>
        /// <param name="autoRemove">是否自动移除;</param>
        public QueueExecution(bool autoRemove)
        {
            _autoRemove = autoRemove;
        }
        /// <summary>
        /// 添加一个队列;
        /// </summary>
        /// <param name="duration">上一次延时队列开始以后, 多久开始本次延时队列;</param>
        /// <param name="callback">回调函数;</param>
        /// <param name="callbackParams">回调函数的参数列表;</param>
        public void Add(float duration, QueueExecutionCallback callback, object[] callbackParams = null)
        {
            // Timed: the callback runs when the item is dequeued, and the next item starts once
            // duration has passed. Add(0.5, a) then Add(1, b) runs a at once, b about 0.5 s later,
            // and the queue empties a further second after that.
            QueueItem item = new QueueItem();
            item.durationConfirmed = true;
            item.duration = duration;
            item.callback = callback;
            item.callbackParams = callbackParams;
            _queueItems.Enqueue(item);
            Start();
        }

        /// <summary>
        /// 添加一个队列
        /// </summary>
        /// <param name="callback">回调函数</param>
        /// <param name="callbackParams">回调函数的参数</param>
        public void Add(QueueExecutionCallback callback, object[] callbackParams = null)
        {
            // Untimed: the callback receives this queue and must call ExecuteNextQueueItemManually
            // when it is done, or the queue waits ten seconds.
            QueueItem item = new QueueItem();
            item.durationConfirmed = false;
            item.duration = 0;
            item.callback = callback;
            item.callbackParams = callbackParams;
            _queueItems.Enqueue(item);
            Start();
        }

        /// <summary>
        /// 开始执行;
        /// </summary>
        private void Start()
        {
            // A queue that finished and left the manager is ticked again once it restarts.
            if (!_isStart)
                QueueExecutionMgr.Instance.Add2List(this);
            _isStart = true;
            ExecuteNextQueueItem();
        }
        /// <summary>
        /// 执行完毕以后需要调用这个函数来驱动下一个队列任务的执行
        /// </summary>
        public void ExecuteNextQueueItemManually()
        {
            // Clearing the flag first is what lets ExecuteNextQueueItem dequeue; _tmpTime is reset
            // afterwards so the fallback timer starts at zero for the new item.
            _isExecuting = false;
            ExecuteNextQueueItem();
            _tmpTime = 0;
        }

        /// <summary>
        /// 执行下一个队列任务
        /// </summary>
        private void ExecuteNextQueueItem()
        {
            if (_queueItems.Count > 0)
            {
                if (!_isExecuting)
                {
                    // Set before the callback runs, so an Add made inside the callback only
                    // enqueues instead of starting a second item.
                    _isExecuting = true;
                    _currentItem = _queueItems.Dequeue();
                    ExecuteCurrentQueueItem();
                    // Reset after the callback, so a timed item's duration counts from when its
                    // callback returns.
                    _timer = 0;
                }
            }
            else
            {
                _isExecuting = false;
                _currentItem = null;
                // With autoRemove, an empty queue unregisters itself until items are added again.
                if (_autoRemove)
                {
                    Finish();
                }
            }
        }
        /// <summary>
        /// 执行当前的队列任务的callback
        /// </summary>
        private void ExecuteCurrentQueueItem()
        {
            if (_currentItem != null)
            {
                _currentItem.callback(this, _currentItem.callbackParams);
            }
        }
        public void Finish()
        {
            QDebug.Log($" QUEUE FINISH");
            _isStart = false;
            _queueItems.Clear();
            QueueExecutionMgr.Instance.RemoveFromList(this);
        }
        private QueueItem _currentItem;
        private bool _isExecuting;
        private float _timer;
        private float _tmpTime;
        public void Update()
        {
            if (_isStart)
            {
                if (_currentItem != null && _currentItem.durationConfirmed)
                {
                    // 如果当前的执行确认了时间
                    _timer += Time.unscaledDeltaTime;
                    // The last timed item also waits out its duration before the queue finds
                    // itself empty.
                    if (_timer >= _currentItem.duration)
                    {
                        // 计时器功能到了，执行下一个
                        ExecuteNextQueueItemManually();
                    }
                }
            }

            // 这个功能是为了保证动画已经放过了
            if (_currentItem != null && !_currentItem.durationConfirmed)
            {
                _tmpTime += Time.unscaledDeltaTime;
                // Fallback for untimed items: after more than ten unscaled seconds without a
                // manual call, the queue moves on by itself.
                if (_tmpTime > 10)
                {
                    ExecuteNextQueueItemManually();
                }
                
            }
        }
    }
}
