/*
 * Runs the carnival special-gift page: it asks CarnivalMgr for gift data, then feeds the product
 * list to an EnhancedScroller as its delegate, loads the background and banner images, and reports
 * a gift-show analytics event. RefreshUI is meant to be called again once the data has arrived,
 * because its first call only sends the request. Each enable slides the reward panel in from the
 * right with a DOTween move.
 */
using DG.Tweening;
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
  
    public class UICarnivalGift : MonoBehaviour, IEnhancedScrollerDelegate
    {
        /// <summary>
        /// Public fields so the slide duration and easing can be tuned in the Inspector.
        /// </summary>
        public float _tweenTime = 0.3f;
        public Ease _tweenEase = Ease.InSine;
        private Text _timeText;
        /// <summary>
        /// Template row, used both as the prefab for scroller rows and as the source of the row
        /// height.
        /// </summary>
        UICarnivalGiftItem _cellView;
        bool _isShowScroll;
        EnhancedScroller _scroll;
        Button _helpBtn;
        bool _isSendReq;
        Text _titleText;
        Tween _rewardTween;
        Transform _rewardTrans;
        private DDZ.UI.URLRawImage _bgImg;

        /// <summary>
        /// Must run before RefreshUI and before the panel is enabled; it keeps the banner hidden
        /// until data has been applied.
        /// </summary>
        public void Init()
        {
            _cellView = transform.Find("rewards/gift_item").GetComponent<UICarnivalGiftItem>();
            _scroll = transform.Find("rewards/normal").GetComponent<EnhancedScroller>();
            _timeText = transform.Find("time").GetComponent<Text>();
            _helpBtn = transform.Find("des/Image").GetComponent<Button>();
            _titleText = transform.Find("des/Image/Text").GetComponent<Text>();
            _rewardTrans =  transform.Find("rewards");
            _bgImg = transform.Find("bgImg").GetComponent<DDZ.UI.URLRawImage>();
            _helpBtn.gameObject.SetActive(false);
        }

        public void RefreshUI()
        {
            // The first call always sends a request and returns, even when gift data is already
            // cached, so each page opening fetches fresh data at least once.
            if (MonoSingleton<CarnivalMgr>.Instance.GiftInfo == null || !_isSendReq)
            {
                _isSendReq = true;
                MonoSingleton<CarnivalMgr>.Instance.SendGiftInfoReq();
                return;
            }

            // One-time setup: binding the delegate, the reload and the help listener would
            // otherwise repeat and stack on every refresh.
            if (!_isShowScroll)
            {
                _scroll.Delegate = this;
                _scroll.ReloadData();
                _helpBtn.onClick.AddListener(OnClickHelpBtn);
                _isShowScroll = true;
                _timeText.text = MonoSingleton<CarnivalMgr>.Instance.Info.richTime;
                _titleText.text = MonoSingleton<CarnivalMgr>.Instance.GiftInfo.richDesc;
            }

            var products = MonoSingleton<CarnivalMgr>.Instance.GiftInfo.products;
            var produstsId = "";
            var produstsPrice = "";
            // Joins ids and prices with "_" and no trailing separator, e.g. ids A, B, C give
            // "A_B_C"; an empty list gives "".
            for (var i = 0; i < products.Count; i++)
            {
                string split = (i == products.Count-1 ? "" : "_");
                produstsId = produstsId + products[i].productInfo.id + split;
                produstsPrice = produstsPrice + products[i].productInfo.price + split;

            }
            _bgImg.imgSizeType = ImageSizeType.NativeSize;
            _bgImg.ImgUrl = MonoSingleton<CarnivalMgr>.Instance.GiftInfo.bgUrl;
            _helpBtn.transform.GetComponent<DDZ.UI.URLRawImage>().ImgUrl = MonoSingleton<CarnivalMgr>.Instance.GiftInfo.bannerUrl;
            _helpBtn.transform.GetComponent<DDZ.UI.URLRawImage>().imgSizeType = ImageSizeType.NativeSize;

            // Reveals the banner after a 0.5 second delay, which gives the URL image time to start
            // loading first.
            GameCommon.DelayExecute(0.5f, obj =>
            {
                _helpBtn.gameObject.SetActive(true);
            });
            MonoSingleton<GAHelper>.Instance.GAGiftShow("carnival", produstsId, produstsPrice);
        }

        void OnEnable()
        {
            // _rewardTrans is set only by Init, so enabling before Init skips the tween.
            if(_rewardTrans)
              DoRewardTween();
        }

        void DoRewardTween()
        {
            if(_rewardTween != null)
            {
                // Stops any running slide without jumping it to its end, so the position reset
                // below starts from a known point.
                _rewardTween.Kill(false);
                _rewardTween = null;
            }
            (_rewardTrans as RectTransform).anchoredPosition = new Vector2(352,-69);
            // The target is taken after the reset, so the panel always ends 600 local units left
            // of its reset spot.
            var targetPos = _rewardTrans.localPosition - new Vector3(600,0,0);
            _rewardTween = _rewardTrans.DOLocalMove(targetPos, _tweenTime).SetEase(_tweenEase);
        }
  

        private void OnClickHelpBtn()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            var str = MonoSingleton<CarnivalMgr>.Instance.GiftInfo.ruleDetail;
            MonoSingleton<CarnivalMgr>.Instance.ShowRule(str);
            MonoSingleton<GAHelper>.Instance.GACarnivalRuleClick("special_package");

        }

        /// <summary>
        /// Row count comes straight from the manager's product list, so gift data must be loaded
        /// before ReloadData runs.
        /// </summary>
        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            return MonoSingleton<CarnivalMgr>.Instance.GiftInfo.products.Count;
        }

        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            // All rows share the template's height, so cells of different sizes are not supported.
            return (_cellView.transform as RectTransform).sizeDelta.y;
        }

        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            var cellView = scroller.GetCellView(_cellView) as UICarnivalGiftItem;        
            cellView.RefreshUI(dataIndex);
            return cellView;
        }
    }
}
