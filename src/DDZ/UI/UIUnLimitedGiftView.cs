/*
 * Runs the unlimited gift offer screen: a countdown, a progress bar toward a stage target with two
 * stage-reward icons, and four reward slots. All data lives on the UIUnLimitedGiftMgr singleton:
 * infoResult is what the screen shows, and this view also decrements its leftTime each second,
 * while rewardResult holds the outcome of a claim. Awake builds the view, hooks the buttons and
 * four EventCenter events, and reports a BI state that OnDestroy switches back to "hall". A reward
 * event copies rewardResult into infoResult and starts a chain of callbacks and coroutines:
 * normal-reward popup, fly effect, optional stage-reward popup, slot-shift animation, final
 * refresh. isShowingRewardAni blocks button actions for the whole chain.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

namespace DDZ.UI
{
    public class UIUnLimitedGiftView : UIBaseView
    {
        /// <summary>
        /// These references are filled by InitUi from the prefab's UIRuntimeComponents, not by the
        /// Inspector wiring alone.
        /// </summary>
        public Text m_txt_leftTime_Text;
        public Text m_textProgress_Text;
        public Image m_Progress_Image;
        public Text m_txt_num1_Text;
        public Text m_txt_num2_Text;
        public UIUnLimitedGiftItem m_item1_UIUnLimitedGiftItem;
        public UIUnLimitedGiftItem m_item2_UIUnLimitedGiftItem;
        public UIUnLimitedGiftItem m_item3_UIUnLimitedGiftItem;
        public UIUnLimitedGiftItem m_item4_UIUnLimitedGiftItem;
        public RectTransform m_IconBg2_RectTransform;
        public RawImage m_rdImg1_RawImage;
        public RawImage m_rdImg2_RawImage;
        public Text m_textFullProgress_Text;
        public GameObject m_BubbleTips_GameObject;
        public Image m_tips_img_reward_Image;
        public Text m_bubbleTips_text_name_Text;
        public Text m_bubbleTips_text_des_Text;
        public GameObject m_jinbixijie_01_h_GameObject;
        public GameObject m_imgMark_GameObject;
        private List<MButton> ButtonList = new List<MButton>();
        /// <summary>
        /// True from ReceiveHandle until the end of PlayReceiveMoveAni; while set, OnButtonClick
        /// ignores every button except to hide the bubble.
        /// </summary>
        private bool isShowingRewardAni = false;

        public override void initView()
        {
            base.initView();
            InitUi();
        }
        /// <summary>
        /// Each CurrentObject call after Reset is expected to yield the next registered component,
        /// so the order of these assignments must match the prefab's component list; an 'as' cast
        /// to the wrong type leaves the field null rather than throwing.
        /// </summary>
        public void InitUi()
        {
            var runtimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            runtimeComponents.Reset();

            m_txt_leftTime_Text = runtimeComponents.CurrentObject() as Text;
            m_textProgress_Text = runtimeComponents.CurrentObject() as Text;
            m_Progress_Image = runtimeComponents.CurrentObject() as Image;
            m_txt_num1_Text = runtimeComponents.CurrentObject() as Text;
            m_txt_num2_Text = runtimeComponents.CurrentObject() as Text;
            m_item1_UIUnLimitedGiftItem = runtimeComponents.CurrentObject() as UIUnLimitedGiftItem;
            m_item2_UIUnLimitedGiftItem = runtimeComponents.CurrentObject() as UIUnLimitedGiftItem;
            m_item3_UIUnLimitedGiftItem = runtimeComponents.CurrentObject() as UIUnLimitedGiftItem;
            m_item4_UIUnLimitedGiftItem = runtimeComponents.CurrentObject() as UIUnLimitedGiftItem;
            m_IconBg2_RectTransform = runtimeComponents.CurrentObject() as RectTransform;
            m_rdImg1_RawImage = runtimeComponents.CurrentObject() as RawImage;
            m_rdImg2_RawImage = runtimeComponents.CurrentObject() as RawImage;
            m_textFullProgress_Text = runtimeComponents.CurrentObject() as Text;
            m_BubbleTips_GameObject = runtimeComponents.CurrentObject() as GameObject;
            m_tips_img_reward_Image = runtimeComponents.CurrentObject() as Image;
            m_bubbleTips_text_name_Text = runtimeComponents.CurrentObject() as Text;
            m_bubbleTips_text_des_Text = runtimeComponents.CurrentObject() as Text;
            m_jinbixijie_01_h_GameObject = runtimeComponents.CurrentObject() as GameObject;
            m_imgMark_GameObject = runtimeComponents.CurrentObject() as GameObject;
        }

        /// <summary>
        /// Takes over the component's button list and attaches OnButtonClick to each entry;
        /// AddButtonListener finds every button already present, so nothing is added twice.
        /// </summary>
        private void RegisterButton()
        {
            var runtimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = runtimeComponents.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        /// <summary>
        /// Walks backward because RemoveButtonListener removes from this same list; a forward loop
        /// would skip every second entry as indexes shift.
        /// </summary>
        private void UnRegisterButton()
        {
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                RemoveButtonListener(mButton);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        /// <summary>
        /// Clearing the button's listeners first means calling this twice still leaves exactly one
        /// OnButtonClick handler.
        /// </summary>
        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!ButtonList.Contains(mButton))
                {
                    ButtonList.Add(mButton);
                }
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }

        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }

        /// <summary>
        /// InitView runs before buttons and events are hooked, so the first RefreshUI and the
        /// countdown start from whatever infoResult already holds.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            InitView();
            RegisterButton();
            RegisterEventHandler();
            EventCenter.Instance.SendEvent(EventType.EVENT_CHANGE_BI_STATE, "hall_wujin");
        }

        /// <summary>
        /// Each handler here must be removed with the same delegate in UnRegisterEventHandler,
        /// which OnDestroy calls; otherwise the event center would keep calling into a destroyed
        /// view.
        /// </summary>
        public void RegisterEventHandler()
        {
            EventCenter.Instance.Register(EventType.UI_UNLIMITED_GIFT_INFO, RefreshUI);
            EventCenter.Instance.Register(EventType.UI_UNLIMITED_GIFT_REWARD, ReceiveReward);
            EventCenter.Instance.Register(EventType.UI_UNLIMITED_GIFT_POP, ResetBubble);
            EventCenter.Instance.Register(EventType.UI_UNLIMITED_GIFT_ERROR, ReceiveError);
        }

        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(EventType.UI_UNLIMITED_GIFT_INFO, RefreshUI);
            EventCenter.Instance.Unregister(EventType.UI_UNLIMITED_GIFT_REWARD, ReceiveReward);
            EventCenter.Instance.Unregister(EventType.UI_UNLIMITED_GIFT_POP, ResetBubble);
            EventCenter.Instance.Unregister(EventType.UI_UNLIMITED_GIFT_ERROR, ReceiveError);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterButton();
            UnRegisterEventHandler();
            EventCenter.Instance.SendEvent(EventType.EVENT_CHANGE_BI_STATE, "hall");
        }

        public override void OnAddListener()
        {
        }

        public override void OnRemoveListener()
        {
        }

        /// <summary>
        /// Matched against MButton.eventID; black_mask and BG have no case, so clicking them only
        /// hides the bubble tip.
        /// </summary>
        private enum MButtonEventID
        {
            black_mask = 1,
            BG = 2,
            BtnClose = 3,
            RuleClose = 4,
            RawImage_01 = 5,
            RawImage_02 = 6,

        }

        /// <summary>
        /// The Animator component is destroyed one second after opening, and the countdown
        /// coroutine starts here, not in OnEnable.
        /// </summary>
        public void InitView()
        {
            RefreshUI();
            GameCommon.DelayCallBack(1.0f, DisableAnimator);
            StartCoroutine(TimeCounter());
        }

        public void SetView()
        {

        }

        /// <summary>
        /// Order matters: the bubble is hidden on any fresh click before the animation check, so
        /// even during the claim animation a click still dismisses the tip.
        /// </summary>
        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }
            if (mButton.HasBeenClicked())
            {
                return;
            }

            m_BubbleTips_GameObject.SetActive(false);

            if (isShowingRewardAni)
            {
                return;
            }

            switch (mButton.eventID)
            {

                case (int)MButtonEventID.BtnClose:
                    {
                        CloseView();
                        break;
                    }
                case (int)MButtonEventID.RuleClose:
                    {
                        OpenRule();
                        break;
                    }
                case (int)MButtonEventID.RawImage_01:
                    {
                        ShowStageBubble(0);
                        break;
                    }
                case (int)MButtonEventID.RawImage_02:
                    {
                        ShowStageBubble(1);
                        break;
                    }
                default:
                    break;
            }

        }

        /// <summary>
        /// Besides closing the window, reports the red point key for this offer.
        /// </summary>
        void CloseView()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIUnLimitedGiftView>(true);
            MonoSingleton<RedPointMgr>.Instance.SendOneRedPoint("infiniteSurpriseBundle");
        }

        /// <summary>
        /// Counts down the manager's shared leftTime, not a local copy. Example: leftTime 3 shows 2
        /// at once, then 1 and 0 a second apart, and the view closes after the third wait; if
        /// leftTime is already 0 at start, the view closes immediately.
        /// </summary>
        IEnumerator TimeCounter()
        {
            WaitForSeconds forSeconds = WaitForTimeMgr.Instance.GetWaitForSeconds(1.0f);
            while (MonoSingleton<UIUnLimitedGiftMgr>.Instance.infoResult.leftTime > 0)
            {
                MonoSingleton<UIUnLimitedGiftMgr>.Instance.infoResult.leftTime--;
                m_txt_leftTime_Text.text = GameUtils.GetLastTimeStrFor2Unit(MonoSingleton<UIUnLimitedGiftMgr>.Instance.infoResult.leftTime);
                yield return forSeconds;
            }
            if (MonoSingleton<UIUnLimitedGiftMgr>.Instance.infoResult.leftTime <= 0)
            {
                CloseView();
            }
        }

        /// <summary>
        /// Opens the common rule window only when a "rule" config entry for this offer exists; a
        /// missing title or content key leaves that field at its default.
        /// </summary>
        private void OpenRule()
        {
            if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem(
                "rule", out var item, "infiniteSurpriseBundle"))
            {
                CommonRuleViewData data = new CommonRuleViewData();
                if (item.TryGetString(out var title, "title"))
                {
                    data.title = title;
                }

                if (item.TryGetString(out var content, "content"))
                {
                    data.content = content;
                }
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICommonRule>(null, data);
            }
        }

        private void DisableAnimator()
        {
            var animator = gameObject.GetComponent<Animator>();
            if (animator != null)
            {
                Destroy(animator);
            }
        }

        /// <summary>
        /// Only the first slot's click is toggled, since it is the slot shown with the extra flag
        /// in RefreshUI; ReceiveError also re-enables it.
        /// </summary>
        private void SetPlayingAni(bool isPlaying)
        {
            isShowingRewardAni = isPlaying;
            m_item1_UIUnLimitedGiftItem.SetClickEnabled(!isPlaying);
        }

        /// <summary>
        /// Returns early when no info has arrived. Slots whose index is past the end of
        /// normalRewards are not touched, so with two rewards items 3 and 4 keep their previous
        /// contents.
        /// </summary>
        private void RefreshUI()
        {
            UnlimitedGiftInfoResult data = MonoSingleton<UIUnLimitedGiftMgr>.Instance.infoResult;
            if (data == null)
            {
                return;
            }
            m_txt_leftTime_Text.text = GameUtils.GetLastTimeStrFor2Unit(data.leftTime);
            // The mark is shown only for showType 1.
            m_imgMark_GameObject.SetActive(data.showType == 1);
            RefreshProgress();
            if (data.stageRewards.contents.Count > 0)
            {
                GameCommon.LoadRawImageByItemId(m_rdImg1_RawImage, "item",
                    data.stageRewards.contents[0].itemId, "imagePath");
                m_txt_num1_Text.text = GameCommon.ConvertLongNum2DisplayStr(data.stageRewards.contents[0].count);
                // The second stage icon and count are updated only when a second stage reward
                // exists.
                if (data.stageRewards.contents.Count > 1)
                {
                    GameCommon.LoadRawImageByItemId(m_rdImg2_RawImage, "item",
                        data.stageRewards.contents[1].itemId, "imagePath");
                    m_txt_num2_Text.text = GameCommon.ConvertLongNum2DisplayStr(data.stageRewards.contents[1].count);
                }
            }
            if (data.normalRewards.Count > 0)
            {
                m_item1_UIUnLimitedGiftItem.SetView(data.normalRewards[0], true);
            }
            if (data.normalRewards.Count > 1)
            {
                m_item2_UIUnLimitedGiftItem.SetView(data.normalRewards[1]);
            }
            if (data.normalRewards.Count > 2)
            {
                m_item3_UIUnLimitedGiftItem.SetView(data.normalRewards[2]);
            }
            if (data.normalRewards.Count > 3)
            {
                m_item4_UIUnLimitedGiftItem.SetView(data.normalRewards[3]);
            }
        }

        /// <summary>
        /// Bar width is 335 scaled by progress over target, capped at full and floored at 26 so a
        /// small value stays visible. Example: progress 50 of 200 gives 83.75; progress 5 of 200
        /// gives 8.375, raised to 26; progress 300 of 200 gives 335.
        /// </summary>
        private void RefreshProgress()
        {
            UnlimitedGiftInfoResult data = MonoSingleton<UIUnLimitedGiftMgr>.Instance.infoResult;
            var sizeDelta = m_Progress_Image.rectTransform.sizeDelta;
            var progress = data.progress;
            sizeDelta.x = 335 * Mathf.Min(1f, progress / (float)data.stageRewards.progressTarget);
            sizeDelta.x = Mathf.Max(26, sizeDelta.x);
            m_Progress_Image.rectTransform.sizeDelta = sizeDelta;
            m_textProgress_Text.text = data.progress.ToString();
            m_textFullProgress_Text.text = "/" + data.stageRewards.progressTarget.ToString();
        }

        /// <summary>
        /// Shows the bar as complete and sets the current value to the target read from the
        /// "/target" label, which still holds the previous stage's target because RefreshProgress
        /// has not run since the new data was copied in.
        /// </summary>
        private void RefreshFullProgress()
        {
            var sizeDelta = m_Progress_Image.rectTransform.sizeDelta;
            sizeDelta.x = 335;
            m_Progress_Image.rectTransform.sizeDelta = sizeDelta;
            m_textProgress_Text.text = m_textFullProgress_Text.text.Replace("/", "");
        }

        /// <summary>
        /// Copies the claim result into infoResult first, but the screen keeps showing old values
        /// until ReceiveHandle2 or PlayReceiveMoveAni refresh it, so the animation starts from the
        /// pre-claim layout.
        /// </summary>
        private void ReceiveReward()
        {
            MonoSingleton<UIUnLimitedGiftMgr>.Instance.infoResult.normalRewards =
                MonoSingleton<UIUnLimitedGiftMgr>.Instance.rewardResult.normalRewards;
            MonoSingleton<UIUnLimitedGiftMgr>.Instance.infoResult.stageRewards =
                MonoSingleton<UIUnLimitedGiftMgr>.Instance.rewardResult.stageRewards;
            MonoSingleton<UIUnLimitedGiftMgr>.Instance.infoResult.progress =
                MonoSingleton<UIUnLimitedGiftMgr>.Instance.rewardResult.progress;
            m_BubbleTips_GameObject.SetActive(false);
            ReceiveHandle();
        }

        /// <summary>
        /// Merges both lists into one popup; when there is nothing to show, the callback is called
        /// directly so the claim chain still continues.
        /// </summary>
        private void ShowRecvReward(List<OneRewardInfo> normalRewards, List<OneRewardInfo> stageRewards, RewardPopupsCallback callBack)
        {
            List<RewardItem> rewardList = new List<RewardItem>();
            AddRewardItem(normalRewards, rewardList);
            AddRewardItem(stageRewards, rewardList);
            if (rewardList.Count > 0)
            {
                UIRewardPopupsMgr.Instance.OpenWindowNormal(rewardList, callBack);
            }
            else
            {
                callBack();
            }
        }

        /// <summary>
        /// A null list adds nothing; an item missing from the "item" config still gets an entry
        /// with an empty picture and description.
        /// </summary>
        private void AddRewardItem(List<OneRewardInfo> rewards, List<RewardItem> rewardList)
        {
            if (rewards != null)
            {
                for (int i = 0; i < rewards.Count; i++)
                {
                    OneRewardInfo reward = rewards[i];
                    string pic = string.Empty;
                    string itemDes = string.Empty;
                    long Num = reward.count;
                    if (Singleton<ConfigFormMgr>.Instance.TryGetString(
                            "item", out var itemPic, reward.itemId, "imagePath"))
                    {
                        pic = itemPic;
                    }
                    if (Singleton<ConfigFormMgr>.Instance.TryGetString(
                            "item", out var item, reward.itemId, "desc"))
                    {
                        itemDes = item;
                    }
                    rewardList.Add(new RewardItem(reward.itemId, pic, itemDes, Num));
                }
            }
        }

        /// <summary>
        /// First step of the claim chain: lock input, mark the first slot received, and show its
        /// normal rewards; NormalRewardPopEnd runs when the popup ends.
        /// </summary>
        private void ReceiveHandle()
        {
            SetPlayingAni(true);
            m_item1_UIUnLimitedGiftItem.SetHasReceived();
            ShowRecvReward(MonoSingleton<UIUnLimitedGiftMgr>.Instance.rewardResult.receiveNormalRewards, null, NormalRewardPopEnd);
        }

        /// <summary>
        /// Closes the popup and sends the first slot's icon flying to the stage area before the
        /// timed part of the chain.
        /// </summary>
        private void NormalRewardPopEnd()
        {
            UIRewardPopupsMgr.Instance.CloseWindowNormal();
            m_item1_UIUnLimitedGiftItem.FlyCollectAni(m_IconBg2_RectTransform.position);
            StartCoroutine(ReceiveHandle2());
        }

        /// <summary>
        /// After 0.71 s the effect object is shown for 0.5 s. If a stage reward was also claimed,
        /// the bar is shown full and a second popup runs; otherwise the bar moves to the new
        /// progress and the chain goes straight on.
        /// </summary>
        IEnumerator ReceiveHandle2()
        {
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.71f);
            m_jinbixijie_01_h_GameObject.SetActive(true);
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.5f);
            m_jinbixijie_01_h_GameObject.SetActive(false);
            if (MonoSingleton<UIUnLimitedGiftMgr>.Instance.rewardResult.receiveStageRewards != null &&
                MonoSingleton<UIUnLimitedGiftMgr>.Instance.rewardResult.receiveStageRewards.Count > 0)
            {
                RefreshFullProgress();
                ShowRecvReward(null, MonoSingleton<UIUnLimitedGiftMgr>.Instance.rewardResult.receiveStageRewards,
                    ReceiveHandle3);
            }
            else
            {
                RefreshProgress();
                ReceiveHandle3();
            }
        }

        /// <summary>
        /// Reached from both branches of ReceiveHandle2, including the one that opened no popup.
        /// </summary>
        private void ReceiveHandle3()
        {
            UIRewardPopupsMgr.Instance.CloseWindowNormal();
            StartCoroutine(PlayReceiveMoveAni());
        }

        /// <summary>
        /// The four slots shift left by one: slot 1 plays its out animation and is hidden by zero
        /// scale, slots 2-4 move toward their left neighbours, then all return to their recorded
        /// places with new data so the row looks advanced. Total length is
        /// 0.22+0.22+0.22+0.12+0.32+0.5 = 1.6 s before input unlocks.
        /// </summary>
        IEnumerator PlayReceiveMoveAni()
        {
            // Positions are saved first so MoveToRecordPos can put slots 2-4 back after they move.
            m_item1_UIUnLimitedGiftItem.RecordPos();
            m_item2_UIUnLimitedGiftItem.RecordPos();
            m_item3_UIUnLimitedGiftItem.RecordPos();
            m_item4_UIUnLimitedGiftItem.RecordPos();

            m_item1_UIUnLimitedGiftItem.PlayRvOuAni();
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.22f);
            m_item1_UIUnLimitedGiftItem.transform.localScale = Vector3.zero;//先隐藏
            m_item1_UIUnLimitedGiftItem.PlayRvMoveEndAni();
            m_item2_UIUnLimitedGiftItem.PlayRvMoveStartAni(m_item1_UIUnLimitedGiftItem);
            m_item3_UIUnLimitedGiftItem.PlayRvMoveStartAni(m_item2_UIUnLimitedGiftItem, false);
            m_item4_UIUnLimitedGiftItem.PlayRvMoveStartAni(m_item3_UIUnLimitedGiftItem, false);

            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.22f);
            // Each slot takes its right neighbour's icon before RefreshUI, so the moved icons stay
            // visible while the new data loads.
            m_item1_UIUnLimitedGiftItem.SetRdIconImg(m_item2_UIUnLimitedGiftItem.GetRdIconImg());
            m_item2_UIUnLimitedGiftItem.SetRdIconImg(m_item3_UIUnLimitedGiftItem.GetRdIconImg());
            m_item3_UIUnLimitedGiftItem.SetRdIconImg(m_item4_UIUnLimitedGiftItem.GetRdIconImg());
            RefreshUI();
            m_item1_UIUnLimitedGiftItem.transform.localScale = Vector3.one;
            m_item1_UIUnLimitedGiftItem.ShowRdIcon();
            m_item1_UIUnLimitedGiftItem.SetGray(false);

            // Slots return to their saved places and slot 4 animates in as the new last reward.
            m_item2_UIUnLimitedGiftItem.MoveToRecordPos();
            m_item3_UIUnLimitedGiftItem.MoveToRecordPos();
            m_item4_UIUnLimitedGiftItem.MoveToRecordPos();
            m_item4_UIUnLimitedGiftItem.PlayRvInAni();

            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.22f); //移动完毕
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.12f); // 出现动画
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.32f); //点亮时间
            m_item1_UIUnLimitedGiftItem.PlayNormalAni();
            m_item2_UIUnLimitedGiftItem.PlayNormalAni();
            m_item3_UIUnLimitedGiftItem.PlayNormalAni();
            m_item4_UIUnLimitedGiftItem.PlayNormalAni();
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.5f); //点亮时间
            SetPlayingAni(false);
        }

        /// <summary>
        /// Ignores an index with no stage reward. The item id and position are stored on the
        /// manager and read back by ResetBubble, the same handler the UI_UNLIMITED_GIFT_POP event
        /// uses.
        /// </summary>
        private void ShowStageBubble(int index)
        {
            if (MonoSingleton<UIUnLimitedGiftMgr>.Instance.infoResult.stageRewards.contents.Count > index)
            {
                MonoSingleton<UIUnLimitedGiftMgr>.Instance.PopItemId = MonoSingleton<UIUnLimitedGiftMgr>.Instance.infoResult.stageRewards.contents[index].itemId;
                MonoSingleton<UIUnLimitedGiftMgr>.Instance.PopPosition = index == 0 ? m_rdImg1_RawImage.transform.position : m_rdImg2_RawImage.transform.position;
                ResetBubble();
            }
        }

        /// <summary>
        /// The bubble is shown and moved even when no item id is set; its image and texts then keep
        /// their previous values.
        /// </summary>
        private void ResetBubble()
        {
            m_BubbleTips_GameObject.SetActiveEx(true);
            m_BubbleTips_GameObject.GetComponent<RectTransform>().position = MonoSingleton<UIUnLimitedGiftMgr>.Instance.PopPosition;
            var itemId = MonoSingleton<UIUnLimitedGiftMgr>.Instance.PopItemId;
            if (!string.IsNullOrEmpty(itemId))
            {
                GameCommon.LoadImageByItemId(m_tips_img_reward_Image, "item",
                    itemId, "imagePath",null, ImageSizeType.NativeSizeScale);
                if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("item", out var cfg, itemId))
                {
                    if (cfg.TryGetString(out var name, "name"))
                    {
                        m_bubbleTips_text_name_Text.text = name;
                    }
                    if (cfg.TryGetString(out var desc, "desc"))
                    {
                        m_bubbleTips_text_des_Text.text = desc;
                    }
                }
            }
        }

        /// <summary>
        /// Re-enables the first slot's click after a failed request, without clearing
        /// isShowingRewardAni.
        /// </summary>
        private void ReceiveError()
        {
            m_item1_UIUnLimitedGiftItem.SetClickEnabled(true);
        }
    }
}
