/*
 * Shows a ranking window. On Awake it routes every MButton on the view's UIRuntimeComponents to
 * one click handler. It then fills a looping scroll list from the rank data held by the
 * JiangJiangXQCMgr singleton. Each board entry and the player's own entry go through the same
 * row-filling method. That method reads the row's widgets in a fixed order and builds a nested
 * reward list inside the row. The only handled button closes the window, and OnDestroy detaches
 * the button listeners.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace DDZ.UI
{
    public class JianJiangXQCRank : UIBaseView
    {
        public MScrollView m_scroll_MScrollView;
        public GameObject m_item_GameObject;
        public GameObject m_myItem_GameObject;
        public MButton m_closeRankBtn_MButton;
        public GameObject m_itemReward_GameObject;
        public override void initView()
        {
            base.initView();
            this.InitUi();
        }

        /// <summary>
        /// After Reset the components are read back one by one in a fixed order, so the order of
        /// these reads must match the order stored on the UIRuntimeComponents. A mismatch makes the
        /// as-cast give null, and the field then fails where it is used.
        /// </summary>
        public void InitUi()
        {
            UIRuntimeComponents rc = this.gameObject.GetComponent<UIRuntimeComponents>();
            rc.Reset();
            this.m_scroll_MScrollView = rc.CurrentObject() as MScrollView;
            this.m_item_GameObject = rc.CurrentObject() as GameObject;
            this.m_myItem_GameObject = rc.CurrentObject() as GameObject;
            this.m_closeRankBtn_MButton = rc.CurrentObject() as MButton;
            this.m_itemReward_GameObject = rc.CurrentObject() as GameObject;
        }

        enum MButtonEventID
        {
            closeRankBtn = 1,
        }
        List<MButton> ButtonList = new List<MButton>();
        /// <summary>
        /// Takes the component's button list and routes each button to OnButtonClick. Every button
        /// being visited is already in the list, so AddButtonListener does not grow it during the
        /// loop.
        /// </summary>
        private void RegisterButton()
        {
            UIRuntimeComponents rc = this.gameObject.GetComponent<UIRuntimeComponents>();
            this.ButtonList = rc.ButtonList;
            for (int i = this.ButtonList.Count - 1; i >= 0; i--)
            {
                MButton button = this.ButtonList[i];
                this.AddButtonListener(button);
            }
        }
        private void UnRegisterButton()
        {
            // Iterates backwards because RemoveButtonListener removes the current element. A
            // forward loop would shift later indices and skip buttons.
            for (int i = this.ButtonList.Count - 1; i >= 0; i--)
            {
                MButton button = this.ButtonList[i];
                this.RemoveButtonListener(button);
            }
            this.ButtonList.Clear();
            this.ButtonList.TrimExcess();
        }

        /// <summary>
        /// 添加按钮监听事件
        /// </summary>
        /// <param name="mButton">MButton组件</param>
        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (this.ButtonList.Contains(mButton) == false)
                {
                    this.ButtonList.Add(mButton);
                }
                // Earlier listeners are cleared first, so a button registered twice still calls
                // OnButtonClick once per click.
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }

        /// <summary>
        /// 移除按钮监听事件
        /// </summary>
        /// <param name="mButton">MButton组件</param>
        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                this.ButtonList.Remove(mButton);
            }
        }

        protected override void Awake()
        {
            base.Awake();
            //注册按钮事件
            RegisterButton();
            // Rank data is read once here; the list is not rebuilt by this class when the
            // manager's data changes later.
            RefreshRankInfo();
        }
        public void RegisterEventHandler()
        {

        }
        public void UnRegisterEventHandler()
        {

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
            this.UnRegisterButton();
        }
        public override void OnAddListener()
        {
        }

        public override void OnRemoveListener()
        {

        }

        #region 控件逻辑处理方法写在这里
        /// <summary>
        /// Null rank info or a null board clears the list. The player's own row is left as it was
        /// when mine is null.
        /// </summary>
        public void RefreshRankInfo()
        {
            if (Singleton<JiangJiangXQCMgr>.Instance.JianJiangRankInfo != null)
            {
                if (Singleton<JiangJiangXQCMgr>.Instance.JianJiangRankInfo.board != null)
                {
                    // One list item per board entry: 20 entries give item indices 0 to 19, each
                    // handed to refreshRankItem.
                    m_scroll_MScrollView.InitForLoop(this.m_item_GameObject, 1, Singleton<JiangJiangXQCMgr>.Instance.JianJiangRankInfo.board.Count, refreshRankItem);
                    m_scroll_MScrollView.ScrollToForLoop(0, 0.5f);
                }
                else
                {
                    m_scroll_MScrollView.Clear();
                }
                if (Singleton<JiangJiangXQCMgr>.Instance.JianJiangRankInfo.mine != null)
                {
                    refreshRankItemInfo(this.m_myItem_GameObject, Singleton<JiangJiangXQCMgr>.Instance.JianJiangRankInfo.mine);
                }
            }
            else {
                m_scroll_MScrollView.Clear();
            }
        }
        private void refreshRankItem(MScrollView.ItemInfo itemInfo)
        {
            GameObject go = itemInfo.itemGO;
            int itemIndex = itemInfo.itemIndex;

            // Indexes the manager's current board, so the board must keep at least as many entries
            // as the list was built with, or a scrolled-in index falls out of range.
            MonsterRankItemInfo info = Singleton<JiangJiangXQCMgr>.Instance.JianJiangRankInfo.board[itemIndex];

            refreshRankItemInfo(go, info);
        }
        private void refreshRankItemInfo(GameObject go, MonsterRankItemInfo data)
        {
            // A null entry returns early and leaves the row showing whatever it held before.
            if (data == null) {
                return;
            }
            UIRuntimeComponents rc = go.GetComponent<UIRuntimeComponents>();
            rc.Reset();
            MImage imgHeader = rc.CurrentObject() as MImage;
            Text txtName = rc.CurrentObject() as Text;
            Text txtCanShu = rc.CurrentObject() as Text;
            Text txtRank = rc.CurrentObject() as Text;
            GameObject goBG1 = rc.CurrentObject() as GameObject;
            GameObject goBG2 = rc.CurrentObject() as GameObject;
            GameObject goBG3 = rc.CurrentObject() as GameObject;
            MScrollView sv = rc.CurrentObject() as MScrollView;

            //底图刷新
            string renderJsName = string.Format("item:{0}", data.headKindId);
            
            GameCommon.SetHeadAvatar(imgHeader, data.avatar, renderJsName, 0.7f);

            //名字
            txtName.text = data.name;
            txtCanShu.text = GameCommon.ConvertLongNum2DisplayStrNew(data.score);
            //排名
            if (data.rank <= 0)
            {
                txtRank.text = "未上榜";
            }
            else {
                txtRank.text = data.rank.ToString();
            }
            // At most one highlight background is active. Rank 2 turns on only goBG2, while any
            // rank outside 1 to 3, including 0, hides all three.
            goBG1.SetActiveEx(data.rank == 1);
            goBG2.SetActiveEx(data.rank == 2);
            goBG3.SetActiveEx(data.rank == 3);
            //排名奖励列表
            sv.InitForLoop(m_itemReward_GameObject, 1, data.rewards.Count, (itemInfo) =>
            {
                GameObject go1 = itemInfo.itemGO;
                int itemIndex = itemInfo.itemIndex;
                UIRuntimeComponents rc = go1.GetComponent<UIRuntimeComponents>();
                rc.Reset();
                Image iconImg = rc.CurrentObject() as Image;
                Text numTxt = rc.CurrentObject() as Text;
                GameCommon.LoadImageByItemId(iconImg, "item", data.rewards[itemIndex].itemId, "imagePath");
                numTxt.text = GameCommon.ConvertLongNum2DisplayStrNew(data.rewards[itemIndex].count);
            },
                false);
            sv.ScrollToForLoop(0, 0.5f);
        }
        #endregion

        #region 按钮回调方法写在这里
        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }
            // Returns without acting when HasBeenClicked reports true.
            var varHasBeenClicked = mButton.HasBeenClicked();

            if (varHasBeenClicked)
            {
                return;
            }
            switch (mButton.eventID)
            {
                // The eventID comes from the clicked button; the value 1 matches closeRankBtn.
                case (int)MButtonEventID.closeRankBtn:
                    {
                        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<JianJiangXQCRank>();
                    }
                    break;
            }
        }
        #endregion
    }
}
