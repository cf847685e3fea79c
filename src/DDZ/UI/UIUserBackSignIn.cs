/*
 * Drives the returning-player sign-in panel: it builds one row per login day from
 * UIUserBackActivityMgr.signInResult, offers a paid unlock of the extra reward column, and lets
 * the player claim all pending rewards at once. RefrashData clones the day template into the
 * content row for every day but the last, and the template itself shows the last day. Each row
 * passes its day to userBackSignInItem, whose reward slots add claimable rewards to the manager's
 * curSignInCanGetRewardNum. After the rows are set, that count decides whether the claim-all
 * button is grayed. Clicks arrive through OnButtonClick, keyed by each MButton's eventID.
 */
#region Model
using System.Collections.Generic;
using DDZ;
using UnityEngine;
using UnityEngine.UI;
#endregion
namespace DDZ.UI
{
    public class UIUserBackSignIn : DDZMonoBehaviour
    {
        /// <summary>
        /// Day template: RefrashData clones it for every earlier day and also uses it as the row
        /// for the last day.
        /// </summary>
        public RectTransform m_userBackSignInItem_RectTransform;
        public RectTransform m_content_RectTransform;
        public MButton m_payBtn2_MButton;
        public MButton m_get_rewardBtn_MButton;
        public MButton m_payBtn_MButton;
        public GameObject m_popTip_GameObject;
        public Text m_popTip_txt_Text;
        public Text m_price_Text;
        public GameObject m_gray_GameObject;

        //Ui Control ********************************************************************
        public void InitUi()
        {
            // Each CurrentObject call after Reset fills the next field, so these lines must follow
            // the order in which the component holds its objects; an object of the wrong type
            // becomes null through the as cast.
            UIRuntimeComponents uiRuntimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            uiRuntimeComponents.Reset();
            m_userBackSignInItem_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
            m_content_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
            m_payBtn2_MButton = uiRuntimeComponents.CurrentObject() as MButton;
            m_get_rewardBtn_MButton = uiRuntimeComponents.CurrentObject() as MButton;
            m_payBtn_MButton = uiRuntimeComponents.CurrentObject() as MButton;
            m_popTip_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_popTip_txt_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_price_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_gray_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
        }

        #region Button
        /// <summary>
        /// RegisterButton replaces this with the component's own ButtonList, so from then on both
        /// names refer to one list object.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();

        /// <summary>
        /// Values are matched against each MButton's eventID; payBtn2 and payBtn lead to the same
        /// purchase prompt.
        /// </summary>
        private enum MButtonEventID
        {
            payBtn2 = 1,
            get_rewardBtn = 2,
            payBtn = 3,
        }

        private void RegisterButton()
        {
            UIRuntimeComponents uiRuntimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();

            // Walking from the end is unaffected by AddButtonListener appending; every button is
            // already in the list, so its Contains check adds nothing new.
            ButtonList = uiRuntimeComponents.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton button = ButtonList[i];
                AddButtonListener(button);
            }
        }

        private void UnRegisterButton()
        {
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton button = ButtonList[i];
                RemoveButtonListener(button);
            }
            // RemoveButtonListener has already taken each button out, so Clear and TrimExcess only
            // drop leftovers and release capacity; since ButtonList is the component's list, that
            // list is emptied as well.
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }
        /// <summary>
        /// MButton的添加事件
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
        /// <summary> MButton的移除事件
        /// </summary>
        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();                
                ButtonList.Remove(mButton);
            }
        }

        /// <summary>
        /// MButton的回调事件
        /// </summary>
        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }
            if (mButton.HasBeenClicked()) { return; }
            MButtonEventID eventID = (MButtonEventID)mButton.eventID;
            switch (eventID)
            {
                case MButtonEventID.payBtn2:
                    {
                        // The confirm callback captures this signInResult object, so the purchase
                        // uses the product, price and name read when the prompt opened; the cancel
                        // and third callbacks do nothing.
                        var signInData = MonoSingleton<UIUserBackActivityMgr>.Instance.signInResult;
                        MonoSingleton<UINoticeTip>.Instance.ShowTwoButtonTip("提 示", $"是否{signInData.extraUnlockPrice}元开启额外奖励", "取消", "确定",
                            () => { },
                            () => { MonoSingleton<StoreMgr>.Instance.BuyProduct("direct", signInData.extraUnlockProduct, signInData.extraUnlockPrice.ToString(), signInData.extraUnlockProductName, "1", "", SKProductType.XYNormal); },
                            () => { }, true);
                    }
                    break;
                case MButtonEventID.get_rewardBtn:
                    {

                        // RefrashData rebuilds this count, so the claim-all request goes out only
                        // when the last refresh found at least one visible claim button.
                        if (MonoSingleton<UIUserBackActivityMgr>.Instance.curSignInCanGetRewardNum > 0)
                        {
                            MonoSingleton<UIUserBackActivityMgr>.Instance.SendMsgUserBackSignInRewardAllInfo();
                        }
                        break;
                    }
                case MButtonEventID.payBtn:
                    {
                        var signInData = MonoSingleton<UIUserBackActivityMgr>.Instance.signInResult;
                        MonoSingleton<UINoticeTip>.Instance.ShowTwoButtonTip("提 示", $"是否{signInData.extraUnlockPrice}元开启额外奖励", "取消", "确定",
                            () => { },
                            () => { MonoSingleton<StoreMgr>.Instance.BuyProduct("direct", signInData.extraUnlockProduct, signInData.extraUnlockPrice.ToString(), signInData.extraUnlockProductName, "1", "", SKProductType.XYNormal); },
                        () => { }, true);
                        break;
                    }
            }
        }
        #endregion
        /// <summary>
        /// Awake registers buttons but does not call InitUi; the m_ fields must already hold
        /// references, from InitUi or serialized values, before RefrashData dereferences them.
        /// </summary>
        protected void Awake()
        {
            InitView();
            RegisterButton();
        }

        #region Notification
        public void RegisterEventHandler()
        {

        }

        public void UnRegisterEventHandler()
        {

        }
        #endregion

        /// <summary>
        /// RegisterEventHandler and SetView are empty, so enabling the panel does not redraw it;
        /// RefrashData has to be called for the rows to show data.
        /// </summary>
        protected void OnEnable()
        {
            RegisterEventHandler();
            SetView();
        }

        protected void OnDisable()
        {
            UnRegisterEventHandler();
        }
        protected void OnDestroy()
        {

        }

        public void OnAddListener()
        {

        }

        public void OnRemoveListener()
        {
        }

        /// <summary>
        /// 资源初始化入口
        /// </summary>
        public void InitView()
        {
            
        }

        /// <summary>
        /// 每次进入页面执行
        /// </summary>
        public void SetView()
        {
            
        }
        /// <summary>
        /// The claimable count is zeroed first because each userBackSignInRewardItem.SetView adds
        /// one per claim button it shows, so the total read at the end covers only this refresh.
        /// loginRewards needs at least one entry, and rewardsGot must be indexed in step with it.
        /// </summary>
        public void RefrashData()
        {
            var signInData = MonoSingleton<UIUserBackActivityMgr>.Instance.signInResult;
            MonoSingleton<UIUserBackActivityMgr>.Instance.curSignInCanGetRewardNum = 0;
            // An empty content row means the first build. With 7 login rewards, clones are made
            // for indices 0 to 5 and the template shows index 6. Later refreshes reuse the
            // existing children instead of cloning again.
            if (m_content_RectTransform.childCount == 0)
            {
                for (int i = 0; i < signInData.loginRewards.Count - 1; i++)
                {
                    var signInItem = Instantiate(m_userBackSignInItem_RectTransform, m_content_RectTransform).gameObject.TryAddComponent<userBackSignInItem>();
                    signInItem.InitUi();
                    signInItem.SetView(signInData.loginRewards[i], i, signInData.currentDays, signInData.extraUnlocked, signInData.rewardsGot[i]);
                }
            }
            else
            {
                // Assumes every child is a row created above and carries a userBackSignInItem;
                // childCount must not exceed the number of login rewards minus one.
                for (int i = 0; i < m_content_RectTransform.childCount; i++)
                {
                    var signInItem = m_content_RectTransform.GetChild(i).GetComponent<userBackSignInItem>();
                    signInItem.InitUi();
                    signInItem.SetView(signInData.loginRewards[i], i, signInData.currentDays, signInData.extraUnlocked, signInData.rewardsGot[i]);
                }
            }
            var lastSignInItem = m_userBackSignInItem_RectTransform.gameObject.TryAddComponent<userBackSignInItem>();
            lastSignInItem.InitUi();
            lastSignInItem.SetView(signInData.loginRewards[signInData.loginRewards.Count - 1], signInData.loginRewards.Count - 1, signInData.currentDays, signInData.extraUnlocked,
                signInData.rewardsGot[signInData.rewardsGot.Count - 1]);
            m_price_Text.text = $"{signInData.extraUnlockPrice}元";
            m_popTip_txt_Text.text = $"加赠{signInData.extraUnlockDiscount}%";
            // Once the extra column is bought, both pay buttons and the discount tip are hidden
            // and the claim button moves to (100, -234); an extraUnlocked of 0 leaves them
            // unchanged.
            if (signInData.extraUnlocked == 1)
            {
                m_payBtn_MButton.gameObject.SetActiveEx(false);
                m_payBtn2_MButton.gameObject.SetActiveEx(false);
                m_popTip_GameObject.gameObject.SetActiveEx(false);
                m_get_rewardBtn_MButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(100, -234);

            }
            // Shifts the content row further left as currentDays grows: 0 below day 3, then -125,
            // -343 and -555, and -771 from day 6 on. For currentDays 4 the row sits at x = -343.
            if (signInData.currentDays < 3)
                m_content_RectTransform.anchoredPosition = Vector2.zero;
            else if (signInData.currentDays == 3)
                m_content_RectTransform.anchoredPosition = new Vector2(-125, 0);
            else if (signInData.currentDays == 4)
                m_content_RectTransform.anchoredPosition = new Vector2(-343, 0);
            else if (signInData.currentDays == 5)
                m_content_RectTransform.anchoredPosition = new Vector2(-555, 0);
            else if (signInData.currentDays >= 6)
                m_content_RectTransform.anchoredPosition = new Vector2(-771, 0);
            // By now the count holds one per visible claim button across all rows. With none, the
            // gray overlay shows and the label turns gray (0.3921 in each channel); otherwise the
            // label is white. transform.Find needs a child named Text.
            if (MonoSingleton<UIUserBackActivityMgr>.Instance.curSignInCanGetRewardNum > 0)
            {
                m_gray_GameObject.SetActiveEx(false);
                m_get_rewardBtn_MButton.transform.Find("Text").GetComponent<Text>().color = Color.white;
            }
            else
            {
                m_gray_GameObject.SetActiveEx(true);
                m_get_rewardBtn_MButton.transform.Find("Text").GetComponent<Text>().color = new Color(0.3921f, 0.3921f, 0.3921f);
            }
        }
    }

}
