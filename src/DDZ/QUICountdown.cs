/*
 * Shows a whole-second countdown on the Text component of the same object and reports progress
 * through callbacks. InitUI must run first to bind the label and the optional font paths; Play
 * then loads the start value, draws it and starts ticking. Once per second of unscaled time,
 * Update lowers the count and calls CountingDown, which redraws, requests the near-end font in the
 * last seconds, stops and fires the finish callback after zero, and fires the per-tick callback on
 * every tick. SetLabel builds the text through a display cap and the GameCommon formatter for the
 * chosen format.
 */
using UnityEngine;
using UnityEngine.UI;
namespace DDZ
{
    /// <summary>
    /// 倒计时
    /// </summary>
    public class QUICountdown : MonoBehaviour
    {
        private float time;

        private UnityEngine.UI.Text _lblCountdown;
        public UnityEngine.UI.Text lblCountdown { get { return _lblCountdown; } }

        private VoidDelegateArg1 _onEachFrame;
        private VoidDelegateArg1 _onFinished;
        private object _paramFrame;
        private object _paramFinish;

        /// <summary>
        /// 倒计时样式
        /// </summary>
        private CountdownFormat _countdownFormat = CountdownFormat.SS;

        /// <summary>
        /// 是否开启了计时
        /// </summary>
        private bool _isStart;

        /// <summary>
        /// 真实倒计时
        /// </summary>
        private int _realNum;
        /// <summary>
        /// 展示的时间
        /// </summary>
        private int _showNum;
        /// <summary>
        /// 最大倒计时时长(优先级大于format值长度)
        /// </summary>
        private int _showMaxNum;
        private bool _onlyNumber;

        private string _leftStr = string.Empty;
        private string _rightStr = string.Empty;
        //零
        private string _zeroStr = "0";


        public bool isPlaying
        {
            get { return _isStart; }
        }

        public void InitUI(string defaultFontPath = "", string nearEndFontPath = "", int changeFontLeftTime = 3)
        {
            time = 0f;
            // The next line throws if this object has no Text component.
            _lblCountdown = gameObject.transform.GetComponent<Text>();
            _lblCountdown.text = "";
            _defaultFontPath = defaultFontPath;
            _nearEndFontPath = nearEndFontPath;
            _changeFontLeftTime = changeFontLeftTime;
        }

        private string _defaultFontPath;
        private string _nearEndFontPath;
        private int _changeFontLeftTime;

        ///真实的倒计时数字
        public int GetCurrentNum()
        {
            return _realNum;
        }
        /// <summary>
        /// showMaxNum caps only the shown value; zero or a negative value means no cap. The default
        /// font is requested again on each call, and it is applied only if the asset loads and the
        /// label still exists.
        /// </summary>
        public void Play(int startNum, 
            CountdownFormat format = CountdownFormat.SS, 
            int showMaxNum = -1, 
            VoidDelegateArg1 callbackFinish = null, object paramFinish = null,
            VoidDelegateArg1 callbackFrame = null, object paramFrame = null,
            bool onlyNumber = true)
        {
            time = 0f;
            _realNum = startNum;
            _paramFrame = paramFrame;
            _paramFinish = paramFinish;
            _showMaxNum = showMaxNum;
            _countdownFormat = format;
            this._isStart = true;
            this._onEachFrame = callbackFrame;
            this._onFinished = callbackFinish;
            _onlyNumber = onlyNumber;// 纯数字
            SetLabel();
            if (!string.IsNullOrEmpty(_defaultFontPath))
            {
                ResourceMgr.Instance.LoadAsync(_defaultFontPath, typeof(Font), (res) =>
                {
                    if(res == null || _lblCountdown == null)
                    {
                        return;
                    }

                    Font font = (Font)res;
                    _lblCountdown.font = font;
                });
            }
        }

        /// <summary>
        /// Resumes ticking with the current count and partial second unchanged; the label is not
        /// redrawn until the next tick.
        /// </summary>
        public void Play()
        {
            _isStart = true;
        }

        public void SetLeftAndRightStr(string leftStr = "", string rightStr = "", string zeroStr = "...")
        {
            // zeroStr replaces the initial "0" shown once the count reaches zero; its own default
            // is "...".
            _leftStr = leftStr;
            _zeroStr = zeroStr;
            _rightStr = rightStr;
        }

        private void SetLabel()
        {
            // Example: a cap of 99 with 120 seconds left shows 99 until the real count falls to
            // 99.
            if (_showMaxNum > 0 && _realNum > _showMaxNum)
            {
                _showNum = _showMaxNum;
            }
            else
            {
                _showNum = _realNum;
            }

            if (_showNum <= 0)
            {
                _lblCountdown.text = _leftStr + _zeroStr + _rightStr;
                return;
            }
            // A format not matched below leaves the label text as it was.
            if (_countdownFormat == CountdownFormat.HHMMSS)
            {
                _lblCountdown.text = _leftStr + GameCommon.FormatTimeByHHMMSS(_showNum) + _rightStr;
                return;
            }
            if (_countdownFormat == CountdownFormat.HHMM)
            {
                _lblCountdown.text = _leftStr + GameCommon.FormatTimeByHHMM(_showNum, _onlyNumber) + _rightStr;
                return;
            }
            if (_countdownFormat == CountdownFormat.MMSS)
            {
                _lblCountdown.text = _leftStr + GameCommon.FormatTimeByMMSS(_showNum, _onlyNumber) + _rightStr;
                return;
            }
            if (_countdownFormat == CountdownFormat.SS)
            {
                _lblCountdown.text = _leftStr + GameCommon.FormatTimeBySS(_showNum) + _rightStr;
                return;
            }
        }

        /// <summary>
        /// 停止倒计时
        /// </summary>
        public void Stop()
        {
            _isStart = false;

            _lblCountdown.text = "";
        }

        void Update()
        {
            if (!_isStart)
            {
                return;
            }

            time += Time.unscaledDeltaTime;
            // Time beyond one second is dropped rather than carried over, so each tick lands
            // slightly after a full second.
            if (time >= 1f)
            {
                time = 0;

                // 倒计时
                _realNum--;
                // Trace for Play(3): the label reads 2, 1 and then the zero text after one, two
                // and three seconds; the fourth second takes the count to -1, which stops ticking
                // and fires the finish callback.
                CountingDown();
            }
        }

        private void CountingDown()
        {
            if (_realNum >= 0)
            {
                SetLabel();
                // With the default of 3, the near-end font is requested again on each of the ticks
                // at 3, 2, 1 and 0.
                if (_realNum <= _changeFontLeftTime)
                {
                    if (!string.IsNullOrEmpty(_nearEndFontPath))
                    {
                        ResourceMgr.Instance.LoadAsync(_nearEndFontPath, typeof(Font), (res) =>
                        {
                            if (res == null || _lblCountdown == null)
                            {
                                return;
                            }

                            Font font = (Font)res;
                            _lblCountdown.font = font;
                        });
                    }
                }
            }
            else
            {
                _isStart = false;
                if (_onFinished != null)
                {
                    _onFinished(_paramFinish);
                }
            }
            // This also runs on the finishing tick, after the finish callback.
            if (_onEachFrame != null)
            {
                _onEachFrame(_paramFrame);
            }
        }
    }
}
