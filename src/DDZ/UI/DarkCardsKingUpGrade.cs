/*
 * Result popup for a DarkCardsKing round, built from DarkCardsKingMgr's DarkCardsKingPopData when
 * the window wakes. A popType of "jinji_failure" shows the failure panel with the current score
 * against the target and a hint line. A popType of "juesai_success" shows the success panel with
 * one slot per reward. Either button opens the reward popup for a success result and then closes
 * this window through DDZUIMgr.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{

    public class DarkCardsKingUpGrade : UIAniBaseView
    {
        /// <summary>
        /// Values match the eventID set on each bound MButton and are read back in OnButtonClick.
        /// </summary>
        private enum MButtonEventID
        {
            btn_close = 1,
            yesBtn = 2,
        }

        public MButton m_btn_close_MButton;

        public MButton m_yesBtn_MButton;

        public GameObject m_yes_GameObject;

        public GameObject m_no_GameObject;

        public Text m_descYes_Text;

        public RectTransform m_item1_RectTransform;

        public RectTransform m_item2_RectTransform;

        public RectTransform m_item3_RectTransform;

        public Text m_descNo_Text;

        public Text m_upgradeText2_Text;

        public Text m_upgradeText3_Text;

        public Text m_descDown_Text;

        /// <summary>
        /// Binds the widget fields; InitView reads them, so this must have run before Awake reaches
        /// InitView.
        /// </summary>
        public override void initView()
        {
            base.initView();
            InitUi();
        }

        /// <summary>
        /// The assignment order must match the order of objects bound on UIRuntimeComponents.
        /// </summary>
        public void InitUi()
        {
            var uIBehaviourBind = this.gameObject.GetComponent<UIRuntimeComponents>();
            uIBehaviourBind.Reset();

            m_btn_close_MButton = uIBehaviourBind.CurrentObject() as MButton;
            m_yesBtn_MButton = uIBehaviourBind.CurrentObject() as MButton;
            m_yes_GameObject = uIBehaviourBind.CurrentObject() as GameObject;
            m_no_GameObject = uIBehaviourBind.CurrentObject() as GameObject;
            m_descYes_Text = uIBehaviourBind.CurrentObject() as Text;
            m_item1_RectTransform = uIBehaviourBind.CurrentObject() as RectTransform;
            m_item2_RectTransform = uIBehaviourBind.CurrentObject() as RectTransform;
            m_item3_RectTransform = uIBehaviourBind.CurrentObject() as RectTransform;
            m_descNo_Text = uIBehaviourBind.CurrentObject() as Text;
            m_upgradeText2_Text = uIBehaviourBind.CurrentObject() as Text;
            m_upgradeText3_Text = uIBehaviourBind.CurrentObject() as Text;
            m_descDown_Text = uIBehaviourBind.CurrentObject() as Text;
        }

        private void RegisterButton()
        {
			var curBtnBind = this.gameObject.GetComponent<UIRuntimeComponents>();
            this.ButtonList = curBtnBind.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        private void UnRegisterButton()
        {
            // Walks backwards because RemoveButtonListener shrinks this same list.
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
				// Clearing first keeps a re-registered button from firing OnButtonClick twice.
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

        protected override void Awake()
        {
            // InitView fills the panels from the pop data here, so the manager must hold
            // DarkCardsKingPopData before the window is created.
            base.Awake();            
            InitView();
            RegisterButton();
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
            // Base cleanup runs before the buttons are unhooked.
            base.OnDestroy();
            UnRegisterButton();
        }

        #region Public  


        public override void OnAddListener()
        {

        }

        public override void OnRemoveListener()
        {

        }

        // Functions 方法组 -------------------------------------------          

        public void InitView()
        {
            var data = MonoSingleton<DarkCardsKingMgr>.Instance.DarkCardsKingPopData;
            // Any other popType toggles neither panel and leaves both as set in the prefab.
            if (data.popType.Equals("jinji_failure"))
            {
                //晋级失败
                m_yes_GameObject.SetActiveEx(false);
                m_no_GameObject.SetActiveEx(true);
                m_descNo_Text.text = data.desc;
                // Shown as a pair: for example, a current score of 800 and a target of 1000 give
                // text3 "800" and text2 "/1000", each formatted by ConvertLongNum2DisplayStr.
                m_upgradeText3_Text.text = GameCommon.ConvertLongNum2DisplayStr(data.currMatchScore);
                m_upgradeText2_Text.text = string.Format("/{0}",GameCommon.ConvertLongNum2DisplayStr(data.upgradeScore));
                // No entries left today shows 今日参赛次数已达上限 (today's entry limit reached). Otherwise
                // the hint gives the audition target, a single-game score of haixuanScore points.
                if (data.dayLeftJoinCount == 0)
                {
                    m_descDown_Text.text = "今日参赛次数已达上限";
                }
                else { 
                m_descDown_Text.text = string.Format("海选目标:单局积分达{0}分", GameCommon.ConvertLongNum2DisplayStr(data.haixuanScore));
                }
            }
            else if (data.popType.Equals("juesai_success"))
            {
                m_yes_GameObject.SetActiveEx(true);
                m_no_GameObject.SetActiveEx(false);
                m_descYes_Text.text = data.desc;
                    
                // All three slots are hidden, then one is shown per reward in order, so slots
                // without a reward stay hidden. More than three rewards would index past itemList
                // and throw ArgumentOutOfRangeException.
                m_item1_RectTransform.gameObject.SetActiveEx(false);
                m_item2_RectTransform.gameObject.SetActiveEx(false);
                m_item3_RectTransform.gameObject.SetActiveEx(false);

                    var itemList = new List<GameObject>() {
                 m_item1_RectTransform.gameObject,m_item2_RectTransform.gameObject,m_item3_RectTransform.gameObject
                }; 

                for (int i = 0; i < data.rewards.Count; i++)
                {
                    var item = itemList[i];
                    // Each slot must have children named "bg", "txt_count" and "img_reward"; a
                    // missing one makes Find return null and GetComponent throw.
                    Image itemQulityBg = item.transform.Find("bg").GetComponent<Image>();
                    Text name = item.transform.Find("txt_count").GetComponent<Text>();
                    Image icon = item.transform.Find("img_reward").GetComponent<Image>();
                    GameCommon.LoadItemQualityBgByItemId(itemQulityBg, data.rewards[i].itemId, data.rewards[i].count);
                    GameCommon.SetItemCountByItemId(name, data.rewards[i].itemId, data.rewards[i].count);
                    GameCommon.LoadImageByItemId(icon, "item", data.rewards[i].itemId, "imagePath", null, ImageSizeType.NativeSizeScale,false);
                    item.SetActiveEx(true);
                }


            }


        }

        public void SetView()
        {

        }

        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
                return;
            if (mButton.HasBeenClicked())
                return;
            // An eventID outside the enum matches no case, and the click is ignored.
            MButtonEventID eventID = (MButtonEventID)mButton.eventID;
            switch (eventID)
            {
                case MButtonEventID.btn_close:
                    // For a success result, the rewards are copied into RewardItem entries (item
                    // id, picture, description, count) and shown in the reward popup before this
                    // window closes; a failure result just closes.
                    if (MonoSingleton<DarkCardsKingMgr>.Instance.DarkCardsKingPopData.popType.Equals("juesai_success"))
                    {
                        //显示领奖
                        var itemList = new List<RewardItem>();
                        foreach (var reward in MonoSingleton<DarkCardsKingMgr>.Instance.DarkCardsKingPopData.rewards) {
                            var itemId = reward.itemId;
                            var icon = reward.pic;
                            var name = reward.desc;
                            var count = reward.count;
                            itemList.Add(new RewardItem(itemId, icon, name, count));
                        }
                        UIRewardPopupsMgr.Instance.OpenWindowNormal(itemList);
                            
                    }
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DarkCardsKingUpGrade>();
                    break;
                // Behaves the same as btn_close: both buttons show the rewards for a success and
                // then close.
                case MButtonEventID.yesBtn:
                    if (MonoSingleton<DarkCardsKingMgr>.Instance.DarkCardsKingPopData.popType.Equals("juesai_success"))
                    {
                        //显示领奖
                        var itemList = new List<RewardItem>();
                        foreach (var reward in MonoSingleton<DarkCardsKingMgr>.Instance.DarkCardsKingPopData.rewards)
                        {
                            var itemId = reward.itemId;
                            var icon = reward.pic;
                            var name = reward.desc;
                            var count = reward.count;
                            itemList.Add(new RewardItem(itemId, icon, name, count));
                        }
                        UIRewardPopupsMgr.Instance.OpenWindowNormal(itemList);
                    }
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DarkCardsKingUpGrade>();
                    break;
            }
        }

        /// <summary>
        /// Replaced by the binding component's list in RegisterButton, which UnRegisterButton later
        /// clears.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();


        #endregion
    }
}
