/*
 * Drives an eight-slot prize wheel. OnEnable lays out the slots from the manager's map info and
 * turns the wheel to the first non-empty slot. The lottery button clears dfwCanRotation and sends
 * a turntable request. The reply event runs StartLottery, which spins the wheel with a DOTween
 * sequence so the won slot stops at the same angle UpdateTableInfo uses. OnFinish and
 * ShowBaojiAndReward then play the highlight and multiplier effects, allow spinning again and open
 * the reward popup, while closing only deactivates the object and calls the callback given to
 * InitParams.
 */
using DDZ;
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class ZNDFWTurntableView : DDZMonoBehaviour
    {
        enum MButtonEventID
        {
            btn_lottery = 1,
            btn_close = 2,
        }
        public UnityEngine.RectTransform m_gift_RectTransform;
        public UnityEngine.GameObject m_eff_select_GameObject;
        public DDZMirrorImage m_bg_DDZMirrorImage;
        public UnityEngine.UI.Text m_leftCount_Text;
        public UnityEngine.UI.Image m_btn_lottery_Image;
        public UnityEngine.RectTransform m_eff_baoji_RectTransform;

        /// <summary>
        /// The running spin. It is set to null on completion, or killed when a new result arrives
        /// during a spin.
        /// </summary>
        private DG.Tweening.Sequence rotationQuence;
        private System.Action _callClose = null;
        private List<MButton> ButtonList = new List<MButton>();
        /// <summary>
        /// Number of wheel slots; angles use 360 / gridNum, which is 45 degrees per slot.
        /// UpdateTableInfo expects at least this many children under m_gift and entries in
        /// turntableRewards.
        /// </summary>
        private int gridNum = 8;
        /// <summary>
        /// False from a lottery click until ShowBaojiAndReward runs, or whenever
        /// ZNDFW_UPDATE_USER_OPERATE_STATE delivers a state other than 1. While it is false, every
        /// click, including close, only shows a tip.
        /// </summary>
        private bool dfwCanRotation = true;
        public void InitUi()
        {
            UIRuntimeComponents mUIRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            mUIRuntimeComponents.Reset();
            // Same ordered cursor as the task view: each CurrentObject call yields the next
            // recorded object, so this order must match the recorded one.
            m_gift_RectTransform = mUIRuntimeComponents.CurrentObject() as UnityEngine.RectTransform;
            m_eff_select_GameObject = mUIRuntimeComponents.CurrentObject() as UnityEngine.GameObject;
            m_bg_DDZMirrorImage = mUIRuntimeComponents.CurrentObject() as DDZMirrorImage;
            m_leftCount_Text = mUIRuntimeComponents.CurrentObject() as UnityEngine.UI.Text;
            m_btn_lottery_Image = mUIRuntimeComponents.CurrentObject() as UnityEngine.UI.Image;
            m_eff_baoji_RectTransform = mUIRuntimeComponents.CurrentObject() as UnityEngine.RectTransform;
        }
        private void RegisterButton()
        {
            UIRuntimeComponents mUIRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            this.ButtonList = mUIRuntimeComponents.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }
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
            // The check comes before the switch, so the close button is also blocked during a
            // spin.
            if (!dfwCanRotation)
            {
                GameCommon.ShowTips("请稍候");
                return;
            }
            switch (mButton.eventID)
            {
                case (int)MButtonEventID.btn_lottery:
                    // The flag is cleared before sending so repeated taps cannot send more
                    // requests. The reply arrives as ZNDFW_TURNABLE_UPDATE_TURNTABLE_REWARD.
                    dfwCanRotation = false;
                    ZhouNianDaFuWengMgr.Instance.SendUseTurnTableInfo(ZhouNianDaFuWengMgr.Instance.curMapType);
                    break;
                case (int)MButtonEventID.btn_close:
                    CloseView();
                    break;
            }
        }
        protected void Awake()
        {
            // InitUi fills the fields before anything else uses them. The handlers registered here
            // are removed again in OnDestroy.
            InitUi();
            InitView();
            RegisterButton();
            RegisterEventHandler();
        }
        public void RegisterEventHandler()
        {
            EventCenter.Instance.Register(EEvents.ZNDFW_TURNABLE_UPDATE_TURNTABLE_REWARD, StartLottery);
            EventCenter.Instance.Register(EEvents.ZNDFW_UPDATE_USER_OPERATE_STATE, UpdateUserOperateState);

        }
        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(EEvents.ZNDFW_TURNABLE_UPDATE_TURNTABLE_REWARD, StartLottery);
            EventCenter.Instance.Unregister(EEvents.ZNDFW_UPDATE_USER_OPERATE_STATE, UpdateUserOperateState);
        }
        protected void OnEnable()
        {
            // Redraws the wheel from the latest map info each time the view is shown.
            SetView();
        }
        protected void OnDisable()
        {

        }
        protected void OnDestroy()
        {
            UnRegisterButton();
            UnRegisterEventHandler();
        }
        public  void OnAddListener()
        {

        }
        public  void OnRemoveListener()
        {

        }
        public  void InitView()
        {

        }

        private void UpdateUserOperateState(int state = 1)
        {
            // Only state 1 allows spinning.
            dfwCanRotation = state == 1;
        }

        /// <summary>
        /// 抽奖转盘信息
        /// </summary>
        private void UpdateTableInfo()
        {
            ZNDFWMapInfoResult zndfwMapInfoResult = ZhouNianDaFuWengMgr.Instance.zndfwMapInfoResult;
            if (zndfwMapInfoResult == null)
            {
                return;
            }
            m_leftCount_Text.text = $"次数:{zndfwMapInfoResult.turntableTimes}";
            List<ZNDFWRewardItem> rewards = zndfwMapInfoResult.turntableRewards;
            // The first slot with an item ID and a positive count becomes the resting slot. If
            // there is none, slot 0 is used.
            int defaultIndex = 0;
            for (int i = 0; i < rewards.Count; i++)
            {
                ZNDFWRewardItem item = rewards[i];
                if (item != null && item.count > 0 && !string.IsNullOrEmpty(item.itemId))
                {
                    defaultIndex = i; break;
                }
            }
            // -45 * (gridNum - index) matches the final angle of a spin onto that slot. For index
            // 2 the wheel sits at -270, which equals StartLottery's -turnIndex * 45 with turnIndex
            // 6.
            m_gift_RectTransform.localRotation = Quaternion.Euler(new Vector3(0, 0, -45 * (gridNum - defaultIndex)));

            // Each of the eight slot children either gets a reward or is hidden, so rewards must
            // hold at least gridNum entries.
            for (int i = 0; i < gridNum; i++)
            {
                Transform giftNode = m_gift_RectTransform.GetChild(i);
                Image giftBg = giftNode.Find("reward").GetComponent<Image>();
                Text giftCount = giftNode.Find("count").GetComponent<Text>();
                for (int j = 0; j < giftBg.transform.childCount; j++)
                {
                    UnityEngine.Object.DestroyImmediate(giftBg.transform.GetChild(j).gameObject);
                }
                if (rewards[i] != null && rewards[i].count > 0 && !string.IsNullOrEmpty(rewards[i].itemId))
                {
                    BaseConfigItem item;
                    if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("item", out item, rewards[i].itemId))
                    {
                        string path = "";
                        // Items with a prefabPath show the loaded prefab at 0.65 scale over a
                        // transparent icon. Otherwise an imagePath loads into the icon tinted
                        // white. If the config entry is missing, the icon keeps what it showed and
                        // only the count changes.
                        if (item.TryGetString(out path, new string[] { "prefabPath" }))
                        {
                            giftBg.color = new Color(1, 1, 1, 0);
                            GameCommon.LoadPrefabByItemId(giftBg.transform, "item", rewards[i].itemId, "prefabPath", (obj) =>
                            {
                                obj.transform.localScale = Vector3.one * 0.65f;
                            });
                        }
                        else if (item.TryGetString(out path, new string[] { "imagePath" }))
                        {
                            giftBg.color = Color.white;
                            GameCommon.LoadImageByItemId(giftBg, "item", rewards[i].itemId);
                        }
                    }
                    giftCount.text = GameCommon.ConvertLongNum2DisplayStrNew(rewards[i].count);
                    GameObjectEx.SetActiveEx(giftBg.gameObject, true);
                    GameObjectEx.SetActiveEx(giftCount.gameObject, true);
                }
                else
                {
                    // Null, empty-ID or zero-count entries hide both the icon and the count.
                    GameObjectEx.SetActiveEx(giftBg.gameObject, false);
                    GameObjectEx.SetActiveEx(giftCount.gameObject, false);
                }
            }

        }
        public void SetView()
        {
            UpdateTableInfo();
        }
        private void StartLottery()
        {
            var evt = ZhouNianDaFuWengMgr.Instance.zndfwUseTurnTableInfoResult;
            if (evt == null)
            {
                return;
            }
            // 如果还有动画没有播，那么立刻结束
            if (rotationQuence != null)
            {
                // Kill(false) stops a running spin without firing its OnComplete, so that spin's
                // OnFinish never runs.
                rotationQuence.Kill(false);
                rotationQuence = null;
            }
            m_leftCount_Text.text = $"次数:{evt.turntableTimes}";
            // reward.id is used directly as the slot index.
            int rewardIndex = evt.reward.id;
            SoundMgr.Instance.PlayVoice("turnplate");
            // 从0开始
            int turnIndex = (gridNum - rewardIndex) % gridNum;
            float unit = 360.0f / gridNum;
            float rotateOffset = -turnIndex * unit - (gridNum / 4 + 1) * 360;
            float zAngle = m_gift_RectTransform.localEulerAngles.z;
            rotationQuence = DOTween.Sequence();
            // The wheel first turns 50 degrees back over 0.4 s. The second tween then adds
            // rotateOffset - 50 + 360 - zAngle over 4.1 s, so the wheel ends at rotateOffset + 360
            // wherever it started. Starting at zAngle 90 with reward 3, it goes 90 + 50 = 140,
            // then 140 - 1085 = -945, which is 135 degrees, the same as -5 * 45.
            var rotationUp = m_gift_RectTransform.DORotate(new Vector3(0, 0, 50), 0.4f, RotateMode.LocalAxisAdd);
            var rotationDown = m_gift_RectTransform.DORotate(new Vector3(0, 0, rotateOffset - 50 + (360 - zAngle)), 4.1f, RotateMode.LocalAxisAdd);
            rotationQuence.Append(rotationUp);
            rotationQuence.Append(rotationDown);
            rotationQuence.Play();
            rotationQuence.OnComplete(() =>
            {
                rotationQuence = null;
                OnFinish(rewardIndex);
            });
        }
        private void OnFinish(int rewardIndex)
        {
            // The highlight shows for one second before the won slot is emptied.
            GameObjectEx.SetActiveEx(m_eff_select_GameObject, true);
            GameCommon.DelayCallBack(1.0f, () =>
            {
                GameObjectEx.SetActiveEx(m_eff_select_GameObject, false);
                GameCommon.ColorDebug("tester say rewardIndex：" + rewardIndex.ToString());
                // The won slot's icon and count are hidden to show it has been taken.
                Transform giftNode = m_gift_RectTransform.GetChild(rewardIndex);
                if (giftNode != null)
                {
                    GameObjectEx.SetActiveEx(giftNode.Find("reward").gameObject, false);
                    GameObjectEx.SetActiveEx(giftNode.Find("count").gameObject, false);
                }
                EventCenter.Instance.SendEvent(EEvents.ZNDFW_TURINTABLE_PLAY_LINGQUAN);
                var evt = ZhouNianDaFuWengMgr.Instance.zndfwUseTurnTableInfoResult;
                if (evt == null)
                {
                    return;
                }
                // The wheel is rebuilt only when every entry in the new turntableRewards is valid.
                // If any entry is empty, the slots keep their current content with the won slot
                // hidden.
                bool hasReward = true;
                for (int i = 0; i < evt.turntableRewards.Count; i++)
                {
                    ZNDFWRewardItem item = evt.turntableRewards[i];
                    if (item == null || string.IsNullOrEmpty(item.itemId) || item.count <= 0)
                    {
                        hasReward = false;
                        break;
                    }
                }
                if (hasReward)
                {
                    UpdateTableInfo();
                }

                ShowBaojiAndReward();

            });
        }
        private void ShowBaojiAndReward()
        {
            ZNDFWUseTurnTableInfoResult dfwUseTurnTableInfoResult = ZhouNianDaFuWengMgr.Instance.zndfwUseTurnTableInfoResult;
            if (dfwUseTurnTableInfoResult == null)
            {
                return;
            }
            m_eff_baoji_RectTransform.Find("Text/beishu").GetComponent<Text>().text = $"x{dfwUseTurnTableInfoResult.turntableMulti}倍";
            GameObjectEx.SetActiveEx(m_eff_baoji_RectTransform.gameObject, true);
            // Spinning is allowed again as soon as the multiplier effect appears, one second
            // before the reward popup opens.
            dfwCanRotation = true;
            GameCommon.DelayCallBack(1.0f, () =>
            {
                GameObjectEx.SetActiveEx(m_eff_baoji_RectTransform.gameObject, false);
                // The popup lists only the single won item, with its itemId and count.
                var result = dfwUseTurnTableInfoResult.reward;
                List<RewardItem> rewards = new List<RewardItem>();
                RewardItem item = new RewardItem(result.itemId, result.count);
                rewards.Add(item);
                UIRewardPopupsMgr.Instance.OpenWindowNormal(rewards, null, "确定", null, "",null,null);

            });
        }
        private void CloseView()
        {
            // Deactivates the view instead of destroying it, so OnEnable redraws it when reopened.
            // _callClose is whatever InitParams last stored, or nothing.
            GameObjectEx.SetActiveEx(gameObject, false);
            if (_callClose != null)
            {
                _callClose();
            }
        }
        public void InitParams(System.Action callClose)
        {
            _callClose = callClose;
        }
    }
}
