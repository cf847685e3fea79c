/*
 * The challenge tab of the carnival window, listing tasks in an EnhancedScroller fed from
 * CarnivalMgr.ChallengeInfo. The first RefreshUI call only sends a challenge info request. A later
 * call, once the reply is stored, binds the scroller, texts and images. Each time the tab is
 * enabled after Init, the rewards panel slides in with a DOTween move.
 */
using DDZ.EnhancedUI.EnhancedScroller;
using DDZ.UI;
using DG.Tweening;
using DG.Tweening.Plugins.Options;
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ {
    public class UICarnivalChallenge : MonoBehaviour, IEnhancedScrollerDelegate {
        public float _tweenTime = 0.3f;
        public Ease _tweenEase = Ease.InSine;

        private Text _timeText;
        private UICarnivalChallengeItem _cellView;
        private bool _isShowScroll = false;
        private EnhancedScroller _scroll;
        private Button _helpBtn;
        private bool _isSendReq;
        private Text _titleText;
        private Tween _rewardTween;
        private Transform _rewardTrans;
        private URLRawImage _bgImg;

        public void Init() {
            _cellView = transform.Find("rewards/normal/challenge_item").GetComponent<UICarnivalChallengeItem>();
            _scroll = transform.Find("rewards/normal").GetComponent<EnhancedScroller>();
            _timeText = transform.Find("time").GetComponent<Text>();
            _helpBtn = transform.Find("des/Image").GetComponent<Button>();
            _titleText = transform.Find("des/Image/Text").GetComponent<Text>();
            _rewardTrans = transform.Find("rewards");
            _bgImg = transform.Find("bgImg").GetComponent<URLRawImage>();
            _helpBtn.gameObject.SetActive(false);
        }

        public void RefreshUI() {
            // _isSendReq forces one fresh request on the first call, even if ChallengeInfo is
            // already cached from before.
            if (MonoSingleton<CarnivalMgr>.Instance.ChallengeInfo == null || !_isSendReq) {
                _isSendReq = true;
                MonoSingleton<CarnivalMgr>.Instance.SendChallengeInfoReq();
            } else {
                // The scroller delegate, help listener and texts are set up only once. The
                // background and banner images are updated on every call with data.
                if (!_isShowScroll) {
                    _scroll.Delegate = this;
                    _scroll.ReloadData();
                    _helpBtn.onClick.AddListener(OnClickHelpBtn);
                    _isShowScroll = true;
                    _timeText.text = MonoSingleton<CarnivalMgr>.Instance.Info.richTime;
                    _titleText.text = MonoSingleton<CarnivalMgr>.Instance.ChallengeInfo.richDesc;
                }
                _bgImg.ImgUrl = MonoSingleton<CarnivalMgr>.Instance.ChallengeInfo.bgUrl;
                _helpBtn.transform.GetComponent<URLRawImage>().ImgUrl =
                    MonoSingleton<CarnivalMgr>.Instance.ChallengeInfo.bannerUrl;
                _helpBtn.transform.GetComponent<URLRawImage>().imgSizeType = ImageSizeType.NativeSize;
                // The banner button is hidden in Init and shown 0.5 seconds after each refresh
                // with data.
                GameCommon.DelayExecute(0.5f, obj => { _helpBtn.gameObject.SetActive(true); });
            }
        }

        private void OnEnable()
        {
            // _rewardTrans is null until Init runs, so no slide plays before that.
            if(_rewardTrans)
            {
                DoRewardTween ();
            }
		}
		/// <summary>
		/// Kills any running slide, snaps the panel to (352, -69) and moves it 636 units left, so
		/// it always enters from the same point. With the default values the move takes 0.3 seconds
		/// with InSine easing.
		/// </summary>
		private void DoRewardTween()
		{
			if (_rewardTween != null) {
				_rewardTween.Kill ();
				_rewardTween = null;
			}

			(_rewardTrans as RectTransform).anchoredPosition = new Vector2 (352f, -69f);

			Vector3 coor = _rewardTrans.localPosition - new Vector3 (636, 0, 0);
			_rewardTween = _rewardTrans.DOLocalMove (coor, _tweenTime).SetEase (_tweenEase);
		}

        private void OnClickHelpBtn() {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            var str = MonoSingleton<CarnivalMgr>.Instance.ChallengeInfo.ruleDetail;
            MonoSingleton<CarnivalMgr>.Instance.ShowRule(str);
            MonoSingleton<GAHelper>.Instance.GACarnivalRuleClick(CarnivalType.Challenge);
        }

        #region 嘉年华活动 IEnhancedScrollerDelegate

        /// <summary>
        /// The row count is the length of the sorted challenge list, and every row uses the
        /// template cell's height.
        /// </summary>
        public int GetNumberOfCells(EnhancedScroller scroller) {
            return MonoSingleton<CarnivalMgr>.Instance.ChallengeInfo.challengeTaskInfos.Count;
        }

        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex) {
            return (_cellView.transform as RectTransform).sizeDelta.y;
        }

        /// <summary>
        /// Recycles cells based on the template and lets each item read its own row by dataIndex.
        /// </summary>
        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex) {
            var cellView = scroller.GetCellView(_cellView) as UICarnivalChallengeItem;
            cellView.RefreshUI(dataIndex);
            return cellView;
        }

        #endregion
    }
}
