/*
 * Entry popup for a mode's guide. It shows the mode title and the first reward of the mode's
 * step-two entry, and offers skip or start. Skip opens UIGuideSkipPopupView for the same mode and
 * leaves this popup open beneath it. Start closes this popup, runs the guided table from the
 * mode's JSON config and tracks an analytics event that includes the entry type.
 */
using Cysharp.Text;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;


namespace DDZ.UI
{
    public class UIGuideStartPopupView : UIBaseView
    {
        /// <summary>
        /// Carries the play mode and the entry type; the entry type is only forwarded to analytics.
        /// </summary>
        public class ViewData : UIBaseViewData
        {
            public string playMode;
            public string enterType;
            public override void ClearData()
            {

            }
        }

        private Image imgTitle;
        private Image imgRewardBg;
        private Image imgRewardIcon;
        private Text txtRewardNum;
        private UISoundButton btnSkip;
        private UISoundButton btnStart;

        private string titleImagePath = "UI/Atlas/guide/table/title/font_{0}.png";
        private string playMode;
        private string enterType;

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
            btnSkip = label.CurrentObject() as UISoundButton;
            btnStart = label.CurrentObject() as UISoundButton;
        }

        protected override void Awake()
        {
            base.Awake();
            btnSkip.AddListener(new UnityAction(OnbtnSkipClicked), true, true);
            btnStart.AddListener(new UnityAction(OnbtnStartClicked), true, true);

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
            enterType = (viewData as ViewData).enterType;
            // The null-conditional yields null when guideResult is null; otherwise the first step
            // with the same playMode supplies the rewards.
            GuideStep guideStep = MonoSingleton<GuideMgr>.Instance.guideResult?.stepTwo.Find(
                (GuideStep data) =>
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
            // For a mode "m" the title path becomes UI/Atlas/guide/table/title/font_m.png.
            string path = string.Format(titleImagePath, playMode);
            GameCommon.LoadImage(imgTitle, path, ImageSizeType.NativeSize);

            // Reward widgets are filled only when at least one reward exists, and only from the
            // first one.
            if (lisReward != null && lisReward.Count > 0)
            {
                GameCommon.LoadItemQualityBgByItemId(imgRewardBg, lisReward[0].itemId, lisReward[0].count);
                GameCommon.LoadImageByItemId(imgRewardIcon, "item", lisReward[0].itemId, "imagePath", null, ImageSizeType.NativeSizeScale);
                txtRewardNum.text = GameCommon.ConvertLongNum2DisplayStr(lisReward[0].count);
            }
        }

        private void OnbtnSkipClicked()
        {
            // This popup is not closed here; the skip popup closes it only when the player
            // confirms the skip.
            UIGuideSkipPopupView.ViewData viewData = new UIGuideSkipPopupView.ViewData();
            viewData.playMode = playMode;
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIGuideSkipPopupView>(null, viewData);
        }

        private void OnbtnStartClicked()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIGuideStartPopupView>(true);
            // The config path is built from the mode, so mode "m" loads Config/Guide/m.json.
            MonoSingleton<GuideManager>.Instance.GuideTable(playMode, "Config/Guide/" + playMode + ".json");

            // Records the mode, "first_enter" and the entry type passed in through ViewData.
            string[] gagObj = new string[] { "card1", playMode, "card2", "first_enter", "card3", enterType };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "enter_teach", gagObj);
        }

    }
}
