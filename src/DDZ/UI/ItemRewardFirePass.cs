/*
 * Renders one battle-pass level as a row with a free column and an advanced column of reward
 * items, and turns clicks on the two claim buttons into single-reward requests. SetData takes a
 * 1-based level and reads that level's reward info, the player's current level and the unlock
 * state from FireBattlePassMgr. It uses them to set button interactability and the lock image,
 * then fills each column with PopupsFireBattlePass children. Awake subscribes to single-claim and
 * claim-all events, whose handlers redraw the matching column from the stored rewardInfo, so
 * SetData must have run for the row first. OnDestroy unsubscribes and releases the buttons.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace DDZ.UI
{
    public class ItemRewardFirePass : DDZMonoBehaviour
    {
        public RectTransform m_itemPanelComment_RectTransform;
        public RectTransform m_itemPanelAdvanced_RectTransform;
        public Text m_levelTxt_Text;
        public MButton m_itemPanelComment_MButton;
        public MButton m_itemPanelAdvanced_MButton;
        public Image m_CoreNode_Image;
        public GameObject m_PopupsFireBattlePass_GameObject;
        public GameObject m_LockImg_GameObject;

        List<MButton> ButtonList = new List<MButton>();
        /// <summary>
        /// 1-based level shown by this row, 0 until SetData accepts a level; requests and replies
        /// use _level - 1 as the index.
        /// </summary>
        private int _level;
        private float _levelProgress;
        private float _currentProgress;
        /// <summary>
        /// Reward data for _level, kept so the event handlers can redraw without a new lookup; null
        /// makes both handlers do nothing.
        /// </summary>
        private FireBattlePassLevelRewardInfo rewardInfo;

        public void InitUi()
        {
            var uigo = gameObject.GetComponent<UIRuntimeComponents>();
            uigo.Reset();
            // Fields are filled by successive CurrentObject calls after Reset, so this order is
            // what pairs each field with its bound object; a mismatched cast leaves that field
            // null.
            this.m_itemPanelComment_RectTransform = uigo.CurrentObject() as RectTransform;
            this.m_itemPanelAdvanced_RectTransform = uigo.CurrentObject() as RectTransform;
            this.m_levelTxt_Text = uigo.CurrentObject() as Text;
            this.m_itemPanelComment_MButton = uigo.CurrentObject() as MButton;
            this.m_itemPanelAdvanced_MButton = uigo.CurrentObject() as MButton;
            this.m_CoreNode_Image = uigo.CurrentObject() as Image;
            this.m_PopupsFireBattlePass_GameObject = uigo.CurrentObject() as GameObject;
            this.m_LockImg_GameObject = uigo.CurrentObject() as GameObject;
        }
        //数据注册绑定
        private void RegisterButton()
        {
            var uiComponents = gameObject.GetComponent<UIRuntimeComponents>();
            // ButtonList now refers to the component's own list rather than a copy, so the Clear
            // in UnRegisterButton empties that list too.
            ButtonList = uiComponents.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        /// <summary>
        /// 注销按钮
        /// </summary>
        private void UnRegisterButton()
        {
            // Walks backwards because RemoveButtonListener removes each button from this same
            // list; a forward walk would skip entries as indices shift.
            for (int i = ButtonList.Count - 1; i >= 0; --i)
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
                // The Contains check keeps a button listed once, even when RegisterButton passes
                // buttons that are already in the list.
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
        /// Values match the eventID set on each MButton: 1 claims the free column (column index 0)
        /// and 2 claims the advanced column (column index 1).
        /// </summary>
        private enum MButtonEventID
        {
            _itemPanelComment = 1,
            _itemPanelAdvanced = 2

        }

        //注销Awake
        protected void Awake()
        {
            RegisterEventHandler();
            //数据注册绑定
            RegisterButton();
        }
        //注销Destroy
        protected void OnDestroy()
        {
            UnRegisterEventHandler();
            //注销按钮
            UnRegisterButton();
        }
        /// <summary>
        /// 注册事件
        /// </summary>
        public void RegisterEventHandler()
        {
            // Every live row receives these events; GetSingleReward ignores replies for other
            // levels, while GetAllReward redraws any row already reached.
            EventCenter.Instance.Register(EventID.GetFireBattlePassSingleReward, GetSingleReward);
            EventCenter.Instance.Register(EventID.GetFireBattlePassAllReward, GetAllReward);
        }

        /// <summary>
        /// 取消事件
        /// </summary>
        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(EventID.GetFireBattlePassSingleReward, GetSingleReward);
            EventCenter.Instance.Unregister(EventID.GetFireBattlePassAllReward, GetAllReward);
        }
        public void OnButtonClick(MButton mButton)
        {
            if (mButton is null)
            {
                return;
            }
            //防止重复点击
            if (mButton.HasBeenClicked())
            {               
                return;
            }
            switch (mButton.eventID)
            {
                case (int)MButtonEventID._itemPanelComment:
                    // Converts the 1-based row level to the 0-based index the request takes; for
                    // level 3 this sends index 2 with column 0.
                    MonoSingleton<FireBattlePassMgr>.Instance.SendReqSingleReward(_level - 1, 0);
                    break;
                case (int)MButtonEventID._itemPanelAdvanced:
                    MonoSingleton<FireBattlePassMgr>.Instance.SendReqSingleReward(_level - 1, 1);
                    break;
                default:
                    break;
            }
        }

        public void SetData(int level)
        {
            // Levels outside 1..GetMaxLevel hide the row and return before _level and rewardInfo
            // are touched, so both keep their previous values.
            if (level <= 0 || level > MonoSingleton<FireBattlePassMgr>.Instance.GetMaxLevel())
            {
                gameObject.SetActive(false);
                return;
            }
            gameObject.SetActive(true);
            _level = level;
            // The label shows the value GetNodeExp returns for index level - 1, not the level
            // number.
            m_levelTxt_Text.text = MonoSingleton<FireBattlePassMgr>.Instance.GetNodeExp(level - 1).ToString();
            rewardInfo = MonoSingleton<FireBattlePassMgr>.Instance.GetFreeLevelReward(level);

            // Without reward info the row stays visible with the new label, but buttons and items
            // are left as they were; rewardInfo is now null, so later events skip this row.
            if (rewardInfo == null)
            {
                return;
            }
            bool hasUnlock = MonoSingleton<FireBattlePassMgr>.Instance.GetUnlockState();
            // True when this row's level is above the player's current level, i.e. not yet
            // reached; with current level 5, row 6 is locked and row 5 is not.
            bool lessLevel = _level > MonoSingleton<FireBattlePassMgr>.Instance.GetCurrentLevel();
            if (lessLevel)
            {
                m_itemPanelComment_MButton.interactable = false;
                m_itemPanelAdvanced_MButton.interactable = false;
                GameObjectEx.SetActiveEx(m_LockImg_GameObject, true);
                GameCommon.LoadImage(m_CoreNode_Image, "UI/Atlas/DualDan/BattlePassCommon/scoreBg_Inactive.png");
            }
            else
            {
                GameObjectEx.SetActiveEx(m_LockImg_GameObject, false);
                // recvStat[0] and recvStat[1] are the claim states of the free and advanced
                // columns; a button is clickable only while its column's state is 0.
                m_itemPanelComment_MButton.interactable = rewardInfo.recvStat[0] == 0;
                GameCommon.LoadImage(m_CoreNode_Image, "UI/Atlas/DualDan/BattlePassCommon/scoreBg_Active.png");
                // Without the advanced unlock, the advanced button stays disabled even on reached
                // levels.
                if (!hasUnlock)
                {
                    m_itemPanelAdvanced_MButton.interactable = false;
                }
                else
                {
                    m_itemPanelAdvanced_MButton.interactable = rewardInfo.recvStat[1] == 0;
                }
            }
            // Every existing child is hidden first and only the first len are enabled again below,
            // so surplus items left from a level with more rewards stay hidden.
            GameCommon.HideAllChild(m_itemPanelComment_RectTransform);
            int len = rewardInfo.free.Count;
            for (int i = 0; i < len; i++)
            {
                GameObject item;
                // Existing children are reused by index and only the shortfall is instantiated
                // from the template, so the pool grows to the largest reward count seen.
                if (i < m_itemPanelComment_RectTransform.childCount)
                {
                    item = m_itemPanelComment_RectTransform.GetChild(i).gameObject;
                    // Arguments: item, column claim state, lock flag, no description, and whether
                    // the level has been reached.
                    item.GetComponent<PopupsFireBattlePass>().SetData(rewardInfo.free[i], rewardInfo.recvStat[0], lessLevel, false, _level <= MonoSingleton<FireBattlePassMgr>.Instance.GetCurrentLevel());

                }
                else
                {
                    // With the third argument true the clone keeps the template's world transform,
                    // so scale and local position are reset right after to place it in the parent.
                    item = Instantiate(m_PopupsFireBattlePass_GameObject, m_itemPanelComment_RectTransform, true);
                    item.transform.localScale = Vector3.one;
                    item.transform.localPosition = Vector3.zero;
                    PopupsFireBattlePass sortItem = item.AddComponent<PopupsFireBattlePass>();
                    // InitUi binds the fields before SetData because Awake, which also binds them,
                    // runs only once the object is active, and SetActive(true) comes later.
                    sortItem.InitUi();
                    sortItem.SetData(rewardInfo.free[i], rewardInfo.recvStat[0], lessLevel, false, _level <= MonoSingleton<FireBattlePassMgr>.Instance.GetCurrentLevel());
                }
                item.SetActive(true);
            }

            // The advanced column is drawn with the lock flag forced on when the pass is not
            // unlocked, even on reached levels; this changes only the local flag, not the button
            // states set above.
            if (!hasUnlock)//未解锁高级
            {
                lessLevel = true;
            }
            GameCommon.HideAllChild(m_itemPanelAdvanced_RectTransform);
            len = rewardInfo.pay.Count;
            for (int i = 0; i < len; i++)
            {
                GameObject item;
                if (i < m_itemPanelAdvanced_RectTransform.childCount)
                {
                    item = m_itemPanelAdvanced_RectTransform.GetChild(i).gameObject;
                    // The final true marks these as paid rewards, which picks the advanced colours
                    // and the unlock check on click.
                    item.GetComponent<PopupsFireBattlePass>().SetData(rewardInfo.pay[i], rewardInfo.recvStat[1], lessLevel, false, _level <= MonoSingleton<FireBattlePassMgr>.Instance.GetCurrentLevel(), true);

                }
                else
                {
                    item = Instantiate(m_PopupsFireBattlePass_GameObject, m_itemPanelAdvanced_RectTransform, true);
                    item.transform.localScale = Vector3.one;
                    item.transform.localPosition = Vector3.zero;
                    PopupsFireBattlePass sortItem = item.AddComponent<PopupsFireBattlePass>();
                    sortItem.InitUi();
                    sortItem.SetData(rewardInfo.pay[i], rewardInfo.recvStat[1], lessLevel, false, _level <= MonoSingleton<FireBattlePassMgr>.Instance.GetCurrentLevel(), true);
                }
                item.SetActive(true);
            }
        }

        private void GetSingleReward(object ob)
        {
            FireBattlePassGetSingleRewardPackageResult result = ob as FireBattlePassGetSingleRewardPackageResult;
            // The reply's 0-based index must equal _level - 1, so only the row of the claimed
            // level redraws; index 4 updates the level-5 row.
            if (result != null && result.index + 1 == _level && rewardInfo != null)
            {
                bool lessLevel = _level > MonoSingleton<FireBattlePassMgr>.Instance.GetCurrentLevel();
                // The claimed column's button is disabled and its items are redrawn from
                // rewardInfo; GetChild(i) relies on SetData having created at least len children
                // under that column.
                if (result.colIndex == 0)
                {
                    m_itemPanelComment_MButton.interactable = false;
                    int len = rewardInfo.free.Count;
                    for (int i = 0; i < len; i++)
                    {
                        m_itemPanelComment_RectTransform.GetChild(i).GetComponent<PopupsFireBattlePass>().SetData(rewardInfo.free[i], rewardInfo.recvStat[0], lessLevel, false, _level <= MonoSingleton<FireBattlePassMgr>.Instance.GetCurrentLevel());
                    }
                }
                else if (result.colIndex == 1)
                {
                    m_itemPanelAdvanced_MButton.interactable = false;
                    int len = rewardInfo.pay.Count;
                    for (int i = 0; i < len; i++)
                    {
                        m_itemPanelAdvanced_RectTransform.GetChild(i).GetComponent<PopupsFireBattlePass>().SetData(rewardInfo.pay[i], rewardInfo.recvStat[1], lessLevel, false, _level <= MonoSingleton<FireBattlePassMgr>.Instance.GetCurrentLevel(), true);
                    }
                }
            }
        }

        /// <summary>
        /// Claim-all affects only rows already reached, and redraws the advanced column only when
        /// the pass is unlocked, matching how SetData enables that button.
        /// </summary>
        private void GetAllReward()
        {
            bool lessLevel = _level > MonoSingleton<FireBattlePassMgr>.Instance.GetCurrentLevel();
            if (!lessLevel && rewardInfo != null)
            {
                m_itemPanelComment_MButton.interactable = false;
                int len = rewardInfo.free.Count;
                for (int i = 0; i < len; i++)
                {
                    m_itemPanelComment_RectTransform.GetChild(i).GetComponent<PopupsFireBattlePass>().SetData(rewardInfo.free[i], rewardInfo.recvStat[0], lessLevel, false, _level <= MonoSingleton<FireBattlePassMgr>.Instance.GetCurrentLevel());
                }
                if (MonoSingleton<FireBattlePassMgr>.Instance.GetUnlockState())
                {
                    m_itemPanelAdvanced_MButton.interactable = false;
                    len = rewardInfo.pay.Count;
                    for (int i = 0; i < len; i++)
                    {
                        m_itemPanelAdvanced_RectTransform.GetChild(i).GetComponent<PopupsFireBattlePass>().SetData(rewardInfo.pay[i], rewardInfo.recvStat[1], lessLevel, false, _level <= MonoSingleton<FireBattlePassMgr>.Instance.GetCurrentLevel(), true);
                    }
                }
            }
        }

        public int GetLevel()
        {
            return _level;
        }
    }
}
