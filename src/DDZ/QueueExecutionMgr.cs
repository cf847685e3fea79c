/*
 * A scene component that holds the queues to be ticked and calls Update on each every frame;
 * queues add themselves through Add2List when they start and leave through RemoveFromList when
 * they finish.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DDZ
{
    public class QueueExecutionMgr : MonoBehaviour
    {
        public static QueueExecutionMgr Instance;

        void Awake()
        {
            Instance = this;
        }

        List<QueueExecution> _listQueue = new List<QueueExecution>();
        public QueueExecution CreateQueue(bool autoRemove = true)
        {
            QueueExecution queue = new QueueExecution(autoRemove);
            Add2List(queue);
            return queue;
        }
        public void Add2List(QueueExecution queue)
        {
            // Duplicates are skipped because CreateQueue registers a queue and its first Add
            // registers it again.
            if (queue != null && !_listQueue.Contains(queue))
            {
                _listQueue.Add(queue);
            }
        }

        public void RemoveFromList(QueueExecution queue)
        {
            if (queue != null && _listQueue.Contains(queue))
            {
                _listQueue.Remove(queue);
            }
        }

        private void OnDestroy()
        {
            // Walked backwards because Finish removes each queue from this list during the loop.
            for (int i = _listQueue.Count - 1; i >= 0; --i)
            {
                _listQueue[i].Finish();
            }
            _listQueue.Clear();
        }

        void Update()
        {
            for (int i = 0; i < _listQueue.Count; i++)
            {
                _listQueue[i].Update();
            }
        }
    }
}
