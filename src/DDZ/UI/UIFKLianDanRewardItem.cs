/*
 * Shows one row of up to two rewards and handles its clicks. On Awake it binds its UI references
 * by pulling them in a fixed order from a UIRuntimeComponents, then hooks OnButtonClick onto that
 * component's buttons. SetData stores a FKLianDanMainOtherInfo and fills the reward slots from its
 * rewards list, taking each icon from the item's "imagePath" in the "item" config. Clicking button
 * 1 or 2 does nothing until SetData has run; after that it writes that reward's icon position and
 * item id into FKLianDanMgr and sends an item-detail UI event. ShowReceiveAni steps a "+N" counter
 * and plays a scale pulse, and OnDestroy removes the button listeners.
 */
using DG.Tweening;                                                                              // DOTween 动画
using System;                                                                                   // System 常用功能
using System.Collections.Generic;                                                               // 泛型集合
using System.Collections;                                                                       // 非泛型集合
using System.Text;                                                                              // 字符串构建
using System.IO;                                                                                // IO相关API

using QFramework;                                                                               // QF框架


using UnityEngine;                                                                              // Untiy相关
using UnityEngine.UI;                                                                           // UGUI相关
using UnityEngine.Events;                                                                       // UGUI事件相关

using TMPro;                                                                                    // TextMeshPro 支持
using UniFramework.Singleton;
using UniFramework.Event;
using DDZ.UI;

namespace DDZ.UI
{
    public class UIFKLianDanRewardItem : DDZMonoBehaviour
    {
        public UnityEngine.UI.Text m_Rdtxt1_Text;
    public UnityEngine.UI.RawImage m_RdIcon1_RawImage;
    public UnityEngine.UI.Text m_Rdtxt2_Text;
    public UnityEngine.UI.RawImage m_RdIcon2_RawImage;
    public UnityEngine.UI.Text m_Rdtxt3_Text;

    public UnityEngine.RectTransform m_ObHead_RectTransform;

    public UnityEngine.GameObject m_RvEffect_GameObject;

    /// <summary>
    /// Stays null until SetData is called, and the click handlers check it before using any reward.
    /// </summary>
    private FKLianDanMainOtherInfo m_info;

        /// <summary>
        /// Matched against MButton.eventID cast to this enum, so an id other than 1 or 2 falls
        /// through the switch and does nothing.
        /// </summary>
        private enum MButtonEventID
        {
            btn1 = 1,                                                                           // btn1
            btn2 = 2,                                                                           // btn2
        }

        private List<MButton> ButtonList = new List<MButton>();
        public void InitUi()
        {
            
            // Reset followed by repeated CurrentObject calls hands out the stored objects in
            // order, so these assignments must stay in the same order as the component's list.
            // Because of the `as` casts, a type mismatch leaves the field null instead of
            // throwing.
            UIRuntimeComponents component = gameObject.GetComponent<UIRuntimeComponents>();
            component.Reset();
            m_Rdtxt1_Text = component.CurrentObject() as UnityEngine.UI.Text;
                m_RdIcon1_RawImage = component.CurrentObject() as UnityEngine.UI.RawImage;
                m_Rdtxt2_Text = component.CurrentObject() as UnityEngine.UI.Text;
                m_RdIcon2_RawImage = component.CurrentObject() as UnityEngine.UI.RawImage;
                m_Rdtxt3_Text = component.CurrentObject() as UnityEngine.UI.Text;
                m_ObHead_RectTransform = component.CurrentObject() as UnityEngine.RectTransform;
                m_RvEffect_GameObject = component.CurrentObject() as UnityEngine.GameObject;
                
        }

        private void RegisterButton()
        {
            UIRuntimeComponents component = gameObject.GetComponent<UIRuntimeComponents>();
            // The list is a copy of the component's list, so AddButtonListener's Contains check
            // finds every button already there and adds none twice.
            ButtonList = new List<MButton>(component.ButtonList);
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton item = ButtonList[i];
                AddButtonListener(item);
            }
        }

        private void UnRegisterButton()
        {
            // Iterates backwards because RemoveButtonListener removes each button from this same
            // list, and a forward loop would skip entries.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton item = ButtonList[i];
                RemoveButtonListener(item);
            }
            // Once every button has been removed, the list is empty; TrimExcess then also releases
            // its spare capacity.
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
                // Clears the button's listeners first, so calling this again for the same button
                // still leaves only one OnButtonClick handler.
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }

        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                // Clears the button's onClick listeners and also drops it from ButtonList.
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }
        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null) { return; }
            if (mButton.HasBeenClicked()) { return; }

            MButtonEventID eventID = (MButtonEventID)mButton.eventID;
            switch (eventID)
            {
                case MButtonEventID.btn1:
                    // Button 1 maps to reward index 0 and button 2 to index 1 in SetPopInfo.
                    if (m_info != null)
                    {
                        SetPopInfo(0);
                    }
                    break;
                case MButtonEventID.btn2:
                    if (m_info != null)
                    {
                        SetPopInfo(1);
                    }
                    break;
            }
        }

        protected void Awake()
    {
        // InitUi must run first, because the later steps rely on the fields and buttons it binds.
        InitUi();
        InitView();
        RegisterButton();
    }

    //协议注册处#F1#
    public void RegisterEventHandler() { }
    public void UnRegisterEventHandler() { }

    public void OnAddListener() { }

    public void OnRemoveListener() { }

    protected void OnEnable() { }

    protected void OnDisable() { }

    protected void OnDestroy()
    {
        UnRegisterButton();
    }

        public void InitView()
    {
    }

    public void SetView()
    {
    }

    public void SetData(FKLianDanMainOtherInfo info)
    {
        m_info = info;
        // The first reward's count is formatted with ConvertLongNum2DisplayStr into m_Rdtxt2_Text.
        // Its icon loads only if both the config row and its imagePath are found; otherwise the
        // RawImage keeps whatever it showed before.
        if (info.rewards.Count >= 1)
        {
            m_Rdtxt2_Text.text = GameCommon.ConvertLongNum2DisplayStr(info.rewards[0].count);
            BaseConfigItem item;
            string path;
            if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("item", out item, info.rewards[0].itemId))
            {
                if (item.TryGetString(out path, "imagePath"))
                {
                    GameCommon.LoadRawImage(m_RdIcon1_RawImage, path);
                }
            }
        }
        if (info.rewards.Count >= 2)
        {
            // Unlike the first slot, the second count is shown with a plain ToString.
            m_Rdtxt3_Text.text = info.rewards[1].count.ToString();
            BaseConfigItem item;
            string path;
            if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("item", out item, info.rewards[1].itemId))
            {
                if (item.TryGetString(out path, "imagePath"))
                {
                    GameCommon.LoadRawImage(m_RdIcon2_RawImage, path);
                }
            }
        }
        // The second slot is hidden when there are fewer than two rewards, for example with one
        // reward. The first slot is never toggled here.
        m_Rdtxt3_Text.SetActiveEx(info.rewards.Count >= 2);
        m_RdIcon2_RawImage.SetActiveEx(info.rewards.Count >= 2);
    }

    public Vector3 GetHeadWorldPosition()
    {
        return m_ObHead_RectTransform.position;
    }

    public void ShowReceiveAni(bool isShow = true)
    {
        if (isShow)
        {
            // Worked example: "+3" becomes "3", parses to 3, and is incremented to "+4". If the
            // text does not parse, for instance when it is empty, it is left unchanged.
            if(int.TryParse(m_Rdtxt1_Text.text.Replace("+", ""), out int number))
            m_Rdtxt1_Text.text = "+" + (++number);
        }
        else
        {
            // Hiding resets the counter, so the next show displays "+1".
            m_Rdtxt1_Text.text = "+0";
        }
        m_Rdtxt1_Text.gameObject.SetActiveEx(isShow);
        m_RvEffect_GameObject.SetActive(isShow);
        if (isShow)
        {
            // The pulse scales to 1.2 over 0.3 s and then back to 1 over another 0.3 s, 0.6 s in
            // total.
            Sequence sequence = DOTween.Sequence();
            sequence.Append(m_Rdtxt1_Text.transform.DOScale(1.2f, 0.3f));
            sequence.Append(m_Rdtxt1_Text.transform.DOScale(1f, 0.3f));
        }
    }

    private void SetPopInfo(int index = 0)
        {
            // An index of 0 selects the first icon and reward, and any other index selects the
            // second.
            Singleton<FKLianDanMgr>.Instance.PopPosition = index == 0 ? m_RdIcon1_RawImage.transform.position : m_RdIcon2_RawImage.transform.position;
            Singleton<FKLianDanMgr>.Instance.PopItemId = index == 0 ? m_info.rewards[0].itemId : m_info.rewards[1].itemId;
            // The event is sent only after both manager fields are set, so a handler can read the
            // new position and item id.
            EventCenter.Instance.SendEvent(UIEventType.UI_FKLD_MAIN_ITEMDETAIL);
        }
        
    }
}
