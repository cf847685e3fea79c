/*
 * Binds one table cell view. On Awake it reads four UI references in a fixed order from its
 * UIRuntimeComponents and attaches OnButtonClick to every button listed there, then detaches them
 * on destroy. SetData writes two amount labels, shows the select object only for state 0, and
 * loads that object's image by type index; SetSelectState changes only the visibility. The click
 * handler only filters out null and already-clicked buttons.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using Newtonsoft.Json;
using Debug = UnityEngine.Debug;
using UnityEngine.EventSystems;

namespace DDZ.UI
{
    public class SIXiangMain_table_item : DDZMonoBehaviour
    {
        public GameObject m_select_GameObject;
        public GameObject m_gold_GameObject;
        public Text m_animalText_Text;
        public Text m_coinText_Text;

        private List<MButton> ButtonList = new List<MButton>();
        private List<string> aniList = new List<string>(){ "sxzp_zp_ye1","sxzp_zp_ye3","sxzp_zp_ye2","sxzp_zp_ye4" };

        public void InitUi()
        {
            var uiRunCom = this.gameObject.GetComponent<UIRuntimeComponents>();
            // The four reads below depend on this Reset and on the entry order stored in the
            // component, so swapping these assignments changes which field gets which entry.
            uiRunCom.Reset();
            this.m_select_GameObject = uiRunCom.CurrentObject() as GameObject;
            this.m_gold_GameObject = uiRunCom.CurrentObject() as GameObject;
            this.m_animalText_Text = uiRunCom.CurrentObject() as Text;
            this.m_coinText_Text = uiRunCom.CurrentObject() as Text;
        }


        private void RegisterButton()
        {
            var uiRunCom = this.gameObject.GetComponent<UIRuntimeComponents>();
            // ButtonList now refers to the component's own list, so AddButtonListener's Contains
            // check finds each button already present and adds no duplicate.
            ButtonList = uiRunCom.ButtonList;

            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        private void UnRegisterButton()
        {
            // Runs from the end because RemoveButtonListener removes each button from ButtonList,
            // and a forward loop would skip entries.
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
                    ButtonList.Add(mButton);

                // Clearing first means a button registered twice still calls OnButtonClick only
                // once per click.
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

            int eventID = mButton.eventID;
        }

        protected void Awake()
        {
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
        public void SetData(long aniCoin, long coin, int aniState ,int aniType)
        {
            this.m_animalText_Text.text = GameCommon.ConvertLongNum2DisplayStr(aniCoin);
            this.m_coinText_Text.text = GameCommon.ConvertLongNum2DisplayStr(coin);

            // State 0 shows the select object and any other value hides it.
            GameObjectEx.SetActiveEx(m_select_GameObject, aniState == 0);
            // aniType indexes aniList directly, so it must be 0 to 3; for example, 2 loads
            // "Extend/Minigame/Sixiang/Atlas/sxzp_zp_ye2.png".
            GameCommon.LoadImage(m_select_GameObject.GetComponent<Image>(), "Extend/Minigame/Sixiang/Atlas/"+ aniList[aniType] + ".png", ImageSizeType.None, null, false);
        }

        public void SetSelectState(int aniState)
        {
            GameObjectEx.SetActiveEx(m_select_GameObject, aniState == 0);
        }
    }
}
