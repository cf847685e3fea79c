/*
 * Drives the screen for a 5×5 block mini-game whose state lives in the UICrushMgr singleton.
 * Buttons and EventCenter handlers are hooked up in Awake and released in OnDestroy. A click sends
 * a request to the server; the reply event replays each board update with a short delay, then
 * shows any rewards and asks for fresh base info. The manager's isPlaying and isLianxu flags are
 * shared by the click handler, the replay loop, reconnects and closing. Separate panels show
 * collection tiers, a reward preview and a shop where a slider picks how many items to buy with
 * diamonds.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using QFramework;
using DG.Tweening;

namespace DDZ.UI
{
    /// <summary>
    /// Receives server-driven refreshes only through the EventCenter handlers registered in
    /// RegisterEventHandler, so any new server message needs a matching Register and Unregister
    /// pair.
    /// </summary>
    public class UICrushView : UIBaseView
    {
        /// <summary>
        /// OnButtonClick casts each MButton's integer eventID to this enum, so these numbers must
        /// match the IDs set on the buttons; an unknown ID falls to the default case and does
        /// nothing.
        /// </summary>
        private enum MButtonEventID
        {
            collectBtn = 1,
            click1 = 2,
            clickLianxu = 3,
            clickCancel = 4,
            rewardPreBtn = 5,
            closeBtn = 6,
            ruleBtn = 7,
            itemBtn = 8,
            coinBtn = 9,
            diamondBtn = 10,
            closeRuleBtn = 11,
            closeRewardPreViewBtn = 12,
            closeCollectViewBtn = 13,
        }
        /// <summary>
        /// RegisterButton replaces this with the list held by the UIRuntimeComponents, so the
        /// initial empty list is only used if buttons are added before that.
        /// </summary>
        List<MButton> ButtonList = new List<MButton>();
        /// <summary>
        /// InitUi overwrites this field and the widget fields below from UIRuntimeComponents; their
        /// declaration order does not matter, but the order of the reads in InitUi does.
        /// </summary>
        public UnityEngine.UI.Text m_leftTimeTxt_Text;

        public UnityEngine.UI.Text m_itemCount_Text;

        public UnityEngine.UI.Text m_coin_Text;

        public UnityEngine.UI.Text m_diamond_Text;

        public MImage m_colectIcon_MImage;

        public MScrollView m_list_MScrollView;

        public GameObject m_item_GameObject;

        public GameObject m_shop_GameObject;

        public GameObject m_rewardPreView_GameObject;

        public MScrollView m_rewardsList_MScrollView;

        public GameObject m_rewardItem_GameObject;

        public GameObject m_collectView_GameObject;

        public MScrollView m_collectList_MScrollView;

        public GameObject m_collectItem_GameObject;

        public MImage m_collectTitleName_MImage;

        public GameObject m_clickLianxu_GameObject;

        public GameObject m_clickCancel_GameObject;

        public GameObject m_tujianshouji_GameObject;

        public GameObject m_jieshou_GameObject;

        public GameObject m_tuoWei_GameObject;

        public GameObject m_click1_GameObject;

        public MImage m_rewardIcon_MImage;

        public MText m_rewardCount_MText;

        public GameObject m_rewardPreBtn_GameObject;

        public GameObject m_rewardIconRoot_GameObject;

        public GameObject m_yindao_GameObject;

        /// <summary>
        /// Preselected shop quantity; refreshItemInfo clamps it into 1..min(remain, 200), shows it,
        /// then sets it back to 1 for the next opening.
        /// </summary>
        private int zhandanNotEnough;

        /// <summary>
        /// Handle of the countdown coroutine for the remaining-time label, kept so refreshView and
        /// closeView can stop a running countdown before it is replaced or the view closes.
        /// </summary>
        private Coroutine tCoroutine;

        /// <summary>
        /// Cached by refreshItemInfo so onClickShopBtn can read the chosen quantity; it stays null
        /// until the shop has been opened at least once.
        /// </summary>
        public Slider buySlider_Slider;

        public override void initView()
        {
            base.initView();
            InitUi();
        }

        /// <summary>
        /// Binds widgets by position: after Reset, each CurrentObject call is assigned to the next
        /// field, so the order of these reads must follow the component order configured on the
        /// object. A type mismatch leaves the field null because of the as cast.
        /// </summary>
        public void InitUi()
        {

            UIRuntimeComponents runtimeComponents = gameObject.GetComponent<UIRuntimeComponents>();

            //初始化UIRuntimeComponents组件
            runtimeComponents.Reset();
            m_leftTimeTxt_Text = runtimeComponents.CurrentObject() as UnityEngine.UI.Text;

            m_itemCount_Text = runtimeComponents.CurrentObject() as UnityEngine.UI.Text;

            m_coin_Text = runtimeComponents.CurrentObject() as UnityEngine.UI.Text;

            m_diamond_Text = runtimeComponents.CurrentObject() as UnityEngine.UI.Text;

            m_colectIcon_MImage = runtimeComponents.CurrentObject() as MImage;

            m_list_MScrollView = runtimeComponents.CurrentObject() as MScrollView;

            m_item_GameObject = runtimeComponents.CurrentObject() as GameObject;

            m_shop_GameObject = runtimeComponents.CurrentObject() as GameObject;

            m_rewardPreView_GameObject = runtimeComponents.CurrentObject() as GameObject;

            m_rewardsList_MScrollView = runtimeComponents.CurrentObject() as MScrollView;

            m_rewardItem_GameObject = runtimeComponents.CurrentObject() as GameObject;

            m_collectView_GameObject = runtimeComponents.CurrentObject() as GameObject;

            m_collectList_MScrollView = runtimeComponents.CurrentObject() as MScrollView;

            m_collectItem_GameObject = runtimeComponents.CurrentObject() as GameObject;

            m_collectTitleName_MImage = runtimeComponents.CurrentObject() as MImage;

            m_clickLianxu_GameObject = runtimeComponents.CurrentObject() as GameObject;

            m_clickCancel_GameObject = runtimeComponents.CurrentObject() as GameObject;

            m_tujianshouji_GameObject = runtimeComponents.CurrentObject() as GameObject;

            m_jieshou_GameObject = runtimeComponents.CurrentObject() as GameObject;

            m_tuoWei_GameObject = runtimeComponents.CurrentObject() as GameObject;

            m_click1_GameObject = runtimeComponents.CurrentObject() as GameObject;

            m_rewardIcon_MImage = runtimeComponents.CurrentObject() as MImage;

            m_rewardCount_MText = runtimeComponents.CurrentObject() as MText;

            m_rewardPreBtn_GameObject = runtimeComponents.CurrentObject() as GameObject;

            m_rewardIconRoot_GameObject = runtimeComponents.CurrentObject() as GameObject;

            m_yindao_GameObject = runtimeComponents.CurrentObject() as GameObject;

        }

        /// <summary>
        /// Adopts the component's button list and attaches OnButtonClick to each entry.
        /// AddButtonListener finds every button already in ButtonList, so nothing is appended while
        /// the loop runs, and null entries are skipped.
        /// </summary>
        private void RegisterButton()
        {
            UIRuntimeComponents runtimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = runtimeComponents.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        private void UnRegisterButton()
        {
            // Walks backwards because RemoveButtonListener removes the current entry from
            // ButtonList, and a forward loop would skip the element that slides into the freed
            // slot.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                RemoveButtonListener(mButton);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        /// <summary>
        /// Clears the button's existing listeners before adding OnButtonClick, so calling this
        /// again for the same button leaves one handler rather than two; buttons added here are
        /// also tracked for UnRegisterButton.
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
        /// The view draws once from the manager's current data through InitView before buttons and
        /// event handlers are attached.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            InitView();
            RegisterButton();
            RegisterEventHandler();
        }

        /// <summary>
        /// Each registration here has a matching Unregister in UnRegisterEventHandler, which
        /// OnDestroy calls; keep both lists in step when adding a handler.
        /// </summary>
        public void RegisterEventHandler()
        {
            EventCenter.Instance.Register(EventID.RefreshTopAssets, UpdateUserTopAssets);
            EventCenter.Instance.Register(EventID.MsgCrush_B2G_BaseInfo, refreshView);
            EventCenter.Instance.Register(EventID.MsgCrush_B2G_Click, refreshByClick);
            EventCenter.Instance.Register(EventID.MsgCrush_CancelLinxu, cancelLianxuClick);
            EventCenter.Instance.Register(EventID.MsgCrush_B2G_CollectInfo, refreshCollect);
            EventCenter.Instance.Register(EventID.MsgCrush_B2G_ItemInfo, refreshItemInfo);
            EventCenter.Instance.Register(EventID.PayCompletedInView, paySuccess);
            EventCenter.Instance.Register(EventID.ConnectServer, ConnectServer);
            EventCenter.Instance.Register(EventID.MsgCrush_FirstClick, firstClickBlock);

        }

        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(EventID.RefreshTopAssets, UpdateUserTopAssets);
            EventCenter.Instance.Unregister(EventID.MsgCrush_B2G_BaseInfo, refreshView);
            EventCenter.Instance.Unregister(EventID.MsgCrush_B2G_Click, refreshByClick);
            EventCenter.Instance.Unregister(EventID.MsgCrush_CancelLinxu, cancelLianxuClick);
            EventCenter.Instance.Unregister(EventID.MsgCrush_B2G_CollectInfo, refreshCollect);
            EventCenter.Instance.Unregister(EventID.MsgCrush_B2G_ItemInfo, refreshItemInfo);
            EventCenter.Instance.Unregister(EventID.PayCompletedInView, paySuccess);
            EventCenter.Instance.Unregister(EventID.ConnectServer, ConnectServer);
            EventCenter.Instance.Unregister(EventID.MsgCrush_FirstClick, firstClickBlock);
        }

        /// <summary>
        /// On reconnect, any replay or continuous run is abandoned. Both flags are cleared, the
        /// continuous button replaces the cancel button, and base info is requested again so the
        /// board is rebuilt from the server.
        /// </summary>
        private void ConnectServer()
        {
            Singleton<UICrushMgr>.Instance.isPlaying = false;
            Singleton<UICrushMgr>.Instance.isLianxu = false;
            m_clickLianxu_GameObject.SetActiveEx(true);
            m_clickCancel_GameObject.SetActiveEx(false);
            Singleton<UICrushMgr>.Instance.SendReqBaseInfo();
        }

        /// <summary>
        /// Buttons and event handlers are released here, so no EventCenter callback should reach
        /// this view after it is destroyed.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterButton();
            UnRegisterEventHandler();
        }

        /// <summary>
        /// Reports the step to the event center, fills coin and diamond labels, draws the board,
        /// then calls the inherited ResetOrderArrayAfterInitView after that first draw.
        /// </summary>
        public void InitView()
        {
            EventCenter.Instance.SendEvent(EventID.MsgBigStepReport, "huodong_westroad");
            UpdateUserTopAssets();
            refreshView();
            ResetOrderArrayAfterInitView();
        }

        private void UpdateUserTopAssets()
        {
            // Both balances are read from UserData and formatted by ConvertLongNum2DisplayStr;
            // RefreshTopAssets events rerun this.
            m_coin_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.chip);
            m_diamond_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond);
        }

        /// <summary>
        /// Redraws the whole screen from CrushResultInfo. At one day or more left, a static day
        /// label is shown; below that, a countdown coroutine runs instead. The method then sets the
        /// collect icon and title for collectType, resets the board, toggles the guide overlay and
        /// requests collect info, whose reply triggers refreshCollect.
        /// </summary>
        private void refreshView()
        {
            // With leftTime read as seconds, a day is 86400. For example, 90000 gives 90000 /
            // 86400 + 1 = 2 days, and exactly 86400 also shows 2.
            int day = 24 * 60 * 60;
            if (Singleton<UICrushMgr>.Instance.CrushResultInfo.leftTime >= day)
            {
                m_leftTimeTxt_Text.text = $"剩余时间：{Singleton<UICrushMgr>.Instance.CrushResultInfo.leftTime / day + 1}天";
            }
            else
            {
                // Stops a previous countdown so that two coroutines never write the same label.
                if (tCoroutine != null)
                {
                    StopCoroutine(tCoroutine);
                }
                tCoroutine = StartCoroutine(GameCommon.IELeftTimeCountdown(m_leftTimeTxt_Text, Singleton<UICrushMgr>.Instance.CrushResultInfo.leftTime, "剩余时间：", ""));
            }
            // collectType selects the numbered sprite for the current tier, matching the index + 1
            // numbering used in refreshCollectItem.
            string url = $"Extend/Minigame/UICrushView/Atlas/pic_xxzl_tu_{Singleton<UICrushMgr>.Instance.CrushResultInfo.collectType}";
            m_colectIcon_MImage.SetSprite(url, ImageSizeType.None);
            url = $"Extend/Minigame/UICrushView/Atlas/label_xxzl_title_{Singleton<UICrushMgr>.Instance.CrushResultInfo.collectType}";
            m_collectTitleName_MImage.SetSprite(url, ImageSizeType.None);
            // Puts the base playInfo into the manager before refreshList so the grid redraws from
            // the resting board, not a step left over from a replay.
            Singleton<UICrushMgr>.Instance.currPlayInfo = Singleton<UICrushMgr>.Instance.CrushResultInfo.playInfo;
            refreshList();
            //开始引导
            int isGuide = PlayerPrefs.GetInt($"UICrushView_guide");
            m_yindao_GameObject.SetActiveEx(isGuide != 1);
            Singleton<UICrushMgr>.Instance.SendReqCollectInfo();
        }

        /// <summary>
        /// Shows the reward preview for the current tier, or hides it. collect is indexed by
        /// collectType - 1, so collectType is 1-based; for example, collectType 3 reads collect[2].
        /// Only the first reward is displayed. If that reward list is empty, the icon and count
        /// keep whatever they showed before.
        /// </summary>
        private void refreshCollectReward()
        {
            if (Singleton<UICrushMgr>.Instance.CrushCollectInfo != null && Singleton<UICrushMgr>.Instance.CrushCollectInfo.collect.Count > 0)
            {
                m_rewardPreBtn_GameObject.SetActiveEx(true);
                CrushCollectItemInfo collectInfo = Singleton<UICrushMgr>.Instance.CrushCollectInfo.collect[Singleton<UICrushMgr>.Instance.CrushResultInfo.collectType - 1];
                //最后一档已解锁
                if (Singleton<UICrushMgr>.Instance.CrushResultInfo.collectType == Singleton<UICrushMgr>.Instance.CrushCollectInfo.collect.Count && collectInfo.have)
                {
                    m_rewardPreBtn_GameObject.SetActiveEx(false);
                    return;
                }
                if (collectInfo.rewards.Count > 0)
                {
                    GameCommon.LoadImageByItemId(m_rewardIcon_MImage, "item", collectInfo.rewards[0].itemId, "imagePath", null, ImageSizeType.NativeSizeScale);
                    m_rewardCount_MText.text = $"x{GameCommon.ConvertLongNum2DisplayStr(collectInfo.rewards[0].count)}";
                }
            }
            else
            {
                m_rewardPreBtn_GameObject.SetActiveEx(false);
            }
        }

        /// <summary>
        /// Redraws the item count and the 25 board cells; refreshBlock maps each cell index onto a
        /// 5-wide grid.
        /// </summary>
        private void refreshList()
        {
            m_itemCount_Text.text = GameCommon.ConvertLongNum2DisplayStr(Singleton<UICrushMgr>.Instance.CrushResultInfo.itemCount);
            m_list_MScrollView.InitForLoop(m_item_GameObject, 5, 25, refreshBlock);
        }

        /// <summary>
        /// Turns a flat cell index into a row and column. For example, index 12 gives r = 2 and c =
        /// 2, and index 24 gives r = 4 and c = 4. TryAddComponent reuses the UICrushBlock on a
        /// recycled cell instead of adding another.
        /// </summary>
        private void refreshBlock(MScrollView.ItemInfo itemInfo)
        {
            GameObject tmpSource = itemInfo.itemGO;
            int index = itemInfo.itemIndex;
            int r = index / 5;
            int c = index % 5;

            var script = tmpSource.TryAddComponent<UICrushBlock>();
            script.SetData(r, c);
        }

        /// <summary>
        /// 点击响应，刷新数据
        /// </summary>
        /// <param name="index"></param>
        private void refreshByClick(int index)
        {
            // Handles a click reply and replays its board updates one at a time. Each call shows
            // playInfoUpdate[index], then a delayed callback calls this again with index + 1 until
            // the list is exhausted. When the reply carries no updates, the base playInfo is shown
            // and the callback goes to showReward.
            m_yindao_GameObject.SetActiveEx(false);
            // A null update list counts as zero length, which selects the no-update branch here
            // and again in the delayed callback.
            int len = Singleton<UICrushMgr>.Instance.CrushClickResultInfo.playInfoUpdate?.Count ?? 0;
            if (len > 0)
            {
                Singleton<UICrushMgr>.Instance.currPlayInfoIndex = index;
                Singleton<UICrushMgr>.Instance.currPlayInfo = Singleton<UICrushMgr>.Instance.CrushClickResultInfo.playInfoUpdate[index];
            }
            else
            {
                Singleton<UICrushMgr>.Instance.currPlayInfoIndex = 0;
                Singleton<UICrushMgr>.Instance.currPlayInfo = Singleton<UICrushMgr>.Instance.CrushResultInfo.playInfo;
            }
            refreshList();
            // The first step plays one sound and every later step another, so a single-step reply
            // only ever plays the first.
            if (Singleton<UICrushMgr>.Instance.currPlayInfoIndex == 0)
            {
                SoundMgr.Instance.PlayVoice("xixing_clickUP");
            }
            else
            {
                SoundMgr.Instance.PlayVoice("xixing_up");
            }
            // The first step is held for 1 s and later steps for 0.5 s. With three updates, step 0
            // shows at 0 s, step 1 at 1 s, step 2 at 1.5 s, and the replay ends at 2.0 s.
            float delay = 1f;
            if (index > 0)
            {
                delay = 0.5f;
            }
            GameCommon.DelayCallBack(delay, () =>
            {
                //服务器数据播放完毕
                len = Singleton<UICrushMgr>.Instance.CrushClickResultInfo.playInfoUpdate?.Count ?? 0;
                if (len > 0)
                {
                    // The pre-increment moves to the next step. When the new index reaches len,
                    // the replay is over: board state is cleared and isPlaying drops so buttons
                    // work again. The rewards step in showReward is only reached through the
                    // no-update branch below.
                    if (++index >= len)
                    {
                        Singleton<UICrushMgr>.Instance.currPlayInfoIndex = 0;
                        Singleton<UICrushMgr>.Instance.currPlayInfo = null;
                        Singleton<UICrushMgr>.Instance.isPlaying = false;
                        // In continuous mode, isPlaying is set again at once so OnButtonClick
                        // stays blocked during the 0.2 s gap before the next automatic request.
                        if (Singleton<UICrushMgr>.Instance.isLianxu)
                        {
                            Singleton<UICrushMgr>.Instance.isPlaying = true;
                            GameCommon.DelayCallBack(0.2f, () =>
                            {
                                // isLianxu is checked again because cancel, reconnect or closeView
                                // can clear it during the 0.2 s wait; in that case, no further
                                // request is sent.
                                if (Singleton<UICrushMgr>.Instance.isLianxu)
                                {
                                    if (Singleton<UICrushMgr>.Instance.CrushResultInfo.itemCount >= 1)
                                    {
                                        // Continuous follow-ups send (-1, -1, 1), while the first
                                        // click from OnButtonClick sends (0, 0, 1).
                                        Singleton<UICrushMgr>.Instance.SendReqClick(-1, -1, 1);
                                    }
                                    else
                                    {
                                        // Out of items, so continuous mode stops, the continuous
                                        // button returns, and an item-info request is sent; its
                                        // reply opens the shop through refreshItemInfo.
                                        GameCommon.ShowTips("道具不足");
                                        Singleton<UICrushMgr>.Instance.isLianxu = false;
                                        Singleton<UICrushMgr>.Instance.isPlaying = false;
                                        m_clickLianxu_GameObject.SetActiveEx(true);
                                        m_clickCancel_GameObject.SetActiveEx(false);
                                        Singleton<UICrushMgr>.Instance.SendReqItemInfo();
                                    }
                                }
                                else
                                {
                                    Singleton<UICrushMgr>.Instance.isLianxu = false;
                                    Singleton<UICrushMgr>.Instance.isPlaying = false;
                                }
                            });
                        }
                    }
                    else
                    {
                        refreshByClick(index);
                    }
                }
                else
                {
                    // No updates in this reply: everything is reset, including continuous mode,
                    // and the reward flow starts.
                    index = 0;
                    Singleton<UICrushMgr>.Instance.currPlayInfoIndex = 0;
                    Singleton<UICrushMgr>.Instance.currPlayInfo = null;
                    Singleton<UICrushMgr>.Instance.isPlaying = false;
                    Singleton<UICrushMgr>.Instance.isLianxu = false;
                    showReward();
                }
            });
        }

        /// <summary>
        /// Has three outcomes. If there are small rewards, their popup comes first, and closing it
        /// leads either to the big-reward animation or straight to a base-info request. If there
        /// are only big rewards, the animation runs at once. With neither, base info is requested.
        /// Every path ends by calling SendReqBaseInfo.
        /// </summary>
        private void showReward()
        {
            CrushClickResultInfo resultInfo = Singleton<UICrushMgr>.Instance.CrushClickResultInfo;
            if (resultInfo.smallRewards != null && resultInfo.smallRewards.Count > 0)
            {
                List<RewardItem> rewardList = new List<RewardItem>();
                for (int i = 0; i < resultInfo.smallRewards.Count; i++)
                {
                    string id = resultInfo.smallRewards[i].itemId;
                    long amount = resultInfo.smallRewards[i].count;
                    rewardList.Add(new RewardItem(id, amount));
                }
                // The popup's close callback carries the rest of the flow, so the big-reward
                // sequence waits for the player to dismiss the small rewards.
                UIRewardPopupsMgr.Instance.OpenWindowNormal(rewardList, () =>
                {
                    UIRewardPopupsMgr.Instance.CloseWindowNormal();
                    if (resultInfo.bigRewards != null && resultInfo.bigRewards.Count > 0)
                    {
                        // isPlaying stays true for the roughly 3 s animation (1 s banner, 1 s
                        // flight, 1 s receive effect), so OnButtonClick ignores input until the
                        // big-reward popup opens.
                        Singleton<UICrushMgr>.Instance.isPlaying = true;
                        SoundMgr.Instance.PlayVoice("xixing_bao");
                        m_tujianshouji_GameObject.SetActiveEx(true);
                        GameCommon.DelayCallBack(1f, () =>
                        {
                            m_tujianshouji_GameObject.SetActiveEx(false);
                            // The trail is placed at anchored position (315, 35) before each
                            // flight, so every run starts from the same spot whatever
                            // firstClickBlock left behind.
                            m_tuoWei_GameObject.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(315f, 35f);
                            m_tuoWei_GameObject.SetActiveEx(true);
                            // DOMove targets the receiver's world position, so the trail follows
                            // the receiver even if the layout shifts it.
                            m_tuoWei_GameObject.transform.DOMove(m_jieshou_GameObject.transform.position, 1f).OnComplete(() =>
                            {
                                m_tuoWei_GameObject.SetActiveEx(false);
                                m_jieshou_GameObject.SetActiveEx(true);
                                GameCommon.DelayCallBack(1f, () =>
                                {
                                    Singleton<UICrushMgr>.Instance.isPlaying = false;
                                    m_jieshou_GameObject.SetActiveEx(false);
                                    // The list that held the small rewards is reused, so it is
                                    // cleared before the big rewards are added.
                                    rewardList.Clear();
                                    foreach (DDZ.RewardInfo rewardInfo in resultInfo.bigRewards)
                                    {
                                        string id = rewardInfo.itemId;
                                        long amount = rewardInfo.count;
                                        rewardList.Add(new RewardItem(id, amount));
                                    }
                                    UIRewardPopupsMgr.Instance.OpenWindowNormal(rewardList, () =>
                                    {
                                        UIRewardPopupsMgr.Instance.CloseWindowNormal();
                                        Singleton<UICrushMgr>.Instance.SendReqBaseInfo();
                                    });
                                });
                            });
                        });
                    }
                    else
                    {
                        Singleton<UICrushMgr>.Instance.SendReqBaseInfo();
                    }

                });
            }
            else if (resultInfo.bigRewards != null && resultInfo.bigRewards.Count > 0)
            {
                // Same banner, flight and receive sequence as after the small-reward popup, but
                // without the sound played there.
                Singleton<UICrushMgr>.Instance.isPlaying = true;
                m_tujianshouji_GameObject.SetActiveEx(true);
                GameCommon.DelayCallBack(1f, () =>
                {
                    m_tujianshouji_GameObject.SetActiveEx(false);
                    m_tuoWei_GameObject.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(315f, 35f);
                    m_tuoWei_GameObject.SetActiveEx(true);
                    m_tuoWei_GameObject.transform.DOMove(m_jieshou_GameObject.transform.position, 1f).OnComplete(() =>
                    {
                        m_tuoWei_GameObject.SetActiveEx(false);
                        m_jieshou_GameObject.SetActiveEx(true);
                        GameCommon.DelayCallBack(1f, () =>
                        {
                            Singleton<UICrushMgr>.Instance.isPlaying = false;
                            m_jieshou_GameObject.SetActiveEx(false);
                            List<RewardItem> rewardList = new List<RewardItem>();
                            foreach (DDZ.RewardInfo rewardInfo in resultInfo.bigRewards)
                            {
                                string id = rewardInfo.itemId;
                                long amount = rewardInfo.count;
                                rewardList.Add(new RewardItem(id, amount));
                            }
                            UIRewardPopupsMgr.Instance.OpenWindowNormal(rewardList, () =>
                            {
                                UIRewardPopupsMgr.Instance.CloseWindowNormal();
                                Singleton<UICrushMgr>.Instance.SendReqBaseInfo();
                            });
                        });
                    });
                });
            }
            else
            {
                Singleton<UICrushMgr>.Instance.SendReqBaseInfo();
            }

        }

        /// <summary>
        /// Rebuilds both collection lists from the collect-info reply, with one entry per tier in
        /// each. index ends on the last owned tier, not the first gap; for example, have = [T, T,
        /// F, T] gives 3, and none owned gives 0. Scrolling happens only while the collection panel
        /// is visible.
        /// </summary>
        private void refreshCollect()
        {
            int count = Singleton<UICrushMgr>.Instance.CrushCollectInfo.collect.Count;
            m_collectList_MScrollView.InitForLoop(m_collectItem_GameObject, 1, count, refreshCollectItem);
            m_rewardsList_MScrollView.InitForLoop(m_rewardItem_GameObject, 2, count, refreshRewardPreviewItem);
            int index = 0;
            for (int i = 0; i < count; i++)
            {
                if (Singleton<UICrushMgr>.Instance.CrushCollectInfo.collect[i].have)
                {
                    index = i;
                }
            }
            if(m_collectView_GameObject.activeSelf)
                m_collectList_MScrollView.ScrollToForLoop(index, 0.5f);
            // Runs after both lists are rebuilt so the preview button reflects the same collect
            // data.
            refreshCollectReward();
        }

        /// <summary>
        /// Fills one collection row by position-based reads from the row's UIRuntimeComponents, so
        /// the read order must match the prefab. isBig switches between the two layouts, and the
        /// lock cover shows while the tier is not owned.
        /// </summary>
        private void refreshCollectItem(MScrollView.ItemInfo itemInfo)
        {
            GameObject tmpSource = itemInfo.itemGO;
            int index = itemInfo.itemIndex;
            CrushCollectItemInfo collectInfo = Singleton<UICrushMgr>.Instance.CrushCollectInfo.collect[index];
            UIRuntimeComponents runtimeComponents = tmpSource.GetComponent<UIRuntimeComponents>();
            runtimeComponents.Reset();
            MText text_MText = runtimeComponents.CurrentObject() as MText;
            GameObject SpecialItem_GameObject = runtimeComponents.CurrentObject() as GameObject;
            GameObject NormalItem_GameObject = runtimeComponents.CurrentObject() as GameObject;
            MImage normal_icon_MImage = runtimeComponents.CurrentObject() as MImage;
            MText normal_desc_MText = runtimeComponents.CurrentObject() as MText;
            Image normal_rewardIcon_Image = runtimeComponents.CurrentObject() as Image;
            Text normal_rewardDesc_Text = runtimeComponents.CurrentObject() as Text;
            Text normal_rewardCount_Text = runtimeComponents.CurrentObject() as Text;
            GameObject NoUnlock_GameObject = runtimeComponents.CurrentObject() as GameObject;
            SpecialItem_GameObject.SetActiveEx(!collectInfo.isBig);
            NormalItem_GameObject.SetActiveEx(collectInfo.isBig);

            text_MText.text = collectInfo.name;
            // The sprite number is index + 1 because tiers are numbered from 1, as in
            // refreshView's collectType path.
            string icon = $"Extend/Minigame/UICrushView/Atlas/pic_xxzl_tu_{index + 1}";
            normal_icon_MImage.SetSprite(icon, ImageSizeType.None);
            if (collectInfo.rewards.Count > 0)
            {
                GameCommon.LoadImageByItemId(normal_rewardIcon_Image, "item", collectInfo.rewards[0].itemId, "imagePath", null, ImageSizeType.NativeSizeScale);
                GameCommon.SetTextByItemId(normal_rewardDesc_Text, "item", collectInfo.rewards[0].itemId, "name");
                normal_rewardCount_Text.text = $"x{GameCommon.ConvertLongNum2DisplayStr(collectInfo.rewards[0].count)}";
            }
            NoUnlock_GameObject.SetActiveEx(!collectInfo.have);
        }

        /// <summary>
        /// Fills one reward preview row. Only the first reward of the tier is shown, and the level
        /// label uses the tier's type field rather than the list index.
        /// </summary>
        private void refreshRewardPreviewItem(MScrollView.ItemInfo itemInfo)
        {
            GameObject tmpSource = itemInfo.itemGO;
            int index = itemInfo.itemIndex;
            CrushCollectItemInfo collectInfo = Singleton<UICrushMgr>.Instance.CrushCollectInfo.collect[index];
            UIRuntimeComponents runtimeComponents = tmpSource.GetComponent<UIRuntimeComponents>();
            runtimeComponents.Reset();
            MImage rewardIcon_MImage = runtimeComponents.CurrentObject() as MImage;
            MText level_MText = runtimeComponents.CurrentObject() as MText;
            MText levelName_MText = runtimeComponents.CurrentObject() as MText;
            MText rewardName_MText = runtimeComponents.CurrentObject() as MText;
            MText rewardCount_MText = runtimeComponents.CurrentObject() as MText;
            if (collectInfo.rewards.Count > 0)
            {
                GameCommon.LoadImageByItemId(rewardIcon_MImage, "item", collectInfo.rewards[0].itemId, "imagePath", null, ImageSizeType.NativeSizeScale);
                GameCommon.SetTextByItemId(rewardName_MText, "item", collectInfo.rewards[0].itemId, "name");
                rewardCount_MText.text = $"x{GameCommon.ConvertLongNum2DisplayStr(collectInfo.rewards[0].count)}";
            }
            level_MText.text = $"第{collectInfo.type}关";
            levelName_MText.text = collectInfo.name;
        }

        /// <summary>
        /// Opens the shop and fills it from CrushItemInfo. Widgets are read by position, and the
        /// bare CurrentObject call at 599 skips one entry to keep later reads aligned. When nothing
        /// remains to buy, only the unit cost and the limit message show. Otherwise the slider
        /// range is 1..min(remain, 200) and the buy controls appear.
        /// </summary>
        private void refreshItemInfo()
        {
            m_shop_GameObject.SetActiveEx(true);
            UIRuntimeComponents runtimeComponents = m_shop_GameObject.GetComponent<UIRuntimeComponents>();
            runtimeComponents.Reset();
            GameObject cell_GameObject = runtimeComponents.CurrentObject() as GameObject;
            RectTransform cells_RectTransform = runtimeComponents.CurrentObject() as RectTransform;
            Text buyCount_Text = runtimeComponents.CurrentObject() as Text;
            Slider buySlider_Slider = runtimeComponents.CurrentObject() as Slider;
            MButton subBtn_MButton = runtimeComponents.CurrentObject() as MButton;
            MButton addBtn_MButton = runtimeComponents.CurrentObject() as MButton;
            runtimeComponents.CurrentObject();
            Text diakmonddesc_Text = runtimeComponents.CurrentObject() as Text;
            MButton buyBtn_MButton = runtimeComponents.CurrentObject() as MButton;
            Text currDiakmond_Text = runtimeComponents.CurrentObject() as Text;
            Text buyLimit_Text = runtimeComponents.CurrentObject() as Text;
            Image now_Image = runtimeComponents.CurrentObject() as Image;
            Text progress_Text = runtimeComponents.CurrentObject() as Text;
            RectTransform targetinfo_RectTransform = runtimeComponents.CurrentObject() as RectTransform;
            GameObject targetCell_GameObject = runtimeComponents.CurrentObject() as GameObject;
            MButton jumpBtn_MButton = runtimeComponents.CurrentObject() as MButton;
            MButton closeShopBtn_MButton = runtimeComponents.CurrentObject() as MButton;
            // Copies the local slider into the field because the button handlers run later and
            // need the current quantity.
            this.buySlider_Slider = buySlider_Slider;
            CrushProductInfo productInfo = Singleton<UICrushMgr>.Instance.CrushItemInfo.product;
            CrushTargetInfo targetInfo = Singleton<UICrushMgr>.Instance.CrushItemInfo.target;
            if (productInfo.remain <= 0)
            {
                currDiakmond_Text.text = GameCommon.ConvertLongNum2DisplayStr(productInfo.cost.count);
                diakmonddesc_Text.text = currDiakmond_Text.text;
                subBtn_MButton.gameObject.SetActiveEx(false);
                addBtn_MButton.gameObject.SetActiveEx(false);
                buySlider_Slider.gameObject.SetActiveEx(false);
                buyBtn_MButton.gameObject.SetActiveEx(false);
                buyCount_Text.gameObject.SetActiveEx(false);
                buyLimit_Text.text = "今日已达购买上限";
            }
            else
            {
                // For example, remain = 500 caps the slider at 200, while remain = 3 and
                // zhandanNotEnough = 0 give a range of 1..3 with 1 preselected.
                int maxCount = Mathf.Min(productInfo.remain, 200);
                if (zhandanNotEnough > maxCount)
                {
                    zhandanNotEnough = maxCount;
                }
                if (zhandanNotEnough <= 0)
                {
                    zhandanNotEnough = 1;
                }
                buySlider_Slider.minValue = 1;
                buySlider_Slider.maxValue = maxCount;
                buySlider_Slider.gameObject.SetActiveEx(true);

                buySlider_Slider.onValueChanged.AddListener((v) =>
                {
                    // The float slider value is truncated to an int before it sets the quantity.
                    int nowValue = (int)v;
                    refreshBuyInfo(nowValue);
                });

                refreshBuyInfo(zhandanNotEnough);
                zhandanNotEnough = 1;

                subBtn_MButton.gameObject.SetActiveEx(true);
                addBtn_MButton.gameObject.SetActiveEx(true);
                buyBtn_MButton.gameObject.SetActiveEx(true);
                buyCount_Text.gameObject.SetActiveEx(true);
                // Shows purchases made against the daily limit; buyLimit = 10 and remain = 7
                // display 3/10.
                buyLimit_Text.text = $"每日限购{productInfo.buyLimit - productInfo.remain}/{productInfo.buyLimit}个";
                subBtn_MButton.AddListener(onClickShopBtn);
                addBtn_MButton.AddListener(onClickShopBtn);
                buyBtn_MButton.AddListener(onClickShopBtn);
            }
            //targetinfo
            if (cells_RectTransform.childCount <= 0)
            {
                jumpBtn_MButton.AddListener(onClickShopBtn);
                closeShopBtn_MButton.AddListener(onClickShopBtn);
                for (int i = 0; i < productInfo.items.Count; i++)
                {
                    GameObject cell_instance_GameObject = Instantiate(cell_GameObject, cells_RectTransform);
                    UIRuntimeComponents cell_runtimeComponents = cell_instance_GameObject.GetComponent<UIRuntimeComponents>();
                    cell_runtimeComponents.Reset();
                    Image reward1_Image = cell_runtimeComponents.CurrentObject() as Image;
                    Text reward1_amount_Text = cell_runtimeComponents.CurrentObject() as Text;
                    Text reward1_name_Text = cell_runtimeComponents.CurrentObject() as Text;
                    GameObject jia_GameObject = cell_runtimeComponents.CurrentObject() as GameObject;
                    RewardItem targetItem = productInfo.items[i];
                    GameCommon.LoadImageByItemId(reward1_Image, "item", targetItem.itemId, "imagePath", null, ImageSizeType.NativeSizeScale);
                    reward1_amount_Text.text = $"x{GameCommon.ConvertLongNum2DisplayStr(targetItem.count)}";
                    GameCommon.SetTextByItemId(reward1_name_Text, "item", targetItem.itemId, "name");
                    // The plus marker is shown on every item cell except the first.
                    jia_GameObject.SetActiveEx(i > 0);
                    cell_instance_GameObject.SetActiveEx(true);
                }
                // now is a percentage; 45 gives a fill of 0.45. The 1f factor forces float
                // division, since integer division would give 0.
                now_Image.fillAmount = targetInfo.now * 1f / 100;
                progress_Text.text = $"{targetInfo.now}%";
                for (int i = 0; i < targetInfo.info.Count; i++)
                {
                    GameObject targetCell_instance_GameObject = Instantiate(targetCell_GameObject, targetinfo_RectTransform);
                    UIRuntimeComponents targetCell_runtimeComponents = targetCell_instance_GameObject.GetComponent<UIRuntimeComponents>();
                    targetCell_runtimeComponents.Reset();
                    DDZMirrorImage targetReward1_Image = targetCell_runtimeComponents.CurrentObject() as DDZMirrorImage;
                    Text targetReward1_amount_Text = targetCell_runtimeComponents.CurrentObject() as Text;
                    Text targetReward1_name_Text = targetCell_runtimeComponents.CurrentObject() as Text;
                    CrushTargetGetDesc targetGetDesc = targetInfo.info[i];
                    string icon = "";
                    // Rows 0, 1 and 2 get their own numbered icons, and every later row reuses the
                    // third.
                    if (i <= 2)
                    {
                        icon = $"Extend/Minigame/Monster/Atlas/lion_img_buy_percentage{i + 1}.png";
                    }
                    else
                    {
                        icon = "Extend/Minigame/Monster/Atlas/lion_img_buy_percentage3.png";
                    }
                    GameCommon.LoadImage(targetReward1_Image, icon);
                    targetReward1_amount_Text.text = $"+{targetGetDesc.percent}%";
                    targetReward1_name_Text.text = targetGetDesc.name;
                    targetCell_instance_GameObject.SetActiveEx(true);
                }
            }
        }

        /// <summary>
        /// Applies a chosen quantity. It reads the shop widgets in the same positional order as
        /// refreshItemInfo, sets the total cost as unit cost × count (cost 20 and count 5 show
        /// 100), and moves the slider to count. It also greys the minus button at 1 or below and
        /// the plus button at min(remain, 200) or above.
        /// </summary>
        private void refreshBuyInfo(int count)
        {
            UIRuntimeComponents runtimeComponents = m_shop_GameObject.GetComponent<UIRuntimeComponents>();
            runtimeComponents.Reset();
            GameObject cell_GameObject = runtimeComponents.CurrentObject() as GameObject;
            RectTransform cells_RectTransform = runtimeComponents.CurrentObject() as RectTransform;
            Text buyCount_Text = runtimeComponents.CurrentObject() as Text;
            Slider buySlider_Slider = runtimeComponents.CurrentObject() as Slider;
            MButton subBtn_MButton = runtimeComponents.CurrentObject() as MButton;
            MButton addBtn_MButton = runtimeComponents.CurrentObject() as MButton;
            runtimeComponents.CurrentObject();
            Text diakmonddesc_Text = runtimeComponents.CurrentObject() as Text;
            MButton buyBtn_MButton = runtimeComponents.CurrentObject() as MButton;
            Text currDiakmond_Text = runtimeComponents.CurrentObject() as Text;
            Text buyLimit_Text = runtimeComponents.CurrentObject() as Text;
            Image now_Image = runtimeComponents.CurrentObject() as Image;
            Text progress_Text = runtimeComponents.CurrentObject() as Text;
            RectTransform targetinfo_RectTransform = runtimeComponents.CurrentObject() as RectTransform;
            GameObject targetCell_GameObject = runtimeComponents.CurrentObject() as GameObject;
            MButton jumpBtn_MButton = runtimeComponents.CurrentObject() as MButton;
            MButton closeShopBtn_MButton = runtimeComponents.CurrentObject() as MButton;
            CrushProductInfo productInfo = Singleton<UICrushMgr>.Instance.CrushItemInfo.product;
            currDiakmond_Text.text = GameCommon.ConvertLongNum2DisplayStr(productInfo.cost.count * count);
            diakmonddesc_Text.text = currDiakmond_Text.text;
            buySlider_Slider.value = count;
            Image subImage = subBtn_MButton.gameObject.GetComponent<Image>();
            if (count <= 1)
            {
                subImage.SetGray(true);
            }
            else
            {
                subImage.SetGray(false);
            }

            Image addImage = addBtn_MButton.gameObject.GetComponent<Image>();
            int maxCount = Mathf.Min(productInfo.remain, 200);
            if (count >= maxCount)
            {
                addImage.SetGray(true);
            }
            else
            {
                addImage.SetGray(false);
            }
            buyCount_Text.text = count.ToString();
        }

        /// <summary>
        /// After a payment completes, the shop closes and base info is requested so the item count
        /// and board reload from the server.
        /// </summary>
        private void paySuccess(string prodId)
        {
            m_shop_GameObject.SetActiveEx(false);
            Singleton<UICrushMgr>.Instance.SendReqBaseInfo();
        }

        /// <summary>
        /// Routes shop buttons by GameObject name, so renaming these objects in the prefab stops
        /// their handling. The minus and plus branches use the same bounds as refreshBuyInfo and
        /// return without change at a limit.
        /// </summary>
        private void onClickShopBtn(MButton mButton)
        {
            string name = mButton.gameObject.name;
            if (name == "subBtn")
            {
                int count = (int)buySlider_Slider.value;
                if (count <= 1)
                {
                    return;
                }
                count--;
                refreshBuyInfo(count);
                return;
            }
            else if (name == "addBtn")
            {
                int count = (int)buySlider_Slider.value;
                int maxCount = Mathf.Min(Singleton<UICrushMgr>.Instance.CrushItemInfo.product.remain, 200);
                if (count >= maxCount)
                {
                    return;
                }
                count++;
                refreshBuyInfo(count);
                return;
            }
            else if (name == "buyBtn")
            {
                CrushProductInfo productInfo = Singleton<UICrushMgr>.Instance.CrushItemInfo.product;
                // Quantity comes from the slider cached by refreshItemInfo.
                int iTimsCount = (int)buySlider_Slider.value;
                int total = productInfo.cost.count * iTimsCount;
                // With enough diamonds, the purchase goes straight through StoreMgr. Otherwise,
                // the quantity is stored in CountBuyProductsMgr and a pay-method query is sent
                // with the full cost and the current balance.
                if (UserData.Instance.diamond >= total)
                {
                    MonoSingleton<StoreMgr>.Instance.BuyProduct(productInfo.buyType, productInfo.productId, productInfo.cost.count.ToString(), productInfo.name, iTimsCount.ToString(), "", SKProductType.XYNormal);
                }
                else
                {
                    string url = MonoSingleton<StoreMgr>.Instance.GetExchangeProductInfoStr(productInfo.buyType, productInfo.productId, productInfo.name, productInfo.cost.count.ToString(), null, null, iTimsCount.ToString());
                    MonoSingleton<CountBuyProductsMgr>.Instance.CountNumber = iTimsCount;
                    MonoSingleton<StoreMgr>.Instance.SendReqStoreQueryPayMethod(productInfo.cost.count * iTimsCount, UserData.Instance.diamond, UserData.Instance.isFullPay, "shop", url);
                }
                return;
            }
            else if (name == "jumpBtn")
            {
                if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIBagMain>())
                {
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBagMain>(true);
                }
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIActivityCollectionView>(true);
                closeView();
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UILobbyView>(null);
                QuickStartLogicCtrl.Instance.CalculateQuickStartRoom();
                QuickStartLogicCtrl.Instance.QuickStartBtnFunction("quickStart");
                QuickStartLogicCtrl.Instance.SendReqDizhuQuickStartPre();
                return;
            }
            else if (name == "closeShopBtn")
            {
                m_shop_GameObject.SetActiveEx(false);
                return;
            }
        }

        /// <summary>
        /// Only swaps the continuous and cancel buttons back; the manager flags are left as they
        /// are.
        /// </summary>
        private void cancelLianxuClick()
        {
            m_clickLianxu_GameObject.SetActiveEx(true);
            m_clickCancel_GameObject.SetActiveEx(false);
        }

        /// <summary>
        /// Flies the trail from the single-click button to the clicked block in 0.4 s and hides it
        /// when it arrives. The cast to object makes the completion check a plain reference test
        /// instead of Unity's overloaded null comparison.
        /// </summary>
        private void firstClickBlock(object ob)
        {
            UICrushBlock block = ob as UICrushBlock;
            m_tuoWei_GameObject.transform.position = m_click1_GameObject.transform.position;
            m_tuoWei_GameObject.SetActiveEx(true);
            m_tuoWei_GameObject.transform.DOMove(block.transform.position, 0.4f).OnComplete(() =>
            {
                GameObject tuoWei = m_tuoWei_GameObject;
                if ((object)tuoWei == null)
                {
                    return;
                }
                tuoWei.SetActiveEx(false);
            });
        }

        /// <summary>
        /// Checks input in a fixed order: null buttons and repeat clicks are dropped, cancel is
        /// always accepted, then continuous mode blocks other buttons with a tip, and a running
        /// replay or animation blocks them silently.
        /// </summary>
        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }
            if (mButton.HasBeenClicked()) return;
            MButtonEventID eventID = (MButtonEventID)mButton.eventID;
            if (eventID == MButtonEventID.clickCancel)
            {
                Singleton<UICrushMgr>.Instance.isLianxu = false;
                m_clickLianxu_GameObject.SetActiveEx(true);
                m_clickCancel_GameObject.SetActiveEx(false);
                return;
            }
            if (Singleton<UICrushMgr>.Instance.isLianxu)
            {
                GameCommon.ShowTips("正在连续点击，请取消后进行其他操作");
                return;
            }
            if (Singleton<UICrushMgr>.Instance.isPlaying)
            {
                return;
            }
            switch (eventID)
            {
                case MButtonEventID.collectBtn:
                    {
                        // Collect info is requested when the panel opens; the reply rebuilds the
                        // lists and scrolls to the last owned tier, because the panel is visible
                        // by then.
                        Singleton<UICrushMgr>.Instance.SendReqCollectInfo();
                        m_collectView_GameObject.SetActiveEx(true);
                        break;
                    }
                case MButtonEventID.click1:
                    {
                        // Both click buttons stop when CanClickUp is false and show a tip; with no
                        // items, an item-info request is sent, whose reply opens the shop.
                        if (!Singleton<UICrushMgr>.Instance.CanClickUp())
                        {
                            GameCommon.ShowTips("已解锁，请点击领取奖励");
                            return;
                        }
                        if (Singleton<UICrushMgr>.Instance.CrushResultInfo.itemCount < 1)
                        {
                            Singleton<UICrushMgr>.Instance.SendReqItemInfo();
                            return;
                        }
                        Singleton<UICrushMgr>.Instance.SendReqClick(0, 0, 1);
                    }
                    break;
                case MButtonEventID.clickLianxu:
                    {
                        if (!Singleton<UICrushMgr>.Instance.CanClickUp())
                        {
                            GameCommon.ShowTips("已解锁，请点击领取奖励");
                            return;
                        }
                        if (Singleton<UICrushMgr>.Instance.CrushResultInfo.itemCount < 1)
                        {
                            Singleton<UICrushMgr>.Instance.SendReqItemInfo();
                            return;
                        }
                        // isLianxu is set before the first request so that the end of each replay
                        // in refreshByClick sends the next click automatically.
                        m_clickLianxu_GameObject.SetActiveEx(false);
                        m_clickCancel_GameObject.SetActiveEx(true);
                        Singleton<UICrushMgr>.Instance.isLianxu = true;
                        Singleton<UICrushMgr>.Instance.SendReqClick(0, 0, 1);
                    }
                    break;
                case MButtonEventID.rewardPreBtn:
                    {
                        m_rewardPreView_GameObject.SetActiveEx(true);
                    }
                    break;
                case MButtonEventID.closeBtn:
                    {
                        // After closing, a collection-info request is sent, as the existing note
                        // beside it says, to bring back the mini-game list.
                        closeView();
                        //打开小游戏界面
                        Singleton<ActivityCollectionMgr>.Instance.ReqActivityCollectionInfo();
                        break;
                    }
                case MButtonEventID.closeCollectViewBtn:
                    {
                        m_collectView_GameObject.SetActiveEx(false);
                    }
                    break;
                case MButtonEventID.ruleBtn:
                    {
                        Singleton<ActivityCollectionMgr>.Instance.OpenRuleView("xiXing");
                        break;
                    }
                case MButtonEventID.itemBtn:
                    {
                        Singleton<UICrushMgr>.Instance.SendReqItemInfo();
                        break;
                    }
                case MButtonEventID.coinBtn:
                    {
                        MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide("coin");
                        break;
                    }
                case MButtonEventID.diamondBtn:
                    {
                        MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide("diamond");
                        break;
                    }
                case MButtonEventID.closeRewardPreViewBtn:
                    {
                        m_rewardPreView_GameObject.SetActiveEx(false);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Reports the return to the hall, stops the countdown, then clears both flags before
        /// closing. With isLianxu cleared, a pending 0.2 s callback in refreshByClick will not send
        /// another click.
        /// </summary>
        private void closeView()
        {
            EventCenter.Instance.SendEvent(EventID.MsgBigStepReport, "hall");
            if (tCoroutine != null)
            {
                StopCoroutine(tCoroutine);
            }
            Singleton<UICrushMgr>.Instance.isLianxu = false;
            Singleton<UICrushMgr>.Instance.isPlaying = false;
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UICrushView>(true);
        }
    }
}
