/*
 * A scene component that keeps every sequence it creates in a list and calls DoUpdate on each one
 * per frame; sequences leave through RemoveFromList when they finish or are destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DDZ
{
    public class QSequenceMgr : MonoBehaviour
    {
        public static QSequenceMgr Instance;

        void Awake()
        {
            // Sequences call back through this field when they finish, so it has to be set before
            // any of them does.
            Instance = this;
        }

        List<QSequence> _listSequence = new List<QSequence>();

        public QSequence CreateSequence()
        {
            QSequence sequence = new QSequence();
            Add2List(sequence);
            return sequence;
        }

        private void Add2List(QSequence sequence)
        {
            if (sequence != null)
            {
                _listSequence.Add(sequence);
            }
        }

        public void RemoveFromList(QSequence sequence)
        {
            if (sequence != null && _listSequence.Contains(sequence))
            {
                _listSequence.Remove(sequence);
            }
        }

        /// <summary>
        /// 销毁游戏物体时;
        /// </summary>
        public void OnDestroy()
        {
            for (int i = 0; i < _listSequence.Count; i++)
            {
                _listSequence[i].DoDestroy();
            }
            _listSequence.Clear();
        }

        void Update()
        {
            // A sequence that finishes here removes itself, which shifts the next one into index
            // i, so that one is not ticked until the following frame.
            for (int i = 0; i < _listSequence.Count; i++)
            {
                _listSequence[i].DoUpdate();
            }
        }
    }
}
