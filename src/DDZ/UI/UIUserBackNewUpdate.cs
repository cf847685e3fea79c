/*
 * Shows the update tab of the returning-user window as three fixed slots. Each slot's button text,
 * URL background image and optional reward tip come from entries 0–2 of
 * UIUserBackNewActivityMgr.updatePageResult.updateList, so that list must hold at least three
 * entries. A slot with a reward claims it through SendMsgUserBackLoginReward with its updateId. A
 * slot without one runs its jumpTo action, sends analytics and closes the main window. Awake binds
 * the fields and buttons, and RefreshBtn re-evaluates the tips on each UIUserBackNew_Refresh while
 * enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using DDZ;
using DDZ.UI;
namespace DDZ.UI
{
    public class UIUserBackNewUpdate : DDZMonoBehaviour
    {
        public MButton m_btn1_MButton;
        public MButton m_btn2_MButton;
        public MButton m_btn3_MButton;
        public Text m_btnText1_Text;
        public GameObject m_btn_tip1_GameObject;
        public GameObject m_btn_tip2_GameObject;
        public Text m_gold_text2_Text;
        public Text m_btnText3_Text;
        public GameObject m_btn_tip3_GameObject;
        public Text m_gold_text3_Text;
        public Text m_btnText2_Text;
        public Text m_gold_text1_Text;
        public URLRawImage m_newUpdate1_URLRawImage;
        public URLRawImage m_newUpdate2_URLRawImage;
        public URLRawImage m_newUpdate3_URLRawImage;
        /// <summary>
        /// After RegisterButton, this is the same List instance as the component's ButtonList, so
        /// UnRegisterButton empties both.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();

        /// <summary>
        /// IDs 1–3 map to updateList entries 0–2 in OnButtonClick.
        /// </summary>
        private enum MButtonEventID
        {
            btn1 = 1,
            btn2 = 2,
            btn3 = 3,
        }

        /// <summary>
        /// Reads CurrentObject in a fixed sequence after Reset, so the assignment order must follow
        /// the component's object order. A type mismatch yields null through `as`.
        /// </summary>
        public void InitUi()
        {
            UIRuntimeComponents comp = gameObject.GetComponent<UIRuntimeComponents>();
            comp.Reset();
            m_btn1_MButton = comp.CurrentObject() as MButton;
            m_btn2_MButton = comp.CurrentObject() as MButton;
            m_btn3_MButton = comp.CurrentObject() as MButton;
            m_btnText1_Text = comp.CurrentObject() as Text;
            m_btn_tip1_GameObject = comp.CurrentObject() as GameObject;
            m_btn_tip2_GameObject = comp.CurrentObject() as GameObject;
            m_gold_text2_Text = comp.CurrentObject() as Text;
            m_btnText3_Text = comp.CurrentObject() as Text;
            m_btn_tip3_GameObject = comp.CurrentObject() as GameObject;
            m_gold_text3_Text = comp.CurrentObject() as Text;
            m_btnText2_Text = comp.CurrentObject() as Text;
            m_gold_text1_Text = comp.CurrentObject() as Text;
            m_newUpdate1_URLRawImage = comp.CurrentObject() as URLRawImage;
            m_newUpdate2_URLRawImage = comp.CurrentObject() as URLRawImage;
            m_newUpdate3_URLRawImage = comp.CurrentObject() as URLRawImage;
        }

        private void RegisterButton()
        {
            UIRuntimeComponents comp = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = comp.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton button = ButtonList[i];
                AddButtonListener(button);
            }
        }
        /// <summary>
        /// Iterates backwards because each RemoveButtonListener call shrinks the list being walked.
        /// </summary>
        private void UnRegisterButton()
        {
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton button = ButtonList[i];
                RemoveButtonListener(button);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }


        /// <summary>
        /// Null is ignored, and the listeners are cleared first so OnButtonClick is attached once
        /// per button.
        /// </summary>
        public void AddButtonListener(MButton mButton)
        {
            if(mButton != null)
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
            if(mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }

        /// <summary>
        /// Unlike the main window, no base handler runs here. A non-null reward makes the click
        /// claim that entry and break early, so the jump and close steps are skipped. For example,
        /// btn2 with updateList[1].reward set claims entry 1's updateId and the window stays open.
        /// </summary>
        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
                return;
            if (mButton.HasBeenClicked()) return;
            MButtonEventID eventID = (MButtonEventID)mButton.eventID
;
            switch (eventID)
            {
                case MButtonEventID.btn1:
                    if (MonoSingleton<UIUserBackNewActivityMgr>.Instance.updatePageResult.updateList[0].reward!=null)
                    {
                        MonoSingleton<UIUserBackNewActivityMgr>.Instance.SendMsgUserBackLoginReward(MonoSingleton<UIUserBackNewActivityMgr>.Instance.updatePageResult.updateList[0].updateId);
                        break;
                    }
                    // Without a reward the steps run in order: jump action, "update" analytics
                    // with the slot number, red point, closing UIUserBackMainNew, then the
                    // CloseUsUserBackUi event.
                    MonoSingleton<CommonPatFaceMgr>.Instance.ParseAction(MonoSingleton<UIUserBackNewActivityMgr>.Instance.updatePageResult.updateList[0].jumpTo);
                    MonoSingleton<UIUserBackNewActivityMgr>.Instance.WinClickGA("update", "1");
                    MonoSingleton<RedPointMgr>.Instance.SendOneRedPoint("goBackBundleV3");
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIUserBackMainNew>();
                    EventCenter.Instance.SendEvent(EventEnum.CloseUsUserBackUi);
                    break;
                case MButtonEventID.btn2:
                    if (MonoSingleton<UIUserBackNewActivityMgr>.Instance.updatePageResult.updateList[1].reward != null)
                    {
                        MonoSingleton<UIUserBackNewActivityMgr>.Instance.SendMsgUserBackLoginReward(MonoSingleton<UIUserBackNewActivityMgr>.Instance.updatePageResult.updateList[1].updateId);
                        break;
                    }
                    MonoSingleton<CommonPatFaceMgr>.Instance.ParseAction(MonoSingleton<UIUserBackNewActivityMgr>.Instance.updatePageResult.updateList[1].jumpTo);
                    MonoSingleton<UIUserBackNewActivityMgr>.Instance.WinClickGA("update", "2");
                    MonoSingleton<RedPointMgr>.Instance.SendOneRedPoint("goBackBundleV3");
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIUserBackMainNew>();
                    EventCenter.Instance.SendEvent(EventEnum.CloseUsUserBackUi);
                    break;
                case MButtonEventID.btn3:
                    if (MonoSingleton<UIUserBackNewActivityMgr>.Instance.updatePageResult.updateList[2].reward != null)
                    {
                        MonoSingleton<UIUserBackNewActivityMgr>.Instance.SendMsgUserBackLoginReward(MonoSingleton<UIUserBackNewActivityMgr>.Instance.updatePageResult.updateList[2].updateId);
                        break;
                    }
                    MonoSingleton<CommonPatFaceMgr>.Instance.ParseAction(MonoSingleton<UIUserBackNewActivityMgr>.Instance.updatePageResult.updateList[2].jumpTo);
                    MonoSingleton<UIUserBackNewActivityMgr>.Instance.WinClickGA("update", "3");
                    MonoSingleton<RedPointMgr>.Instance.SendOneRedPoint("goBackBundleV3");
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIUserBackMainNew>();
                    EventCenter.Instance.SendEvent(EventEnum.CloseUsUserBackUi);
                    break;
            }
        }
        /// <summary>
        /// InitUi must run before RegisterButton and before any RefreshData, since those use the
        /// bound fields. Data is not filled here: the main window calls RefreshData after adding
        /// this component.
        /// </summary>
        protected void Awake()
        {
            InitUi();
            InitView();
            RegisterButton();
        }
        public void RegisterEventHandler()
        {
            EventCenter.Instance.Register(EventEnum.UIUserBackNew_Refresh, RefreshBtn);
        }
        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(EventEnum.UIUserBackNew_Refresh, RefreshBtn);
        }
        /// <summary>
        /// Pairs with OnDisable so RefreshBtn listens for refresh events only while the panel is
        /// active.
        /// </summary>
        protected void OnEnable()
        {
            RegisterEventHandler();
        }

        protected void OnDisable()
        {
            UnRegisterEventHandler();
        }
        protected void OnDestroy()
        {
            UnRegisterButton();
        }
        public void OnAddListener()
        {
        }

        public void OnRemoveListener()
        {
        }

        public void InitView()
        {
        }
        public void SetView()
        {
        }
        /// <summary>
        /// Copies button text and background URLs for entries 0–2, then sets the reward tips. The
        /// "" passed to RefreshBtn is not read.
        /// </summary>
        public void RefreshData()
        {
            UserBackUpdatePageResult res = MonoSingleton<UIUserBackNewActivityMgr>.Instance.updatePageResult;
            m_btnText1_Text.text= res.updateList[0].buttonText;
            m_btnText2_Text.text = res.updateList[1].buttonText;
            m_btnText3_Text.text = res.updateList[2].buttonText;
            m_newUpdate1_URLRawImage.ImgUrl = res.updateList[0].bgUrl;
            m_newUpdate2_URLRawImage.ImgUrl = res.updateList[1].bgUrl;
            m_newUpdate3_URLRawImage.ImgUrl = res.updateList[2].bgUrl;
            RefreshBtn("");
        }


        /// <summary>
        /// strType is not read, so any UIUserBackNew_Refresh re-evaluates all three slots. A slot
        /// with a reward shows its tip and the formatted reward count. A null reward hides the tip
        /// and leaves the old count text as it was.
        /// </summary>
        public void RefreshBtn(string strType)
        {
            UserBackUpdatePageResult res = MonoSingleton<UIUserBackNewActivityMgr>.Instance.updatePageResult;
            if (res.updateList[0].reward != null)
            {
                m_btn_tip1_GameObject.SetActiveEx(true);
                m_gold_text1_Text.text = GameCommon.ConvertLongNum2DisplayStr(res.updateList[0].reward.count);
            }
            else
            {
                m_btn_tip1_GameObject.SetActiveEx(false);
            }
            if (res.updateList[1].reward != null)
            {
                m_btn_tip2_GameObject.SetActiveEx(true);
                m_gold_text2_Text.text = GameCommon.ConvertLongNum2DisplayStr(res.updateList[1].reward.count);
            }
            else
            {
                m_btn_tip2_GameObject.SetActiveEx(false);
            }
            if (res.updateList[2].reward != null)
            {
                m_btn_tip3_GameObject.SetActiveEx(true);
                m_gold_text3_Text.text = GameCommon.ConvertLongNum2DisplayStr(res.updateList[2].reward.count);
            }
            else
            {
                m_btn_tip3_GameObject.SetActiveEx(false);
            }
        }
    }
}
