/*
 * Keeps two shared queues from QueueExecutionMgr, made on first use: one created with true and one
 * with false. It adds timed callbacks to them, optionally after an empty waiting step. Awake makes
 * sure this GameObject carries both a QueueExecutionMgr and a QSequenceMgr component.
 */
using UnityEngine;
namespace DDZ
{
    /// <summary>
    /// 牌桌队列执行管理
    /// </summary>
    public class TableQueueExeMgr : MonoSingleton<TableQueueExeMgr>
    {
        private QueueExecution _queueExecutionSingle;
        private QueueExecution _queueExecutionMulty;

        void Awake()
        {
            CommonTools.GetOrAddComponent<QueueExecutionMgr>(gameObject);
            CommonTools.GetOrAddComponent<QSequenceMgr>(gameObject);
        }
        /// <summary>
        /// 获取自动移除的队列 所有的自动移除的都放在一个队列中（缺陷是无法中断特定的 中断就全部中断了）
        /// </summary>
        /// <returns></returns>
        public QueueExecution GetSingleMsgQueueExecution()
        {
            // Created on the first request and then reused, so every caller adds to the same
            // queue.
            if (_queueExecutionSingle == null)
            {
                _queueExecutionSingle = QueueExecutionMgr.Instance.CreateQueue(true);
            }
            return _queueExecutionSingle;
        }   
        /// <summary>
        /// 获取非自动移除的队列  所有的非自动移除的都放在一个队列中（该队列自动销毁消失）
        /// </summary>
        /// <returns></returns>
        public QueueExecution GetMultiMsgQueueExecution()
        {
            if (_queueExecutionMulty == null)
            {
                _queueExecutionMulty = QueueExecutionMgr.Instance.CreateQueue(false);
            }       
            return _queueExecutionMulty;
        }

        /// <summary>
        /// Every call lands in the one shared queue created with true.
        /// </summary>
        public void AddAutoRemoveQueue(float duration, QueueExecution.QueueExecutionCallback callback, object[] callbackParams = null)
        {
            GetSingleMsgQueueExecution().Add(duration, callback, callbackParams);
        }

        public void AddNonAutoRemoveQueue(float duration, QueueExecution.QueueExecutionCallback callback, object[] callbackParams = null)
        {
            GetMultiMsgQueueExecution().Add(duration, callback, callbackParams);
        }

        /// <summary>
        /// This overload gives no duration and passes only the callback and its parameters to the
        /// queue.
        /// </summary>
        public void AddNonAutoRemoveQueue(QueueExecution.QueueExecutionCallback callback, object[] callbackParams = null)
        {
            GetMultiMsgQueueExecution().Add(callback, callbackParams);
        }
        public void AddNonAutoRemoveQueueWithDelay(float delay, float duration,QueueExecution.QueueExecutionCallback callback, object[] callbackParams = null)
        {
            var queue = GetMultiMsgQueueExecution();
            // An empty step lasting delay is queued first, so the callback entry comes after a
            // step that only waits.
            queue.Add(delay, DoNothing, null);
            queue.Add(duration, callback, callbackParams);
        }

        /// <summary>
        /// 延时多少秒执行一个队列
        /// </summary>
        /// <param name="delay">延时时间</param>
        /// <param name="callback">回调方式</param>
        /// <param name="callbackParams">附带参数</param>
        public void AddNonAutoRemoveQueueWithDelay(float delay, QueueExecution.QueueExecutionCallback callback,object[] callbackParams = null)
        {
            var queue = GetMultiMsgQueueExecution();
            queue.Add(delay, DoNothing, null);
            queue.Add(callback, callbackParams);
        }

        /// <summary>
        /// Used only as the empty waiting step; it ignores its arguments.
        /// </summary>
        private void DoNothing(QueueExecution queueExecution, object[] callbackParams)
        {
            
        }
    }
}
