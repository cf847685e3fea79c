/*
 * Popup that shows the first reward in the guide manager's finish result. On claim it hands that
 * reward to the shared reward popup and closes itself. Widgets are bound in initView, the button
 * is wired and the images cleared in Awake, and each OnEnable refills the reward widgets.
 */
using Cysharp.Text;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;


namespace DDZ.UI
{
    public class UIGuideRewardPopupView : UIBaseView
    {
        private Image imgRewardBg;
        private Image imgRewardIcon;
        private Text txtRewardNum;
        private UISoundButton btnClaim;

        public override void initView()
        {
            base.initView();
            UIRuntimeComponents label = base.GetComponent<UIRuntimeComponents>();
            // Fields are taken from successive CurrentObject calls after Reset, so the assignment
            // order must match the component list on the object.
            label.Reset();

            imgRewardBg = label.CurrentObject() as Image;
            imgRewardIcon = label.CurrentObject() as Image;
            txtRewardNum = label.CurrentObject() as Text;
            btnClaim = label.CurrentObject() as UISoundButton;
        }

        protected override void Awake()
        {
            base.Awake();
            btnClaim.AddListener(new UnityAction(OnbtnClaimClicked), true, true);
            // Both images are made fully transparent here, before any item image is loaded.
            imgRewardBg.color = Color.clear;
            imgRewardIcon.color = Color.clear;
        }

        protected override void OnEnable()
        {
            base.OnEnable();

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
            // Only reward index 0 is shown, so finishResult must hold at least one reward whenever
            // the view is enabled.
            CommonReward rewards = MonoSingleton<GuideMgr>.Instance.finishResult.rewards[0];

            GameCommon.LoadItemQualityBgByItemId(imgRewardBg, rewards.itemId, rewards.count);
            GameCommon.LoadImageByItemId(imgRewardIcon, "item", rewards.itemId, "imagePath", null, ImageSizeType.NativeSizeScale);
            txtRewardNum.text = GameCommon.ConvertLongNum2DisplayStr(rewards.count);
        }

        private void OnbtnClaimClicked()
        {
            // Rebuilds a one-item list from the same first reward and opens the common reward
            // popup with a confirm label. This view is closed afterwards.
            CommonReward rewards = MonoSingleton<GuideMgr>.Instance.finishResult.rewards[0];

            List<RewardItem> rewardItemList = new List<RewardItem>();
            RewardItem rewardItem = new RewardItem(rewards.itemId, rewards.count, "", 0);
            rewardItemList.Add(rewardItem);

            UIRewardPopupsMgr.Instance.OpenWindowNormal(
                rewardItemList,
                null,
                "确定",
                null,
                "",
                null,
                null);

            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIGuideRewardPopupView>(true);
        }
    }
}
