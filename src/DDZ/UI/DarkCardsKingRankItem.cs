/*
 * Shows one leaderboard row inside a scrolling list, in one of two layouts: the local player's own
 * highlighted row or a regular row. Awake binds the widget fields from the UIRuntimeComponents
 * component in a fixed order, then hooks that component's buttons to OnButtonClick, and OnDestroy
 * unhooks them. The scroller delegate calls SetData for each row. Because cells are reused,
 * SetData switches both backgrounds every time and fills only the widgets of the chosen layout.
 */
using DDZ.EnhancedUI.EnhancedScroller;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class DarkCardsKingRankItem : EnhancedScrollerCellView
    {
        /// <summary>
        /// Background of the regular layout; SetData turns on exactly one of this and
        /// m_selfBg_GameObject.
        /// </summary>
        public GameObject m_rankBg_GameObject;

        public GameObject m_selfBg_GameObject;

        #region 排名
        /// <summary>
        /// Widgets filled when the row belongs to another player.
        /// </summary>
        public Text m_rankidx_Text;
       
        public URLRawImage m_head_URLRawImage;

        public Text m_playerName_Text;

        public Text m_scoreText_Text;

        public GameObject m_effectRoot_GameObject;
        #endregion

        #region 自身
        /// <summary>
        /// Widgets filled when the row's userId matches the local player's userId.
        /// </summary>
        public Text m_selfRankidx_Text;

        public URLRawImage m_selfHead_URLRawImage;

        public Text m_selfName_Text;

        public Text m_selfScoreText_Text;

        public GameObject m_selfEffectRoot_GameObject;
        #endregion
        #region 成号
        public Image m_chenghao_Image;

        public Image m_selfchenghao_Image;
        #endregion

        /// <summary>
        /// Each CurrentObject call hands out the next bound object, so the assignment order must
        /// match the order of objects stored on the UIRuntimeComponents. A mismatch makes the as
        /// cast yield null instead of throwing.
        /// </summary>
        public void InitUi()
        {
            var uIBehaviourBind = this.gameObject.GetComponent<UIRuntimeComponents>();
            // Rewinds the binding so the first CurrentObject call returns the first bound object.
            uIBehaviourBind.Reset();

            m_rankBg_GameObject = uIBehaviourBind.CurrentObject() as GameObject;
            m_selfBg_GameObject = uIBehaviourBind.CurrentObject() as GameObject;
            m_rankidx_Text = uIBehaviourBind.CurrentObject() as Text;
            m_head_URLRawImage = uIBehaviourBind.CurrentObject() as URLRawImage;
            m_playerName_Text = uIBehaviourBind.CurrentObject() as Text;
            m_scoreText_Text = uIBehaviourBind.CurrentObject() as Text;
            m_effectRoot_GameObject = uIBehaviourBind.CurrentObject() as GameObject;
            m_selfRankidx_Text = uIBehaviourBind.CurrentObject() as Text;
            m_selfHead_URLRawImage = uIBehaviourBind.CurrentObject() as URLRawImage;
            m_selfName_Text = uIBehaviourBind.CurrentObject() as Text;
            m_selfScoreText_Text = uIBehaviourBind.CurrentObject() as Text;
            m_selfEffectRoot_GameObject = uIBehaviourBind.CurrentObject() as GameObject;
            m_chenghao_Image = uIBehaviourBind.CurrentObject() as Image;
            m_selfchenghao_Image = uIBehaviourBind.CurrentObject() as Image;
        }

        private void RegisterButton()
        {
			var curBtnBind = this.gameObject.GetComponent<UIRuntimeComponents>();
            // This shares the component's own list rather than copying it, so the Clear in
            // UnRegisterButton also empties that list.
            this.ButtonList = curBtnBind.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        private void UnRegisterButton()
        {
            // Walks backwards because RemoveButtonListener removes each button from this same
            // list; a forward walk would skip every other entry.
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
                if (!this.ButtonList.Contains(mButton))
                {
                    this.ButtonList.Add(mButton);
                }
				// Clearing first keeps a button that is registered twice from calling
				// OnButtonClick twice per click.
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
                return;
            // A button that reports it was already clicked is ignored.
            if (mButton.HasBeenClicked())
                return;

            _ = mButton.eventID;
            
        }

        protected void Awake()
        {
            // InitUi must run first, since the later steps and SetData use the fields it assigns.
            InitUi();
            InitView();
            RegisterButton();
        }

        public void RegisterEventHandler()
        {

        }

        public void UnRegisterEventHandler()
        {

        }

        protected void OnEnable()
        {

        }

        protected void OnDisable()
        {

        }

        protected void OnDestroy()
        {
            UnRegisterButton();
        }

        #region Public

        public void OnAddListener()
        {

        }

        public void OnRemoveListener()
        {

        }

        // Functions 方法组 -------------------------------------------          

        public void InitView()
        {
            
        }

        /// <summary>
        /// Example: for rank 3, the index from GetAnDouWangChengHaoIdxByRank selects the icon path
        /// in chenghaoIconPathList. If data.userId equals the local userId, the self layout shows
        /// "3", the shortened nickname, the formatted score and that icon; otherwise the regular
        /// layout shows the same values.
        /// </summary>
        public void SetData(DarkCardKingRank data) {
            //成号
            int chenghaoIdx = MonoSingleton<DarkCardsKingMgr>.Instance.GetAnDouWangChengHaoIdxByRank(data.rank);
            if (data.userId == UserData.Instance.userId)
            {
                // Both backgrounds are set every time because a recycled cell may still show the
                // other layout from its previous row.
                m_selfBg_GameObject.SetActiveEx(true);
                m_rankBg_GameObject.SetActiveEx(false);
                m_selfRankidx_Text.text = data.rank.ToString();
                m_selfName_Text.text = GameCommon.ConvertLongStr2Short(data.nickname);
                m_selfScoreText_Text.text = GameCommon.ConvertLongNum2DisplayStr(data.score);
                // The avatar key is "item:" plus headKindId; for example, headKindId 5 gives
                // "item:5".
                GameCommon.SetHeadAvatar(m_selfHead_URLRawImage, data.avatar, string.Format("item:{0}", data.headKindId));
                
                GameCommon.LoadImage(m_selfchenghao_Image, MonoSingleton<DarkCardsKingMgr>.Instance.chenghaoIconPathList[chenghaoIdx], ImageSizeType.NativeSize, null);
            }
            else
            {
                m_selfBg_GameObject.SetActiveEx(false);
                m_rankBg_GameObject.SetActiveEx(true);
                m_rankidx_Text.text = data.rank.ToString();
                m_playerName_Text.text = GameCommon.ConvertLongStr2Short(data.nickname);
                m_scoreText_Text.text = GameCommon.ConvertLongNum2DisplayStr(data.score);
                GameCommon.SetHeadAvatar(m_head_URLRawImage, data.avatar, string.Format("item:{0}", data.headKindId));
                
                GameCommon.LoadImage(m_chenghao_Image, MonoSingleton<DarkCardsKingMgr>.Instance.chenghaoIconPathList[chenghaoIdx], ImageSizeType.NativeSize, null);
            }
        }

        /// <summary>
        /// Replaced by the binding component's list in RegisterButton.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();
        #endregion
    }
}
