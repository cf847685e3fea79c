/*
 * Drives a wish-lottery screen in Unity: it binds its UI references from UIRuntimeComponents,
 * routes button clicks by event ID, and fills labels from
 * LegendWishMgr.Instance.legendWishInfoResult. A single or ten-draw request goes to the manager,
 * and when the ShowRewardAni event arrives it plays the matching animation, or skips it if the
 * saved toggle says so, then opens or updates a reward window. The canClickWishBtn flag is shared
 * by the click path, the RefreshWishBtnState event and ShowRewardAni to block repeated lottery
 * requests. Awake must bind references before InitView uses them; OnEnable refreshes and registers
 * event handlers, and OnDisable removes them.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using EvmeTia;



namespace DDZ.UI
{
    public class LegendWishMain : DDZMonoBehaviour
    {
        /// <summary>
        /// Values are compared against MButton.eventID in OnButtonClick; an ID with no entry here
        /// falls through and does nothing.
        /// </summary>
        private enum MButtonEventID
        {
            btn_wish = 1,//许愿
            btn_exchange_shop = 2,//兑换商城
            btn_gift_pack = 3,//特惠礼包
            btn_charge_reward = 4,//充值送礼
            btn_open1 = 5,//点击许愿1次
            btn_open2 = 6,//点击许愿10次
        }

        List<MButton> ButtonList = new List<MButton>();

        public GameObject m_node_ui_GameObject = default;
        public Toggle m_toggle_skip_Toggle = default;
        public Text m_txt_tip1_Text = default;
        public Text m_text_need1_Text = default;
        public Text m_txt_tip2_Text = default;
        public Text m_text_need2_Text = default;
        public Text m_txt_lucky_count_Text = default;  
        public Image m_icon_wish_Image = default;
        public GameObject m_redpoint_GameObject = default;
        public GameObject m_btn_exchange_shop_GameObject = default;
        public GameObject m_btn_gift_pack_GameObject = default;
        public GameObject m_btn_charge_reward_GameObject = default;
        public RectTransform m_img_reward_left_RectTransform = default;
        public RectTransform m_img_reward_right_RectTransform = default;
        public Image m_img_charge_redpoint_Image = default;
        public Animator m_ani_choujiang_Animator = default;
        public GameObject m_ani_choujiang_GameObject = default;
        public Animator m_ani_choujiang_ten_Animator = default;
        public GameObject m_ani_choujiang_ten_GameObject = default;

        private Dictionary<string, GameObject> roleDic;
        /// <summary>
        /// PlayerPrefs key for the skip-animation setting: 1 means skip, and any other value,
        /// including the default 0, plays the animation.
        /// </summary>
        private string skipKey = "skip_legend_wish_ani";

        /// <summary>
        /// Stays -1 until RefreshWishList finds a reward whose itemId equals the wish role; if no
        /// reward matches, the earlier index is kept.
        /// </summary>
        private int curSelectRoleIndex = -1;

        /// <summary>
        /// Handle of the running role-loading coroutine, kept so InitRoles and OnDestroy can stop
        /// it before starting another or on teardown.
        /// </summary>
        private Coroutine _loadRoleCoroutine;

        /// <summary>
        /// Gate for lottery clicks: cleared when a draw is attempted and set again by
        /// RefreshWishBtnState(1), by ShowRewardAni, or when the buy window is opened.
        /// </summary>
        private bool canClickWishBtn = true;

        public void InitUi()
        {
            // Each CurrentObject call takes the next bound object after Reset, so these
            // assignments must stay in the same order as the component list; reordering them would
            // bind the wrong object to each field.
            var rc = this.gameObject.GetComponent<UIRuntimeComponents>();
            rc.Reset();
            m_node_ui_GameObject = rc.CurrentObject() as GameObject;
            m_toggle_skip_Toggle = rc.CurrentObject() as Toggle;
            m_txt_tip1_Text = rc.CurrentObject() as Text;
            m_text_need1_Text = rc.CurrentObject() as Text;
            m_txt_tip2_Text = rc.CurrentObject() as Text;
            m_text_need2_Text = rc.CurrentObject() as Text;
            m_txt_lucky_count_Text = rc.CurrentObject() as Text;
            m_icon_wish_Image = rc.CurrentObject() as Image;
            m_redpoint_GameObject = rc.CurrentObject() as GameObject;
            m_btn_exchange_shop_GameObject = rc.CurrentObject() as GameObject;
            m_btn_gift_pack_GameObject = rc.CurrentObject() as GameObject;
            m_btn_charge_reward_GameObject = rc.CurrentObject() as GameObject;
            m_img_reward_left_RectTransform = rc.CurrentObject() as RectTransform;
            m_img_reward_right_RectTransform = rc.CurrentObject() as RectTransform;
            m_img_charge_redpoint_Image = rc.CurrentObject() as Image;
            m_ani_choujiang_Animator = rc.CurrentObject() as Animator;
            m_ani_choujiang_GameObject = rc.CurrentObject() as GameObject;
            m_ani_choujiang_ten_Animator = rc.CurrentObject() as Animator;
            m_ani_choujiang_ten_GameObject = rc.CurrentObject() as GameObject;
        }
        private void RegisterButton()
        {
            // ButtonList now refers to the component's own list, so AddButtonListener finds each
            // button already present and only replaces its listeners.
            var rc = this.gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = rc.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var item = ButtonList[i];
                AddButtonListener(item);
            }
        }

        private void UnRegisterButton()
        {
            // Iterates backwards because RemoveButtonListener removes the item from this same
            // list, and going down keeps the remaining indices valid.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var mButton = ButtonList[i];
                RemoveButtonListener(mButton);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }
        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!ButtonList.Contains(mButton))
                {
                    ButtonList.Add(mButton);
                }
                // Clearing first means calling this twice for one button leaves a single
                // OnButtonClick handler instead of stacking duplicates.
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

        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null) { return; }

            // Returns early whenever the button reports HasBeenClicked, so nothing below runs for
            // that click.
            if (mButton.HasBeenClicked())
            {
                return;
            }

            int eventID = mButton.eventID;

            // The two draw buttons request one and ten draws; the other IDs open windows or send
            // requests through the matching OnClick method.
            if ((MButtonEventID)eventID == MButtonEventID.btn_open1)
            {
                GameCommon.ColorDebug("devuser say btn_open1");
                OnClickUseProp(1);
                return;
            }
            if ((MButtonEventID)eventID == MButtonEventID.btn_open2)
            {
                GameCommon.ColorDebug("devuser say btn_open2");
                OnClickUseProp(10);
                return;
            }
            else if ((MButtonEventID)eventID == MButtonEventID.btn_wish)
            {
                GameCommon.ColorDebug("devuser say 点击心愿单");
                OnClickWish();
                return;
            }
            else if ((MButtonEventID)eventID == MButtonEventID.btn_exchange_shop)
            {
                GameCommon.ColorDebug("devuser say 点击兑换商城");
                OnClickExchangeShop();
                return;
            }
            else if ((MButtonEventID)eventID == MButtonEventID.btn_gift_pack)
            {
                GameCommon.ColorDebug("devuser say 点击特惠礼包");
                OnClickGiftPack();
                return;
            }
            else if ((MButtonEventID)eventID == MButtonEventID.btn_charge_reward)
            {
                GameCommon.ColorDebug("devuser say 点击充值送礼");
                OnClickChargeReward();
                return;
            }

        }

        protected void Awake()
        {
            // InitUi must run first because InitView reads the toggle, reward images and animation
            // objects that it binds.
            InitUi();
            InitView();
            RegisterButton();
        }

        public void RegisterEventHandler()
        {
            EventCenter.Instance.Register(DDZUIEvent.LegendWish_RefreshWishList, RefreshWishList);;//刷新许愿单列表
            EventCenter.Instance.Register(DDZUIEvent.LegendWish_RefreshFirshReward, RefreshFirshReward);//首充奖励
            EventCenter.Instance.Register(DDZUIEvent.LegendWish_RefreshLuckyInfo, RefreshLuckyInfo);//刷新幸运值信息
            EventCenter.Instance.Register(DDZUIEvent.Base_ScreenAdjust, ScreenAdjust);
            EventCenter.Instance.Register(DDZUIEvent.LegendWish_ShowRewardAni, ShowRewardAni);
            EventCenter.Instance.Register(DDZUIEvent.LegendWish_RefreshWishBtnState, RefreshWishBtnState);
        }
        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(DDZUIEvent.LegendWish_RefreshWishList, RefreshWishList);;//刷新许愿单列表
            EventCenter.Instance.Unregister(DDZUIEvent.LegendWish_RefreshFirshReward, RefreshFirshReward);//首充奖励
            EventCenter.Instance.Unregister(DDZUIEvent.LegendWish_RefreshLuckyInfo, RefreshLuckyInfo);//刷新幸运值信息
            EventCenter.Instance.Unregister(DDZUIEvent.Base_ScreenAdjust, ScreenAdjust);
            EventCenter.Instance.Unregister(DDZUIEvent.LegendWish_ShowRewardAni, ShowRewardAni);
            EventCenter.Instance.Unregister(DDZUIEvent.LegendWish_RefreshWishBtnState, RefreshWishBtnState);
        }

        protected void OnEnable()
        {
            // Labels are refreshed from the manager's current result before the handlers are
            // registered, so the panel shows data even if no refresh event arrives.
            SetView();
            RegisterEventHandler();
        }

        protected void OnDisable()
        {
            UnRegisterEventHandler();
        }

        protected void OnDestroy()
        {
            UnRegisterButton();
            // Stops the role-loading coroutine so it does not keep running after this component is
            // gone.
            if (_loadRoleCoroutine != null)
            {
                StopCoroutine(_loadRoleCoroutine);
                _loadRoleCoroutine = null;
            }
        }

        public void OnAddListener()
        {

        }
        public void OnRemoveListener()
        {

        }

        #region Main
        public void InitView()
        {
            canClickWishBtn = true;

            if (roleDic == null)
            {
                roleDic = new Dictionary<string, GameObject>();
            }
            // roleDic is created on the first call and emptied on every call.
            roleDic.Clear();
            int isSkip = PlayerPrefs.GetInt(skipKey, 0);//0不跳过
            // The value is set before OnClickSkipAniToggle is attached below, so restoring the
            // saved state here does not run that handler.
            m_toggle_skip_Toggle.isOn = isSkip == 1;
            m_toggle_skip_Toggle.onValueChanged.RemoveAllListeners();
            m_toggle_skip_Toggle.onValueChanged.AddListener(OnClickSkipAniToggle);
            // Both reward images start hidden; the delayed callback in SetRewardPosByRole shows
            // them once it has placed them.
            m_img_reward_left_RectTransform.gameObject.SetActiveEx(false);
            m_img_reward_right_RectTransform.gameObject.SetActiveEx(false);
            InitRoles();
            SetRewardPosByRole();
            // Hides both draw animations; the count argument has no effect when show is false.
            ShowChoujiangAni(false, 1);
        }
        public void SetView()
        {
            RefreshUI();
        }

        private void RefreshUI()
        {
            // Each refresh method re-reads the manager's result and returns without changes if it
            // is still null.
            RefreshWishList();//刷新角色头像和按钮红点
            RefreshLuckyInfo();
            RefreshLotteryBtnInfo();
            RefreshSkipToggle();
            RefreshFirshReward();
        }

        private void RefreshWishList()
        {
            LegendWishInfoResult result = LegendWishMgr.Instance.legendWishInfoResult;
            if (result == null)
            {
                return;
            }
            var redpoint = result.wishRedPoint;
            m_redpoint_GameObject.SetActiveEx(redpoint);
            //获取选中的角色头像
            string itemId = result.wishRole;
            if (string.IsNullOrEmpty(itemId))
            {
                m_icon_wish_Image.gameObject.SetActiveEx(false);
                return;
            }
            m_icon_wish_Image.gameObject.SetActiveEx(true);
            GameCommon.LoadImageByItemId(m_icon_wish_Image, "item", itemId, "imagePath", null, ImageSizeType.NativeSizeScale);
            // Finds the index of the chosen role among the rewards by itemId, stopping at the
            // first match.
            for (int i = 0; i < result.rewards.Count; i++)
            {
                if (result.rewards[i].itemId == itemId)
                {
                    curSelectRoleIndex = i;
                    break;
                }
            }
        }

        private void RefreshLuckyInfo()
        {
            LegendWishInfoResult result = LegendWishMgr.Instance.legendWishInfoResult;
            if (result == null)
            {
                return;
            }
            m_txt_lucky_count_Text.text = $"{result.lucky}";
        }

        private void RefreshLotteryBtnInfo()
        {
            LegendWishInfoResult result = LegendWishMgr.Instance.legendWishInfoResult;
            if (result == null)
            {
                return;
            }
            var count = result.leftCount;
            var count2 = result.rightCount;
            // Each count appears in both its tip label and its cost label; for example a leftCount
            // of 1 gives "许愿1次" and "1".
            m_txt_tip1_Text.text = $"许愿{count}次";
            m_txt_tip2_Text.text = $"许愿{count2}次";
            m_text_need1_Text.text = $"{count}";
            m_text_need2_Text.text = $"{count2}";
        }
        private void RefreshFirshReward()
        {
            LegendWishInfoResult result = LegendWishMgr.Instance.legendWishInfoResult;
            if (result == null)
            {
                return;
            }
            // State 1 or 2 shows the charge-reward button, and only state 2 also shows its red
            // point; any other state hides both.
            m_btn_charge_reward_GameObject.SetActiveEx(result.firstRewardState == 2 || result.firstRewardState == 1);
            m_img_charge_redpoint_Image.gameObject.SetActiveEx(result.firstRewardState == 2);
        }


        private void InitRoles()
        {
            LegendWishInfoResult result = LegendWishMgr.Instance.legendWishInfoResult;
            if (result == null)
            {
                return;
            }
            List<LegendWishRewardInfo> rewards = result.rewards;
            List<string> itemIds = new List<string>();
            // Takes at most the first three reward item IDs; with five rewards three are loaded,
            // and with two rewards only two.
            for (int i = 0; i < 3; i++)
            {
                if (i < rewards.Count)
                {
                    string itemId = rewards[i].itemId;
                    itemIds.Add(itemId);
                }
            }
            // A running load is stopped before a new one starts, so this field tracks at most one
            // role-loading coroutine at a time.
            if (_loadRoleCoroutine != null)
            {
                StopCoroutine(_loadRoleCoroutine);
                _loadRoleCoroutine = null;
            }
            _loadRoleCoroutine = StartCoroutine(DDZ3DMgr.Instance.LoadSeveralRole(itemIds));
        }

        private void RefreshSkipToggle()
        {
            int isSkip = PlayerPrefs.GetInt(skipKey, 0);//0不跳过
            // The change handler is already attached here, so if the saved value differs from the
            // toggle, setting isOn runs OnClickSkipAniToggle, which writes the same value back and
            // plays the click sound.
            m_toggle_skip_Toggle.isOn = isSkip == 1;
        }

        private void OnClickSkipAniToggle(bool isOn)
        {
            // Analytics are tracked only when skipping is turned on, but the sound and the saved
            // setting update in both directions.
            if (isOn)
            {
                string[] label = new string[] { "card1", "skip" };
                MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "legendWish", label);
            }
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            int isSkip = isOn ? 1 : 0;
            PlayerPrefs.SetInt(skipKey, isSkip);
        }
        #endregion

        #region Event
        //开奖
        private void OnClickUseProp(int count = 1)
        {
            // A second click is ignored while a draw is in progress.
            if (!canClickWishBtn)
            {
                return;
            }
            canClickWishBtn = false;
            LegendWishInfoResult result = LegendWishMgr.Instance.legendWishInfoResult;
            if (result == null)
            {
                return;
            }
            string[] label = new string[] { "card1", "main", "card2", "btnWish" + count.ToString() };
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "legendWish", label);
            // With too few coins, for example count 10 and coinItemCount 4, no lottery request is
            // sent; the buy window opens with usePropCount set to 10 and the click gate is
            // reopened.
            if (result.coinItemCount < count)
            {
                //弹出购买道具
                if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<LegendWishBuy>())
                {
                    canClickWishBtn = true;
                    LegendWishMgr.Instance.usePropCount = count;
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<LegendWishBuy>();
                }
                return;

            }
            // After this request the gate stays closed until RefreshWishBtnState or ShowRewardAni
            // reopens it.
            LegendWishMgr.Instance.SendReqLottery(count);
        }

        private void RefreshWishBtnState(int state)
        {
            // Only state 1 allows clicks; every other value blocks them.
            canClickWishBtn = state == 1;
        }

        //点击心愿单
        private void OnClickWish()
        {
            LegendWishInfoResult result = LegendWishMgr.Instance.legendWishInfoResult;
            if (result == null)
            {
                return;
            }
            // The role picker opens only when no wish role is set; once one is chosen a tip is
            // shown instead.
            if (string.IsNullOrEmpty(result.wishRole))
            {
                if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<LegendWishRole>())
                {
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<LegendWishRole>();
                }
            }
            else
            {
                GameCommon.ShowTips("获取当前许愿角色后才可更换哦");
            }
        }
        //点击兑换商城
        private void OnClickExchangeShop()
        {
            string[] label = new string[] { "card1", "main", "card2", "btnExchange" };
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "legendWish", label);
            if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<LegendWishExchangeShop>())
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<LegendWishExchangeShop>();
            }
        }
        //点击特惠礼包
        private void OnClickGiftPack()
        {
            string[] label = new string[] { "card1", "main", "card2", "btnGiftPack" };
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "legendWish", label);
            if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<LegendWishGiftPack>())
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<LegendWishGiftPack>();
            }
        }
        //点击充值送礼
        private void OnClickChargeReward()
        {
            string[] label = new string[] { "card1", "main", "card2", "btnChargeReward" };
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "legendWish", label);
            // Sends the claim request directly; no window is opened here.
            LegendWishMgr.Instance.SendReqLegendWishFirstReward();
        }
        private void ScreenAdjust()
        {
            // Runs on the screen-adjust event so the reward images follow the role after a
            // resolution change.
            SetRewardPosByRole();
        }
        #endregion

        #region 奖励位置
        /// <summary>
        /// 设置奖励的位置，根据屏幕分辨率自动调整位置
        /// </summary>
        public void SetRewardPosByRole()
        {
            //0号位角色的位置
            var pos = DDZ3DMgr.Instance.Get3dCamera().WorldToScreenPoint(DDZ3DMgr.Instance.GetSeveralPosition(0));
            // pos holds the screen-space position, in pixels, of role slot 0 as seen by the 3D
            // camera, taken before the delay below.
            GameCommon.ColorDebug($"devuser say pos1:{pos.x}  pos.y:{pos.y}  pos.z:{pos.z}");
            // The placement runs 0.05 seconds later, when the UI layer size is read.
            GameCommon.DelayCallBack(0.05f, () =>
            {
                var layerSize = MonoSingleton<DDZUIMgr>.Instance.GetLayerSize();
                // Pixels are scaled to layer units and then offset; for a 1920x1080 layer on a
                // 960x540 screen with pos (400, 200), the left image goes to (650, 430) and the
                // right one to (950, 430).
                m_img_reward_left_RectTransform.anchoredPosition = new Vector2(layerSize.x / Screen.width * pos.x - 150f, layerSize.y / Screen.height * pos.y + 30F);
                m_img_reward_left_RectTransform.gameObject.SetActiveEx(true);

                m_img_reward_right_RectTransform.anchoredPosition = new Vector2(layerSize.x / Screen.width * pos.x + 150f, layerSize.y / Screen.height * pos.y + 30F);
                m_img_reward_right_RectTransform.gameObject.SetActiveEx(true);
            });
        }
        #endregion

        #region 抽奖动画
        public void ShowChoujiangAni(bool show, int lotteryCount = 1)
        {
            if (show)
            {
                // Shows the single-draw animation for a count of 1 and the ten-draw one for 10;
                // any other count hides both.
                m_ani_choujiang_GameObject.SetActiveEx(lotteryCount == 1);
                m_ani_choujiang_ten_GameObject.SetActiveEx(lotteryCount == 10);
            }
            else
            {
                m_ani_choujiang_GameObject.SetActiveEx(false);
                m_ani_choujiang_ten_GameObject.SetActiveEx(false);
            }
        }
        public void ShowRewardAni()
        {
            //获取返回的奖励
            LegendWishLotteryResult legendWishLotteryResult = LegendWishMgr.Instance.legendWishLotteryResult;
            if (legendWishLotteryResult == null)
            {
                return;
            }
            int lotteryCount = legendWishLotteryResult.count;
            int isSkip = PlayerPrefs.GetInt(skipKey, 0);//0不跳过
            LegendWishLotteryRewardData legendWishLotteryRewardData;
            // In the skip path the reward window opens at once and clicks are re-enabled
            // immediately, with no animation or delay.
            if (isSkip == 1)
            {
                ShowChoujiangAni(false, 1);
                legendWishLotteryRewardData = new LegendWishLotteryRewardData();
                legendWishLotteryRewardData.rewards = legendWishLotteryResult.rewards;
                legendWishLotteryRewardData.count = legendWishLotteryResult.count;
                if (lotteryCount == 1)
                {
                    ShowChouJiangOne(legendWishLotteryRewardData);
                }
                else if (lotteryCount == 10)
                {
                    ShowChouJiangTen(legendWishLotteryRewardData);
                }
                canClickWishBtn = true;
                return;
            }
            // Counts other than 1 or 10 leave time at 0 and play nothing, so the callback only
            // re-enables clicks and hides the animations.
            ShowChoujiangAni(true, lotteryCount);

            float time = 0;
            if (lotteryCount == 1)
            {
                time = 6.5f;
                // Restarts the state on layer 0 from normalized time 0, so a repeated draw plays
                // from the beginning.
                m_ani_choujiang_Animator.Play("DDZ_TianDengQiYuan_ChouJiang_Diji", 0, 0f);
            }
            else if (lotteryCount == 10)
            {
                time = 8.03f;
                m_ani_choujiang_ten_Animator.Play("DDZ_TianDengQiYuan_ChouJiang_Gaoji", 0, 0f);
            }

            // The callback waits the animation's delay (6.5 or 8.03 seconds) before re-enabling
            // clicks. It reads from the result object captured at call time, even if the manager's
            // field is replaced meanwhile.
            GameCommon.DelayCallBack(time, () =>
            {
                canClickWishBtn = true;
                ShowChoujiangAni(false, 1);
                LegendWishLotteryRewardData rewardData = new LegendWishLotteryRewardData();
                rewardData.rewards = legendWishLotteryResult.rewards;
                rewardData.count = legendWishLotteryResult.count;

                if (lotteryCount == 1)
                {
                    ShowChouJiangOne(rewardData);
                }
                else if (lotteryCount == 10)
                {
                    ShowChouJiangTen(rewardData);
                }
            });
        }

        public void ShowChouJiangOne(LegendWishLotteryRewardData data)
        {
            // If the window is already open its view is updated with the new data instead of
            // opening a second window.
            if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<LegendWishLotteryRewardOne>())
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<LegendWishLotteryRewardOne>(null, data);
            }
            else
            {
                MonoSingleton<DDZUIMgr>.Instance.GetWindowView<LegendWishLotteryRewardOne>().UpdateView(data);
            }
        }
        public void ShowChouJiangTen(LegendWishLotteryRewardData data)
        {
            // Like ShowChouJiangOne, but for the ten-draw reward window.
            if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<LegendWishLotteryRewardTen>())
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<LegendWishLotteryRewardTen>(null, data);
            }
            else
            {
                MonoSingleton<DDZUIMgr>.Instance.GetWindowView<LegendWishLotteryRewardTen>().UpdateView(data);
            }
        }
        #endregion
    }

    /// <summary>
    /// Carries the draw rewards and draw count into the reward windows; ShowRewardAni fills both
    /// fields from the lottery result.
    /// </summary>
    public class LegendWishLotteryRewardData : UIBaseViewData
    {
        public override void ClearData()
        {
            // Resets to an empty reward list and a count of 1, the single-draw value.
            rewards = new List<LegendWishLotteryReward>();
            count = 1;
        }
        public List<LegendWishLotteryReward> rewards;
        public int count;
    }
}
