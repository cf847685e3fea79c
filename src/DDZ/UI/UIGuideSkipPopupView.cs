/*
 * Confirmation popup for skipping a mode's guide. It takes the play mode from ViewData, finds that
 * mode's step-two entry in the guide manager, and shows the mode's title image and the step's
 * first reward. Back and close only dismiss it. Skip closes this popup and the start popup, sets
 * the quick-start flag, reports the guide finished for the mode and tracks an analytics event.
 */
using Cysharp.Text;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;


namespace DDZ.UI
{
    public class UIGuideSkipPopupView : UIBaseView
    {
        /// <summary>
        /// Carries the play mode from the opener (UIGuideStartPopupView passes it) into
        /// InitViewByData.
        /// </summary>
        public class ViewData : UIBaseViewData
        {
            public string playMode;
            public override void ClearData()
            {

            }
        }

        private Image imgTitle;
        private Image imgRewardBg;
        private Image imgRewardIcon;
        private Text txtRewardNum;
        private UISoundButton btnBack;
        private UISoundButton btnSkip;
        private UISoundButton btnClose;

        /// <summary>
        /// Formatted with the play mode to build the title sprite path.
        /// </summary>
        private string titleImagePath = "UI/Atlas/guide/table/title/font_{0}.png";
        private string playMode;

        /// <summary>
        /// Rewards of the matching guide step. The field is not assigned when no step matches or
        /// the guide data is missing.
        /// </summary>
        private List<RewardItem> lisReward;

        public override void initView()
        {
            base.initView();
            UIRuntimeComponents label = base.GetComponent<UIRuntimeComponents>();
            // Fields are taken from successive CurrentObject calls, so this order must match the
            // component list on the object.
            label.Reset();

            imgTitle = label.CurrentObject() as Image;
            imgRewardBg = label.CurrentObject() as Image;
            imgRewardIcon = label.CurrentObject() as Image;
            txtRewardNum = label.CurrentObject() as Text;
            btnBack = label.CurrentObject() as UISoundButton;
            btnSkip = label.CurrentObject() as UISoundButton;
            btnClose = label.CurrentObject() as UISoundButton;
        }

        protected override void Awake()
        {
            base.Awake();
            btnBack.AddListener(new UnityAction(OnbtnBackClicked), true, true);
            btnSkip.AddListener(new UnityAction(OnbtnSkipClicked), true, true);
            // The close button shares the back handler, so both only dismiss this popup.
            btnClose.AddListener(new UnityAction(OnbtnBackClicked), true, true);

            imgRewardBg.color = Color.clear;
            imgRewardIcon.color = Color.clear;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
        }

        public override void InitViewByData(UIBaseViewData viewData)
        {
            base.InitViewByData(viewData);

            playMode = (viewData as ViewData).playMode;
            // The null-conditional yields null when guideResult is null; otherwise the first step
            // whose playMode equals the passed mode is used.
            GuideStep guideStep = MonoSingleton<GuideMgr>.Instance.guideResult?.stepTwo.Find((GuideStep data) =>
            {
                return data.playMode == playMode;
            });
            if (guideStep != null) lisReward = guideStep.rewards;

            SetView();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void OnAddListener()
        {
            base.OnAddListener();
        }

        public override void OnRemoveListener()
        {
            base.OnRemoveListener();
        }

        private void SetView()
        {
            // For a mode "m" the path becomes UI/Atlas/guide/table/title/font_m.png.
            string path = string.Format(titleImagePath, playMode);
            GameCommon.LoadImage(imgTitle, path, ImageSizeType.NativeSize);

            // Reward widgets are filled only when at least one reward exists, and only from the
            // first one.
            if (lisReward!=null && lisReward.Count>0)
            {
                GameCommon.LoadItemQualityBgByItemId(imgRewardBg, lisReward[0].itemId, lisReward[0].count);
                GameCommon.LoadImageByItemId(imgRewardIcon, "item", lisReward[0].itemId, "imagePath", null, ImageSizeType.NativeSizeScale);
                txtRewardNum.text = GameCommon.ConvertLongNum2DisplayStr(lisReward[0].count);
            }
        }

        private void OnbtnBackClicked()
        {

            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIGuideSkipPopupView>(true);
        }

        private void OnbtnSkipClicked()
        {
            // Closes this popup and the start popup before sending the finish request with 1. The
            // analytics pairs record the mode and "pass".
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIGuideSkipPopupView>(true);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIGuideStartPopupView>(true);

            MonoSingleton<LobbyMgr>.Instance.isQuickStart = true;
            MonoSingleton<GuideMgr>.Instance.SendFinishGuide(playMode, 1);


            string[] gagObj = new string[] { "card1", playMode, "card2", "pass" };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "enter_teach", gagObj);
        }

    }
}
