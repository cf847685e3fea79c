/*
 * Fills one reward row of a shell-count reward track: its icon, count and name come from one entry
 * of FeedMonkeyGourdInfo.gourdRewards, and its state comes from that entry's recv flag and exp
 * threshold compared with the player's shell count. Awake binds the UI fields and wires the row's
 * button, and SetView fills the row. Pressing the button tied to event id canGetEff sends a shell
 * request through FeedMonkeyMgr.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace DDZ.UI
{
    public class SeaShellRewarditem : DDZMonoBehaviour
    {
        #region UI Param
        // gen ui code start
        public Image m_iconImg_Image;
        public Text m_countTxt_Text;
        public Text m_descTxt_Text;
        public GameObject m_bg1_GameObject;
        public GameObject m_bg2_GameObject;
        public GameObject m_canGetEff_GameObject;
        // gen ui code end
        #endregion
        //按钮列表
        private List<MButton> ButtonList = new List<MButton>();
        private enum MButtonEventID
        {
            canGetEff = 1
        }
        // gen ui code start
        public void InitUi()
        {
            UIRuntimeComponents runtimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            runtimeComponents.Reset();
            m_iconImg_Image = runtimeComponents.CurrentObject() as Image;
            m_countTxt_Text = runtimeComponents.CurrentObject() as Text;
            m_descTxt_Text = runtimeComponents.CurrentObject() as Text;
            m_bg1_GameObject = runtimeComponents.CurrentObject() as GameObject;
            m_bg2_GameObject = runtimeComponents.CurrentObject() as GameObject;
            m_canGetEff_GameObject = runtimeComponents.CurrentObject() as GameObject;
        }
        private void RegisterButton()
        {
            UIRuntimeComponents runtimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = runtimeComponents.ButtonList;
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
        /// <summary>
        /// A tap flagged by HasBeenClicked is dropped, and any event id other than canGetEff falls
        /// through with no action.
        /// </summary>
        private void OnButtonClick(MButton mButton)
        {
            if (mButton is null)
            {
                return;
            }
            if (mButton.HasBeenClicked())
            {
                return;
            }
            switch (mButton.eventID)
            {
                case (int)MButtonEventID.canGetEff:
                    MonoSingleton<FeedMonkeyMgr>.Instance.SendShellReqInfo();
                    break;
                default:
                    break;
            }
        }
        // gen ui code end
        protected void Awake()
        {
            InitUi();
            InitView();
            RegisterButton();
        }
        protected void OnDestroy()
        {
            UnRegisterButton();
        }
        public void InitView()
        {
        }
        public void SetView(FeedMonkeyGourdInfo item, int index, int shellCount)
        {
            // The index must be valid for gourdRewards; every line of SetView reads the same
            // entry.
            GameCommon.LoadImageByItemId(m_iconImg_Image, "item", item.gourdRewards[index].rewards.itemId, "imagePath");
            // The count label is optional, so a row whose layout lacks it still fills its icon and
            // name.
            if (m_countTxt_Text != null)
            {
                m_countTxt_Text.text = $"x{GameCommon.ConvertLongNum2DisplayStrNew(item.gourdRewards[index].rewards.count)}";
            }
            //商品名称
            GameCommon.SetTextByItemId(m_descTxt_Text, "item", item.gourdRewards[index].rewards.itemId, "name");
            // A recv of 1 marks the reward as received and shows the second background.
            m_bg2_GameObject.SetActiveEx(item.gourdRewards[index].recv == 1);
            // The claim effect needs enough shells and an unreceived reward: with exp 100 and 120
            // shells it shows when recv is 0 and hides once recv is 1; with 80 shells it stays
            // hidden.
            m_canGetEff_GameObject.SetActiveEx(shellCount >= item.gourdRewards[index].exp && item.gourdRewards[index].recv == 0);
        }
    }
}
