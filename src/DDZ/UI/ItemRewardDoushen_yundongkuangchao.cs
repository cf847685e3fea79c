/*
 * Draws one level row of a tiered reward list, with a free, a normal and an advanced tier for a
 * single level. SetData reads each tier's reward info, the player's current level and the unlock
 * state from DoushenMgr. It then toggles the level labels, lock image and claim buttons, and fills
 * each tier panel with reward cells, reusing existing children and cloning
 * m_PopupsDoushen_GameObject for any extra. A claim button click sends a single-reward request for
 * the stored level with a tier string. Reward and purchase events from EventCenter redraw the row
 * by calling SetData again with that level. Awake registers the events and buttons, and OnDestroy
 * removes both.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace DDZ.UI
{
    public class ItemRewardDoushen_yundongkuangchao : DDZMonoBehaviour
    {

        /// <summary>
        /// Values matched against MButton.eventID in OnButtonClick; each one maps to the tier
        /// string sent with the reward request.
        /// </summary>
        private enum MButtonEventID
        {
            _getCommentBtn = 1,
            _getNormalBtn = 2,
            _getAdvancedBtn = 3,
        }

        public RectTransform m_itemPanelComment_RectTransform;
        public RectTransform m_itemPanelNormal_RectTransform;
        public RectTransform m_itemPanelAdvanced_RectTransform;
        public GameObject m_getCommentBtn_GameObject;
        public GameObject m_getNormalBtn_GameObject;
        public GameObject m_getAdvancedBtn_GameObject;
        public Text m_level_Text;
        public Text m_levelUnLock_Text;
        public GameObject m_lockImg_GameObject;
        public GameObject m_PopupsDoushen_GameObject;

        /// <summary>
        /// Set only by a SetData call that passes the range check. Until then it is 0, so an
        /// event-driven SetData(0) hides the row.
        /// </summary>
        private int level;

        /// <summary>
        /// Per-tier info cached by the last SetData; a state of 0 is the case that shows that
        /// tier's claim button.
        /// </summary>
        private DoushenLevelRewardInfo freeRewardInfo;
        private DoushenLevelRewardInfo normalcostRewardInfo;
        private DoushenLevelRewardInfo advancedcostRewardInfo;

        /// <summary>
        /// RegisterButton replaces this with the UIRuntimeComponents list itself, so clearing it in
        /// UnRegisterButton also empties that component's list.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();

        /// <summary>
        /// Reads bound objects in a fixed order after Reset; the assignment order must match the
        /// order stored in UIRuntimeComponents, or the as casts yield null.
        /// </summary>
        public void InitUi()
        {
            UIRuntimeComponents mComponents = gameObject.GetComponent<UIRuntimeComponents>();
            mComponents.Reset();
            m_itemPanelComment_RectTransform = mComponents.CurrentObject() as RectTransform;
            m_itemPanelNormal_RectTransform = mComponents.CurrentObject() as RectTransform;
            m_itemPanelAdvanced_RectTransform = mComponents.CurrentObject() as RectTransform;
            m_getCommentBtn_GameObject = mComponents.CurrentObject() as GameObject;
            m_getNormalBtn_GameObject = mComponents.CurrentObject() as GameObject;
            m_getAdvancedBtn_GameObject = mComponents.CurrentObject() as GameObject;
            m_level_Text = mComponents.CurrentObject() as Text;
            m_levelUnLock_Text = mComponents.CurrentObject() as Text;
            m_lockImg_GameObject = mComponents.CurrentObject() as GameObject;
            m_PopupsDoushen_GameObject = mComponents.CurrentObject() as GameObject;
        }


        /// <summary>
        /// Every button taken from the components list is already in ButtonList, so
        /// AddButtonListener adds no duplicates here and only rebinds the click handler.
        /// </summary>
        private void RegisterButton()
        {
            UIRuntimeComponents m_Components = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = m_Components.ButtonList;

            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton m_Btn = ButtonList[i];
                AddButtonListener(m_Btn);
            }
        }

        /// <summary>
        /// Walks backwards because RemoveButtonListener removes each entry from ButtonList during
        /// the loop; a forward loop would skip items.
        /// </summary>
        private void UnRegisterButton()
        {
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton m_ButtonTmp = ButtonList[i];
                RemoveButtonListener(m_ButtonTmp);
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

                // Clearing first means repeated calls for the same button leave exactly one
                // OnButtonClick handler.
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

        protected void Awake()
        {
            // Events are registered before buttons; both must be paired with the calls in
            // OnDestroy so EventCenter keeps no handler for a destroyed row.
            RegisterEventHandler();
            RegisterButton();
        }

        protected void OnDestroy()
        {
            UnRegisterEventHandler();
            UnRegisterButton();
        }

        /// <summary>
        /// 注册事件
        /// </summary>
        public void RegisterEventHandler()
        {
            EventCenter.Instance.Register(EventDefine.GetSingleReward_Doushen, GetSingleReward);
            EventCenter.Instance.Register(EventDefine.GetAllReward_Doushen, GetAllReward);
            EventCenter.Instance.Register(EventDefine.BuyProduct_Doushen, BuyProduct);
        }

        /// <summary>
        /// 取消事件
        /// </summary>
        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(EventDefine.GetSingleReward_Doushen, GetSingleReward);
            EventCenter.Instance.Unregister(EventDefine.GetAllReward_Doushen, GetAllReward);
            EventCenter.Instance.Unregister(EventDefine.BuyProduct_Doushen, BuyProduct);
        }


        /// <summary>
        /// 按钮事件
        /// </summary>
        /// <param name="mButton"></param>
        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }

            // Returns when the button reports a repeated click, so a quick double tap sends at
            // most one reward request.
            if (mButton.HasBeenClicked())
            {
                return;
            }

            // An eventID outside the three enum values does nothing.
            switch (mButton.eventID)
            {
                case (int)MButtonEventID._getCommentBtn:
                    {
                        Singleton<DoushenMgr>.Instance.SendReqSingleReward(level, "free");
                        break;
                    }
                case (int)MButtonEventID._getNormalBtn:
                    {
                        Singleton<DoushenMgr>.Instance.SendReqSingleReward(level, "normal");
                        break;
                    }
                case (int)MButtonEventID._getAdvancedBtn:
                    {
                        Singleton<DoushenMgr>.Instance.SendReqSingleReward(level, "advanced");
                        break;
                    }
            }

        }

        /// <summary>
        /// 设置数据
        /// </summary>
        /// <param name="level"></param>
        public void SetData(int level)
        {
            // Valid levels run from 1 to GetMaxLevel; with a max of 30, level 0 or 31 hides the
            // whole row and keeps the previous level.
            if (level <= 0 || level > Singleton<DoushenMgr>.Instance.GetMaxLevel())
            {
                gameObject.SetActive(false);
                return;
            }

            gameObject.SetActive(true);

            this.level = level;
            // Both labels get the same text; only one of them is made visible below, depending on
            // whether the level is reached.
            m_level_Text.text = level + "级";
            m_levelUnLock_Text.text = level + "级";
            m_level_Text.gameObject.SetActiveEx(false);
            m_levelUnLock_Text.gameObject.SetActiveEx(false);

            freeRewardInfo = Singleton<DoushenMgr>.Instance.GetFreeLevelReward(level);
            normalcostRewardInfo = Singleton<DoushenMgr>.Instance.GetNormalCostLevelReward(level);
            advancedcostRewardInfo = Singleton<DoushenMgr>.Instance.GetAdvancedCostLevelReward(level);
            // An unlockState of 1 allows claiming the normal tier, and 2 allows normal and
            // advanced; any other value shows neither paid button.
            int unlockState = Singleton<DoushenMgr>.Instance.GetUnlockState();
            // All three buttons start hidden so a reused row keeps no button from its previous
            // data; the branches below turn on only the claimable ones.
            m_getCommentBtn_GameObject.SetActive(false);
            m_getNormalBtn_GameObject.SetActiveEx(false);
            m_getAdvancedBtn_GameObject.SetActive(false);


            // A level above the player's current level is locked. With a current level of 5, level
            // 6 is locked and level 5 is not.
            bool isLocked = (this.level <= Singleton<DoushenMgr>.Instance.GetCurrentLevel()) ? false : true;
            if (isLocked)
            {
                m_getCommentBtn_GameObject.SetActive(false);
                m_getNormalBtn_GameObject.SetActiveEx(false);
                m_getAdvancedBtn_GameObject.SetActive(false);
                m_level_Text.gameObject.SetActiveEx(true);
            }
            else
            {
                m_levelUnLock_Text.gameObject.SetActiveEx(true);
                // Once the level is reached, the free tier is claimable whenever its state is 0,
                // whatever the unlock state.
                if (freeRewardInfo.state == 0)
                {
                    m_getCommentBtn_GameObject.SetActive(true);
                }
                else
                {
                    m_getCommentBtn_GameObject.SetActive(false);
                }
                if (unlockState == 1)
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
                else if (unlockState == 2)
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
            // The lock image follows the same comparison as isLocked.
            if (this.level <= Singleton<DoushenMgr>.Instance.GetCurrentLevel())
            {
                m_lockImg_GameObject.SetActive(false);
            }
            else
            {
                m_lockImg_GameObject.SetActive(true);

            }

            // The free tier's cells show the lock only while the level is not reached.
            bool isShowLock = true;
            if (isLocked == false)
            {
                isShowLock = false;
            }
            // All children are hidden and then only the first count are reactivated. With 4
            // children and 2 rewards, children 0 and 1 are reused and 2 and 3 stay hidden; with 5
            // rewards, four are reused and one is cloned.
            GameCommon.HideAllChild(m_itemPanelComment_RectTransform);
            int count = freeRewardInfo.rewards.Count;
            for (int i = 0; i < count; i++)
            {
                GameObject itemObj = null;
                if (i < m_itemPanelComment_RectTransform.childCount)
                {
                    itemObj = m_itemPanelComment_RectTransform.GetChild(i).gameObject;
                    // Reused children are expected to carry the PopupsDoushen_yundongkuangchao
                    // component added when they were cloned. Cells hide the description and enable
                    // press handling.
                    itemObj.GetComponent<PopupsDoushen_yundongkuangchao>().SetData(freeRewardInfo.rewards[i], freeRewardInfo.state, isShowLock, false, true);
                }
                else
                {
                    // A new cell is cloned from the template, parented with unit scale and zero
                    // position, given the cell script, and bound by initView before SetData can
                    // use its fields.
                    itemObj = GameObject.Instantiate(m_PopupsDoushen_GameObject);
                    itemObj.transform.SetParent(m_itemPanelComment_RectTransform);
                    itemObj.transform.localScale = Vector3.one;
                    itemObj.transform.localPosition = Vector3.zero;
                    PopupsDoushen_yundongkuangchao itemPopups = itemObj.AddComponent<PopupsDoushen_yundongkuangchao>();

                    itemPopups.initView();
                    itemPopups.SetData(freeRewardInfo.rewards[i], freeRewardInfo.state, isShowLock, false, true);

                }
                itemObj.SetActive(true);
            }


            isShowLock = true;
            // The normal tier is unlocked when the level is reached and unlockState is any
            // positive value.
            if (!isLocked && unlockState > 0)
            {
                isShowLock = false;
            }
            GameCommon.HideAllChild(m_itemPanelNormal_RectTransform);
            count = normalcostRewardInfo.rewards.Count;
            for (int i = 0; i < count; i++)
            {
                GameObject itemObj = null;
                if (i < m_itemPanelNormal_RectTransform.childCount)
                {
                    itemObj = m_itemPanelNormal_RectTransform.GetChild(i).gameObject;
                    itemObj.GetComponent<PopupsDoushen_yundongkuangchao>().SetData(normalcostRewardInfo.rewards[i], normalcostRewardInfo.state, isShowLock, false, true);
                }
                else
                {
                    itemObj = GameObject.Instantiate(m_PopupsDoushen_GameObject);
                    itemObj.transform.SetParent(m_itemPanelNormal_RectTransform);
                    itemObj.transform.localScale = Vector3.one;
                    itemObj.transform.localPosition = Vector3.zero;
                    PopupsDoushen_yundongkuangchao itemPopups = itemObj.AddComponent<PopupsDoushen_yundongkuangchao>();

                    itemPopups.initView();
                    itemPopups.SetData(normalcostRewardInfo.rewards[i], normalcostRewardInfo.state, isShowLock, false, true);

                }
                itemObj.SetActive(true);
            }


            isShowLock = true;
            // The advanced tier is unlocked only when the level is reached and unlockState is
            // exactly 2.
            if (!isLocked && unlockState == 2)
            {
                isShowLock = false;
            }
            GameCommon.HideAllChild(m_itemPanelAdvanced_RectTransform);
            count = advancedcostRewardInfo.rewards.Count;
            for (int i = 0; i < count; i++)
            {
                GameObject itemObj = null;
                if (i < m_itemPanelAdvanced_RectTransform.childCount)
                {
                    itemObj = m_itemPanelAdvanced_RectTransform.GetChild(i).gameObject;
                    itemObj.GetComponent<PopupsDoushen_yundongkuangchao>().SetData(advancedcostRewardInfo.rewards[i], advancedcostRewardInfo.state, isShowLock, false, true);
                }
                else
                {
                    itemObj = GameObject.Instantiate(m_PopupsDoushen_GameObject);
                    itemObj.transform.SetParent(m_itemPanelAdvanced_RectTransform);
                    itemObj.transform.localScale = Vector3.one;
                    itemObj.transform.localPosition = Vector3.zero;
                    PopupsDoushen_yundongkuangchao itemPopups = itemObj.AddComponent<PopupsDoushen_yundongkuangchao>();

                    itemPopups.initView();
                    itemPopups.SetData(advancedcostRewardInfo.rewards[i], advancedcostRewardInfo.state, isShowLock, false, true);

                }
                itemObj.SetActive(true);
            }

        }


        /// <summary>
        /// All three handlers ignore their event data and redraw from DoushenMgr for the stored
        /// level.
        /// </summary>
        private void GetSingleReward(object ob)
        {
            SetData(level);
        }

        private void GetAllReward()
        {
            SetData(level);
        }

        private void BuyProduct()
        {
            SetData(level);
        }

        public int GetLevel()
        {
            return level;
        }

    }

}
