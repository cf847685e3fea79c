/*
 * Runs the carnival sign-in page, which has two tabs: a free "normal" track and a "supreme" track
 * unlocked by buying a gift. Init adds the tab and scroll components to prefab children at
 * runtime, and RefreshUI first requests sign-in data from CarnivalMgr, then on a later call builds
 * the gift rewards, opens the tab the manager picks, and updates the buy or activated state and
 * the images. Switching tabs toggles the matching panels and starts each tab's scroll list once,
 * on first view. Each enable slides the reward panel in with a DOTween move.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace  DDZ
{
    public class UICarnivalSignIn : MonoBehaviour
    {
        public float _tweenTime = 0.3f;
        public Ease _tweenEase = Ease.InSine;
        /// <summary>
        /// The tab shown last, told to cancel its selected look when another tab is chosen.
        /// </summary>
        UICarnivalSignInTab _lastTab;
        GameObject _normalObj;
        GameObject _supremeObj;

        UICarnivalSignInScroll _signInScroll;
        UICarnivalSignInSupremeScroll _signInSupremeScroll;

        GameObject _giftAlreadyBtn;
        Button _giftBuyBtn;
        Transform _giftRewardParent;
        Text _giftPriceText;

        bool _isInitScroll;
        private Text _timeText;
        private Button _helpBtn;

        /// <summary>
        /// Adds components with AddComponent, so calling Init twice would add duplicate tab and
        /// scroll components.
        /// </summary>
        public void Init()
        {
            Transform parent = transform;
            //tab
            _normalTab = transform.Find("rewards/tabs/normal").gameObject.AddComponent<UICarnivalSignInTab>();
            _normalTab.Init("normal", OnClickTab);
            _supremeTab = transform.Find("rewards/tabs/supreme").gameObject.AddComponent<UICarnivalSignInTab>();
            _supremeTab.Init("supreme", OnClickTab);
            //scroll
            _normalObj = parent.Find("rewards/normal").gameObject;
            _supremeObj = parent.Find("rewards/supreme").gameObject;

            _signInScroll = parent.Find("rewards/normal").gameObject.AddComponent<UICarnivalSignInScroll>();
            _signInSupremeScroll = parent.Find("rewards/supreme").gameObject.AddComponent<UICarnivalSignInSupremeScroll>();

            //gift
            _giftAlreadyBtn = parent.Find("rewards/gift/already_btn").gameObject;
            _giftBuyBtn = parent.Find("rewards/gift/buy_btn").GetComponent<Button>();
            _giftPriceText = parent.Find("rewards/gift/buy_btn/Text").GetComponent<Text>();
            _giftRewardParent = parent.Find("rewards/gift/rewards");

            _giftObj = parent.Find("rewards/gift").gameObject;

            _giftBuyBtn.onClick.AddListener(OnClickGiftBuyBtn);

            //time
            _timeText = parent.Find("time").GetComponent<Text>();

            _helpBtn = parent.Find("des/Image").GetComponent<Button>();
            _titleText = transform.Find("des/Image/Text").GetComponent<Text>();

            _rewardTrans = parent.Find("rewards");
            _bgImg = parent.Find("bgImg").GetComponent<DDZ.UI.URLRawImage>();
            _helpBtn.gameObject.SetActive(false);
        }
        UICarnivalSignInTab _normalTab;
        UICarnivalSignInTab _supremeTab;
        GameObject _giftObj;

        bool _isSendReq;
        Text _titleText;
        bool _isInitNormal;
        bool _isInitSupreme;
        Tween _rewardTween;
        Transform _rewardTrans;
        private DDZ.UI.URLRawImage _bgImg;

        public void RefreshUI()
        {

            // The first call always requests sign-in data and returns, so fresh data is fetched
            // each time the page opens before anything is drawn.
            if (MonoSingleton<CarnivalMgr>.Instance.SignInInfo == null || !_isSendReq)
            {
                _isSendReq = true;
                MonoSingleton<CarnivalMgr>.Instance.SendSignInInfoReq();
                return;
            }
      
            // One-time setup: the gift rewards, the help listener and the first tab selection
            // would otherwise stack up on every refresh.
            if (!_isInitScroll)
            {       
                _isInitScroll = true;
                MonoSingleton<CarnivalMgr>.Instance.CreateRewardItem(MonoSingleton<CarnivalMgr>.Instance.SignInInfo.content,_giftRewardParent, new Color(0.07058824f, 0.38039216f, 0.09411765f));
                _helpBtn.onClick.AddListener(OnClickHelpBtn);
                // The manager decides the first tab; any value other than "normal" opens the
                // supreme tab.
                if (MonoSingleton<CarnivalMgr>.Instance.GetSignInShowType() == "normal")
                {
                    _normalTab.OnClick(false);
                }
                else
                {
                    _supremeTab.OnClick(false);
                }
                _timeText.text = MonoSingleton<CarnivalMgr>.Instance.Info.richTime;
            }

            // isActivate 1 shows the activated mark and 0 the buy button; the gift-show event is
            // sent only while it is still unbought.
            _giftAlreadyBtn.SetActive(MonoSingleton<CarnivalMgr>.Instance.SignInInfo.isActivate == 1);
            _giftBuyBtn.gameObject.SetActive(MonoSingleton<CarnivalMgr>.Instance.SignInInfo.isActivate == 0);
            if (MonoSingleton<CarnivalMgr>.Instance.SignInInfo.isActivate == 0)
            {
                var productInfo = MonoSingleton<CarnivalMgr>.Instance.SignInInfo.productInfo;
                MonoSingleton<GAHelper>.Instance.GAGiftShow("carnival_signin",productInfo.id,productInfo.price);
            }
            // The price text is set even when the buy button is hidden, so it is already right if
            // the button shows later.
            _giftPriceText.text = MonoSingleton<CarnivalMgr>.Instance.SignInInfo.productInfo.price + "元立即激活";
            _bgImg.imgSizeType = ImageSizeType.NativeSize;
            _bgImg.ImgUrl = MonoSingleton<CarnivalMgr>.Instance.SignInInfo.bgUrl;
            _helpBtn.transform.GetComponent<DDZ.UI.URLRawImage>().ImgUrl = MonoSingleton<CarnivalMgr>.Instance.SignInInfo.bannerUrl;
            _helpBtn.transform.GetComponent<DDZ.UI.URLRawImage>().imgSizeType = ImageSizeType.NativeSize;
            // Shows the banner after 0.5 seconds, as in the gift page, so the image can begin
            // loading while it is hidden.
            GameCommon.DelayExecute(0.5f, obj =>
            {
                _helpBtn.gameObject.SetActive(true);
            });

        }
        void OnEnable()
        {
            // Skipped before Init, because _rewardTrans is assigned there.
            if(_rewardTrans)
                DoRewardTween();
        }

        void DoRewardTween()
        {
            if(_rewardTween != null)
            {
                _rewardTween.Kill(false);
                _rewardTween = null;
            }
            (_rewardTrans as RectTransform).anchoredPosition = new Vector2(352,-69);
            // The slide distance is 636 local units, measured from the reset position set just
            // above.
            var targetPos = _rewardTrans.localPosition - new Vector3(636,0,0);
            _rewardTween = _rewardTrans.DOLocalMove(targetPos, _tweenTime).SetEase(_tweenEase);
        }

        private void OnClickHelpBtn()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            var str = MonoSingleton<CarnivalMgr>.Instance.SignInInfo.ruleDetail;
            MonoSingleton<CarnivalMgr>.Instance.ShowRule(str);
            MonoSingleton<GAHelper>.Instance.GACarnivalRuleClick("signin");

        }

        /// <summary>
        /// Reads SignInInfo descriptions, so it must only run after sign-in data has arrived, as it
        /// does from RefreshUI.
        /// </summary>
        private void OnClickTab(string type,UICarnivalSignInTab tab)
        {
            if (_lastTab != null)
            {
                _lastTab.CancelClick();
            }
            _lastTab = tab;
            _normalObj.SetActive(type == "normal");
            _supremeObj.SetActive(type == "supreme");
            // The buy-gift panel belongs to the supreme track and shows only with it.
            _giftObj.SetActive(type == "supreme");
            if (type == "normal")
            {
                _titleText.text = MonoSingleton<CarnivalMgr>.Instance.SignInInfo.richFreeDesc;
                // Each scroll list is set up on its first view only, so a tab that is never opened
                // never builds its list.
                if (!_isInitNormal)
                {
                    _isInitNormal = true;
                    _signInScroll.Init();
                }
            }
            else if (type == "supreme")
            {
                _titleText.text = MonoSingleton<CarnivalMgr>.Instance.SignInInfo.richSupremeDesc;
                if (!_isInitSupreme)
                {
                    _isInitSupreme = true;
                    _signInSupremeScroll.Init();
                }
            }
        }

        private void OnClickGiftBuyBtn()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            var product = MonoSingleton<CarnivalMgr>.Instance.SignInInfo.productInfo;
            MonoSingleton<StoreMgr>.Instance.BuyProductDirect(product.id, product.price, product.name, "1", "", SKProductType.XYNormal);
            MonoSingleton<GAHelper>.Instance.GACarnivalSupremeBuyClick();
            MonoSingleton<GAHelper>.Instance.GAGiftChargeClick("carnival_signin",product.id,product.price);

        }

    }
}
