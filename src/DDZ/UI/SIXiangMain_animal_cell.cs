/*
 * Renders one row of a reward formula: a reward amount, a claimed marker and one icon per element
 * of the formula, each icon driven by SIXiangMain_animal_item. SetData reads one row index from a
 * SiXiangZhuanPanFormulaInfo, reuses the existing children of m_itemContent_RectTransform as item
 * slots and asks CheckItemGetState whether each element is lit. ShowCollectAllAni shows a one-off
 * effect and hides it again after 1.5 seconds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class SIXiangMain_animal_cell : DDZMonoBehaviour
    {
        #region UI

        public RectTransform m_itemContent_RectTransform;
        public Text m_Text;
        public GameObject m_get_GameObject;
        public GameObject m_aniGObj_GameObject;

        /// <summary>
        /// Fields are filled in the order the component hands out its objects after Reset; an entry
        /// of another type becomes null through the as cast.
        /// </summary>
        public void InitUi()
        {
            UIRuntimeComponents mRuntimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            mRuntimeComponents.Reset();

            m_itemContent_RectTransform = mRuntimeComponents.CurrentObject() as RectTransform;
            m_Text = mRuntimeComponents.CurrentObject() as Text;
            m_get_GameObject = mRuntimeComponents.CurrentObject() as GameObject;
            m_aniGObj_GameObject = mRuntimeComponents.CurrentObject() as GameObject;
        }

        #endregion
        
        

        private void RegisterButton()
        {
            UIRuntimeComponents mRuntimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = mRuntimeComponents.ButtonList;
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

        private List<MButton> ButtonList = new List<MButton>(); 
        public void AddButtonListener(MButton mButton)
        {
            if ((mButton != null))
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
            if ((mButton != null))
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

            // 重复点击
            if (mButton.HasBeenClicked())
            {
                return;
            }
            switch (mButton.eventID)
            {
              
            }
        }


        protected void Awake()
        {
            InitUi();
            RegisterButton();
        }

        protected void OnDestroy()
        {
            UnRegisterButton();
        }

        /// <summary>
        /// The content transform must have at least formulas[index].Count children or GetChild
        /// throws; children past that count are left as they were.
        /// </summary>
        public void SetData(int index, SiXiangZhuanPanFormulaInfo data)
        {
            m_Text.text = GameCommon.ConvertLongNum2DisplayStr(data.formulaReward[index]);
            // 设置领取整个组合的显示
            SetCellGetState(data.rewardState[index]);
            for (int i = 0; i < data.formulas[index].Count; i++)
            {
                var item = m_itemContent_RectTransform.GetChild(i).gameObject.TryAddComponent<SIXiangMain_animal_item>();
                item.gameObject.SetActiveEx(true);

                bool getState = CheckItemGetState(index, i, data);
                item.SetData(getState, data.formulas[index][i]);
            }
        }

        /// <summary>
        /// Only state 1 shows the claimed marker; any other value hides it.
        /// </summary>
        public void SetCellGetState(int state)
        {
            m_get_GameObject.SetActiveEx(state == 1);
        }

        /// <summary>
        /// The last entry of collectState is read as a bit mask, earlier entries as a count. Mask
        /// example: value 5 with four elements gives "101" padded to "0101", so elements 1 and 3
        /// are lit. Count example: value 2 lights elements 0 and 1.
        /// </summary>
        public  bool CheckItemGetState(int index, int i, SiXiangZhuanPanFormulaInfo data)
        {
            if (index == (data.collectState.Count - 1))
            {
                // Padding puts the most significant of Count bits at position 0, so element 0
                // reads the highest bit; a mask with more bits than elements is left unpadded.
                string s = System.Convert.ToString(data.collectState[index], 2).PadLeft(data.formulas[index].Count, '0');
                if (i < s.Length)
                {
                    return s[i].ToString().Equals("1"); 
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return i < data.collectState[index];
            }
        }

        public void ShowCollectAllAni()
        {
            m_aniGObj_GameObject.SetActiveEx(true);
            // Invoke looks the method up by name, so the string must match HideCollectAllAni
            // exactly for the effect to be hidden.
            Invoke("HideCollectAllAni", 1.5f);
        }

        public void HideCollectAllAni()
        {
            m_aniGObj_GameObject.SetActiveEx(false);
        }
    }
}
