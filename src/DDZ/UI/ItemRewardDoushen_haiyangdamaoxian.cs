/*
 * Renders one level row of the tiered reward track. For a given level it asks DoushenMgr for the
 * free, normal-cost and advanced-cost reward info, the current level and the unlock state. From
 * these it toggles the claim buttons, level texts and lock image, and fills three panels with
 * PopupsDoushen_haiyangdamaoxian icons. Awake registers the claim, claim-all and purchase events
 * plus the buttons taken from UIRuntimeComponents, and OnDestroy removes both. A claim click sends
 * SendReqSingleReward with the stored level and a tier string, and each of the three events
 * re-runs SetData with that same level, so the stored level is the state the row carries between
 * calls.
 */
using DDZ.UI;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// 斗神答题活动等级奖励子项
    /// </summary>
    public class ItemRewardDoushen_haiyangdamaoxian : DDZMonoBehaviour
    {
        /// <summary>
        /// Panel for the free-tier icons; SetData reuses its children in order and appends clones
        /// of m_PopupsDoushen_GameObject when it has too few.
        /// </summary>
        public RectTransform m_itemPanelComment_RectTransform;

        public RectTransform m_itemPanelNormal_RectTransform;

        public RectTransform m_itemPanelAdvanced_RectTransform;

        public GameObject m_getCommentBtn_GameObject;

        public GameObject m_getNormalBtn_GameObject;

        public GameObject m_getAdvancedBtn_GameObject;

        public Text m_level_Text;

        public Text m_levelUnLock_Text;

        public GameObject m_lockImg_GameObject;

        /// <summary>
        /// Template cloned for each extra reward icon; every clone gets a
        /// PopupsDoushen_haiyangdamaoxian component added and initialised before its first SetData.
        /// </summary>
        public GameObject m_PopupsDoushen_GameObject;

        /// <summary>
        /// Level shown by this row. Only a SetData call that passes the range check sets it, so it
        /// keeps its previous value (0 before any accepted call) when a call is rejected.
        /// </summary>
        private int level;

        /// <summary>
        /// Per-tier reward info for the current level, fetched again on every SetData; its state
        /// drives both the tier's claim button and its icons.
        /// </summary>
        private DoushenLevelRewardInfo freeRewardInfo;

        private DoushenLevelRewardInfo normalcostRewardInfo;

        private DoushenLevelRewardInfo advancedcostRewardInfo;
     
        /// UI数据初始化
        public void InitUi()
        {
            // Fields are filled positionally after Reset, one CurrentObject result per field, so
            // this order must match the order the components were stored in; an object of the
            // wrong type becomes null through the as cast.
            UIRuntimeComponents uiRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            uiRuntimeComponents.Reset();
            this.m_itemPanelComment_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
            this.m_itemPanelNormal_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
            this.m_itemPanelAdvanced_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
            this.m_getCommentBtn_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            this.m_getNormalBtn_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            this.m_getAdvancedBtn_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            this.m_level_Text = uiRuntimeComponents.CurrentObject() as Text;
            this.m_levelUnLock_Text = uiRuntimeComponents.CurrentObject() as Text;
            this.m_lockImg_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            this.m_PopupsDoushen_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
        }

        #region Unity MButton Button

        //按钮缓存
        private List<MButton> ButtonList = new List<MButton>();

        /// <summary>
        /// Values must equal the eventID set on each MButton; OnButtonClick casts eventID to this
        /// enum, and any other id falls to default and does nothing.
        /// </summary>
        private enum MButtonEventID
        {
            _getCommentBtn = 1,
            _getNormalBtn = 2,
            _getAdvancedBtn = 3,
        };

        /// <summary>
        /// Takes the runtime component's ButtonList reference rather than a copy, so later Add,
        /// Remove and Clear here change that component's list too; since every button is already
        /// listed, AddButtonListener only swaps its listeners for OnButtonClick.
        /// </summary>
        void RegisterButton()
        {
            UIRuntimeComponents runtimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            this.ButtonList = runtimeComponents.ButtonList;
            //自动注册
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton btn = ButtonList[i];
                AddButtonListener(btn);
            }
        }

        //取消注册按钮事件
        void UnRegisterButton()
        {
            // Walks from the end because RemoveButtonListener deletes the current entry from this
            // same list; a forward walk would skip the element that shifts into the removed slot.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton btn = ButtonList[i];
                RemoveButtonListener(btn);
            }
            // The list is shared with UIRuntimeComponents, so clearing it here empties that
            // component's ButtonList as well.
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        /// <summary>
        /// Contains keeps a button from being listed twice, and clearing listeners before
        /// AddListener leaves OnButtonClick as the only handler even when called repeatedly for one
        /// button.
        /// </summary>
        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!ButtonList.Contains(mButton))
                    ButtonList.Add(mButton);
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
        #endregion

        #region 事件处理函数
        // Use this for initialization
        protected void Awake()
        {
            RegisterEventHandler();
            RegisterButton();
        }

        protected void OnDestroy()
        {
            UnRegisterEventHandler();
            UnRegisterButton();
        }

        /// <summary>
        /// Every row instance registers the same three events, so a single claim, claim-all or
        /// purchase redraws every row through SetData.
        /// </summary>
        public void RegisterEventHandler()
        {
            EventCenter.Instance.Register(UIEventType.UI_DOUSHEN_GETSINGLEREWARD, GetSingleReward);
            EventCenter.Instance.Register(UIEventType.UI_DOUSHEN_GETALLREWARD, GetAllReward);
            EventCenter.Instance.Register(UIEventType.UI_DOUSHEN_BUYPRODUCT, BuyProduct);
        }

        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_DOUSHEN_GETSINGLEREWARD, GetSingleReward);
            EventCenter.Instance.Unregister(UIEventType.UI_DOUSHEN_GETALLREWARD, GetAllReward);
            EventCenter.Instance.Unregister(UIEventType.UI_DOUSHEN_BUYPRODUCT, BuyProduct);
        }

        #endregion

        #region 事件处理函数
        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
                return;

            // A button that reports HasBeenClicked is ignored, so a repeated press sends no second
            // request.
            if (mButton.HasBeenClicked())
                return;
            MButtonEventID eventId = (MButtonEventID)mButton.eventID;
            switch (eventId)
            {
                case MButtonEventID._getCommentBtn:
                    // Each tier sends the stored level with its own tier string; the row itself
                    // changes only when a registered event later re-runs SetData.
                    Singleton<DoushenMgr>.Instance.SendReqSingleReward(level, "free");
                    break;
                case MButtonEventID._getNormalBtn:
                    Singleton<DoushenMgr>.Instance.SendReqSingleReward(level, "normal");
                    break;
                case MButtonEventID._getAdvancedBtn:
                    Singleton<DoushenMgr>.Instance.SendReqSingleReward(level, "advanced");
                    break;
                default:
                    break;
            }
        }


        public void SetData(int level)
        {
            // Levels outside 1..GetMaxLevel hide the row and return before level is stored; with a
            // maximum of 30, SetData(31) hides the row and GetLevel still returns the earlier
            // level.
            if (level <= 0 || level > Singleton<DoushenMgr>.Instance.GetMaxLevel())
            {
                gameObject.SetActive(false);
                return;
            }
            gameObject.SetActive(true);
            this.level = level;
            m_level_Text.text = level.ToString() + "级";
            m_levelUnLock_Text.text = level.ToString() + "级";
            m_level_Text.gameObject.SetActiveEx(false);
            m_levelUnLock_Text.gameObject.SetActiveEx(false);
            // All three tier infos are fetched before any branch below reads their state or
            // rewards.
            freeRewardInfo = Singleton<DoushenMgr>.Instance.GetFreeLevelReward(level);
            normalcostRewardInfo = Singleton<DoushenMgr>.Instance.GetNormalCostLevelReward(level);
            advancedcostRewardInfo = Singleton<DoushenMgr>.Instance.GetAdvancedCostLevelReward(level);
            int nUnlockState = Singleton<DoushenMgr>.Instance.GetUnlockState();
            // Buttons start hidden; only the reached-level branch below can show them.
            m_getCommentBtn_GameObject.SetActive(false);
            m_getNormalBtn_GameObject.SetActiveEx(false);
            m_getAdvancedBtn_GameObject.SetActive(false);
            int num;
            // num is 1 when this level is at or below the current level, so isLocked is true for a
            // reached level and false for one still ahead; with current level 12, level 10 gives
            // true and level 15 gives false.
            if (this.level <= Singleton<DoushenMgr>.Instance.GetCurrentLevel())
            {
                num = 1;
            }
            else
            {
                num = 0;
            }
            bool isLocked = num != 0;
            // For a level not yet reached only m_level_Text shows and every claim button stays
            // hidden.
            if (!isLocked)
            {
                m_getCommentBtn_GameObject.SetActive(false);
                m_getNormalBtn_GameObject.SetActiveEx(false);
                m_getAdvancedBtn_GameObject.SetActive(false);
                m_level_Text.gameObject.SetActiveEx(true);
            }
            else
            {
                // For a reached level each button shows only while its tier state is 0: free needs
                // nothing more, normal needs nUnlockState 1 or 2, advanced needs nUnlockState 2.
                // With nUnlockState 1 and all states 0, free and normal show and advanced stays
                // hidden.
                m_levelUnLock_Text.gameObject.SetActiveEx(true);
                if (freeRewardInfo.state == 0)
                {
                    m_getCommentBtn_GameObject.SetActive(true);
                }
                else
                {
                    m_getCommentBtn_GameObject.SetActive(false);
                }
                if (nUnlockState == 1)
                {
                    if (normalcostRewardInfo.state == 0)
                    {
                        m_getNormalBtn_GameObject.SetActive(true);
                    }
                    else
                    {
                        m_getNormalBtn_GameObject.SetActive(false);
                    }
                }
                else if (nUnlockState == 2)
                {
                    if (normalcostRewardInfo.state == 0)
                    {
                        m_getNormalBtn_GameObject.SetActive(true);
                    }
                    else
                    {
                        m_getNormalBtn_GameObject.SetActive(false);
                    }
                    if (advancedcostRewardInfo.state == 0)
                    {
                        m_getAdvancedBtn_GameObject.SetActive(true);
                    }
                    else
                    {
                        m_getAdvancedBtn_GameObject.SetActive(false);
                    }
                }
            }
            // Same comparison as above: the lock image shows only when this level is above the
            // current level.
            if (this.level <= Singleton<DoushenMgr>.Instance.GetCurrentLevel())
            {
                m_lockImg_GameObject.SetActive(false);
            }
            else
            {
                m_lockImg_GameObject.SetActive(true);
            }


            //显示奖励
            //公共奖励
            {
                // isShowGetBtn is passed as the icons' isShowLock argument, so free icons show the
                // lock overlay only while the level is not reached.
                bool isShowGetBtn = true;
                if (isLocked)
                {
                    isShowGetBtn = false;
                }
                // Hiding every child and reactivating the first itemCount reuses earlier icons:
                // with 5 children and 3 rewards, children 0-2 are refreshed and 3-4 stay hidden;
                // with 2 children and 3 rewards one clone is added.
                GameCommon.HideAllChild(m_itemPanelComment_RectTransform);
                int itemCount = freeRewardInfo.rewards.Count;
                for (int k = 0; k < itemCount; k++)
                {
                    GameObject go = null;
                    if (k < m_itemPanelComment_RectTransform.childCount)
                    {
                        go = m_itemPanelComment_RectTransform.GetChild(k).gameObject;
                        // Reused children carry the component added when they were cloned below;
                        // each icon gets the tier state, hides its description and turns on click
                        // handling.
                        go.GetComponent<PopupsDoushen_haiyangdamaoxian>().SetData(
                            freeRewardInfo.rewards[k],
                            freeRewardInfo.state,
                            isShowGetBtn,
                            false,
                            true);
                    }
                    else
                    {
                        // SetParent keeps the world transform by default, so scale and local
                        // position are reset to place the clone in the panel's space; initView
                        // binds the icon's fields before SetData writes them.
                        go = GameObject.Instantiate(m_PopupsDoushen_GameObject);
                        go.transform.SetParent(m_itemPanelComment_RectTransform);
                        go.transform.localScale = Vector3.one;
                        go.transform.localPosition = Vector3.zero;
                        PopupsDoushen_haiyangdamaoxian cmpPopupsDoushen =
                            go.AddComponent<PopupsDoushen_haiyangdamaoxian>();
                        cmpPopupsDoushen.initView();
                        cmpPopupsDoushen.SetData(freeRewardInfo.rewards[k],
                            freeRewardInfo.state,
                            isShowGetBtn,
                            false,
                            true);
                    }
                    go.SetActive(true);
                }
            }

            //初级奖励
            {
                bool isShowGetBtn = true;
                // Normal icons drop the lock only when the level is reached and nUnlockState is
                // above 0; with nUnlockState 0 they stay locked even on a reached level.
                if (isLocked && nUnlockState > 0)
                {
                    isShowGetBtn = false;
                }
                GameCommon.HideAllChild(m_itemPanelNormal_RectTransform);
                int itemCount = normalcostRewardInfo.rewards.Count;
                for (int k = 0; k < itemCount; k++)
                {
                    GameObject go = null;
                    if (k < m_itemPanelNormal_RectTransform.childCount)
                    {
                        go = m_itemPanelNormal_RectTransform.GetChild(k).gameObject;
                        go.GetComponent<PopupsDoushen_haiyangdamaoxian>().SetData(
                            normalcostRewardInfo.rewards[k],
                            normalcostRewardInfo.state,
                            isShowGetBtn,
                            false,
                            true);
                    }
                    else
                    {
                        go = GameObject.Instantiate(m_PopupsDoushen_GameObject);
                        go.transform.SetParent(m_itemPanelNormal_RectTransform);
                        go.transform.localScale = Vector3.one;
                        go.transform.localPosition = Vector3.zero;
                        PopupsDoushen_haiyangdamaoxian cmpPopupsDoushen =
                            go.AddComponent<PopupsDoushen_haiyangdamaoxian>();
                        cmpPopupsDoushen.initView();
                        cmpPopupsDoushen.SetData(normalcostRewardInfo.rewards[k],
                            normalcostRewardInfo.state,
                            isShowGetBtn,
                            false,
                            true);
                    }
                    go.SetActive(true);
                }
            }

            //高级奖励
            {
                bool isShowGetBtn = true;
                // Advanced icons drop the lock only for a reached level with nUnlockState exactly
                // 2, so nUnlockState 1 keeps them locked.
                if (isLocked && nUnlockState == 2)
                {
                    isShowGetBtn = false;
                }
                GameCommon.HideAllChild(m_itemPanelAdvanced_RectTransform);
                int itemCount = advancedcostRewardInfo.rewards.Count;
                for (int k = 0; k < itemCount; k++)
                {
                    GameObject go = null;
                    if (k < m_itemPanelAdvanced_RectTransform.childCount)
                    {
                        go = m_itemPanelAdvanced_RectTransform.GetChild(k).gameObject;
                        go.GetComponent<PopupsDoushen_haiyangdamaoxian>().SetData(
                            advancedcostRewardInfo.rewards[k],
                            advancedcostRewardInfo.state,
                            isShowGetBtn,
                            false,
                            true);
                    }
                    else
                    {
                        go = GameObject.Instantiate(m_PopupsDoushen_GameObject);
                        go.transform.SetParent(m_itemPanelAdvanced_RectTransform);
                        go.transform.localScale = Vector3.one;
                        go.transform.localPosition = Vector3.zero;
                        PopupsDoushen_haiyangdamaoxian cmpPopupsDoushen =
                            go.AddComponent<PopupsDoushen_haiyangdamaoxian>();
                        cmpPopupsDoushen.initView();
                        cmpPopupsDoushen.SetData(advancedcostRewardInfo.rewards[k],
                            advancedcostRewardInfo.state,
                            isShowGetBtn,
                            false,
                            true);
                    }
                    go.SetActive(true);
                }
            }
        }

        /// <summary>
        /// All three handlers ignore any payload and redraw for the stored level, re-reading every
        /// tier from DoushenMgr; if no SetData was ever accepted the level is 0 and the redraw
        /// hides the row.
        /// </summary>
        private void GetSingleReward(object ob)
        {
            SetData(this.level);
        }

        private void GetAllReward()
        {
            SetData(this.level);
        }

        private void BuyProduct()
        {
            SetData(this.level);
        }
        #endregion



        /// <summary>
        /// Returns the last accepted level, which may differ from the value most recently passed to
        /// SetData.
        /// </summary>
        public int GetLevel()
        {
            return level;
        }

    }
}
