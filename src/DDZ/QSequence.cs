/*
 * Schedules callbacks at cumulative offsets and fires each one once, driven by DoUpdate, which
 * QSequenceMgr calls every frame for each sequence it created. Items are added first, then Start
 * arms the timer; looping copies the item list at Start so that each pass can be refilled after
 * the previous one empties. Time is measured in unscaled seconds, so changing the time scale does
 * not slow a sequence. When the last pass ends, Finish clears everything and removes the sequence
 * from the manager.
 */
using System.Collections.Generic;
using UnityEngine;
namespace DDZ
{
    public class QSequence
    {
        public delegate void SequenceCallback(object[] callbackParams);
        class SequenceItem
        {
            public float startTime;
            public SequenceCallback callback;
            public object[] callbackParams;
        }
        List<SequenceItem> _listSequenceItems = new List<SequenceItem>();
        List<SequenceItem> _listCachedItems = new List<SequenceItem>();
        /// <summary>
        /// 开始了吗
        /// </summary>
        private bool _isStart;

        private bool _isLoop;
        private float _intervalTime;
        private int _loopTime = -1;
        private float _startTime; // 开始时间
        private float _totalDelayTime; // 总延迟时间
        private float timer;

        /// <summary>
        /// 添加一个队列
        /// </summary>
        /// <param name="duration">上一次延时队列开始以后, 多久开始本次延时队列</param>
        /// <param name="callback">回调函数</param>
        /// <param name="callbackParams">回调函数的参数</param>
        public void Add(float duration, SequenceCallback callback, object[] callbackParams = null)
        {
            // Offsets accumulate: Add(1, a) then Add(0.5, b) schedules a at 1.0 s and b at 1.5 s.
            // Clear does not reset this running total.
            _totalDelayTime += duration;
            SequenceItem item = new SequenceItem();
            item.startTime = _totalDelayTime;
            item.callback = callback;
            item.callbackParams = callbackParams;
            _listSequenceItems.Add(item);
        }

        private List<int> _listWait2Remove = new List<int>();

        /// <summary>
        /// 销毁
        /// </summary>
        private void Finish()
        {
            Clear();
            // 从list中移除自己
            QSequenceMgr.Instance.RemoveFromList(this);
        }

        /// <summary>
        /// 销毁
        /// </summary>
        public void DoDestroy()
        {
            Finish();
        }

        /// <summary>
        /// When looping, loopTimes counts passes: any negative value repeats forever, 3 gives three
        /// passes, and 0 or 1 give one. Items added after this call are not in the loop copy.
        /// </summary>
        public void Start(bool isLoop = false, float intervalTime = 0, int loopTimes = -1)
        {
            timer = 0;
            _isLoop = isLoop;
            _intervalTime = intervalTime;
            if (_isLoop)
            {
                _listCachedItems.Clear();
                for (int i = 0; i < _listSequenceItems.Count; i++)
                {
                    _listCachedItems.Add(_listSequenceItems[i]);
                }
            }
            _isStart = true;
            _startTime = 0;
            _loopTime = loopTimes;
        }

        private void Clear()
        {
            _isStart = false;
            _listSequenceItems.Clear();
            _listCachedItems.Clear();
        }

        public void DoUpdate()
        {
            if (_isStart)
            {
                timer += Time.unscaledDeltaTime;
                float now = timer;
                // The elapsed time is compared strictly, so an item at offset 0 fires on the first
                // frame that adds any time.
                for (int i = 0; i < _listSequenceItems.Count; i++)
                {
                    SequenceItem tmpSequence = _listSequenceItems[i];
                    if ((now - _startTime) > tmpSequence.startTime)
                    {
                        try
                        {
                            tmpSequence.callback(tmpSequence.callbackParams);
                        }
                        catch (System.Exception)
                        {
                            // A throwing callback is logged and still counts as fired, so it is
                            // removed and not retried.
                            QDebug.Log("延迟处理的callback出现问题");
                        }
                        // A callback that calls DoDestroy has already cleared the list and
                        // unregistered the sequence, so the pass must stop here without touching
                        // the indices.
                        if (!_isStart)
                        {
                            _listWait2Remove.Clear();
                            return;
                        }
                        
                        _listWait2Remove.Add(i);
                    }
                }
                //倒序的方式移除message
                for (int i = _listWait2Remove.Count - 1; i >= 0; i--)
                {
                    // Indices were collected in ascending order, so removing from the back keeps
                    // the earlier ones valid.
                    _listSequenceItems.RemoveAt(_listWait2Remove[i]);
                    _listWait2Remove.RemoveAt(i);
                }
                if (_listSequenceItems.Count == 0)
                {
                    if (_isLoop)
                    {
                        // 扣除当前次数
                        if (_loopTime > 0)
                        {
                            _loopTime--;
                        }
                        // 无限循环或者有次数循环
                        if (_loopTime > 0 || _loopTime < 0) {
                            for (int i = 0; i < _listCachedItems.Count; i++) {
                                _listSequenceItems.Add(_listCachedItems[i]);
                            }
                            // Later passes start after the interval: with an interval of 2, an
                            // item at offset 1.0 fires once the timer passes 3.0.
                            _startTime = _intervalTime;
                            timer = 0;
                            return;
                        }
                    }
                    Finish();
                }
            }
        }
    }
}
