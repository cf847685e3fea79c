/*
 * Drives the window where a wish role is picked. On Awake it asks LegendWishMgr for the role list
 * and draws whatever result is cached, then redraws each time UI_LEGENDWISH_UPDATE_ROLE reports a
 * new list. Clicks on LegendWishRoleItem rows arrive as UI_LEGENDWISH_SELECT_ROLE_ITEMID and
 * update curSelectRoleItem and the large portrait. The confirm button sends that id to the server.
 * The window closes itself when UI_LEGENDWISH_UPDATE_WISH_LIST fires, which the manager raises
 * after a successful selection or info reply.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DDZ.UI;
using Spine;

namespace DDZ.UI
{
    public class LegendWishRole : UIAniBaseView
    {
        public RectTransform m_ScrollView_RectTransform;
        public RectTransform m_Content_RectTransform;
        public RectTransform m_LegendWishRoleItem_RectTransform;
        public URLRawImage m_selectRole_URLRawImage;
        public GameObject m_previewBtn_GameObject;
        public override void initView()
        {
            base.initView();
            InitUi();
        }

        /// <summary>
        /// Reset starts reading UIRuntimeComponents from the beginning and each CurrentObject call
        /// supplies the next field, so this assignment order has to match the order stored on the
        /// object.
        /// </summary>
        public void InitUi()
        {
            UIRuntimeComponents uIRuntimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            uIRuntimeComponents.Reset();
            m_ScrollView_RectTransform = uIRuntimeComponents.CurrentObject() as RectTransform;
            m_Content_RectTransform = uIRuntimeComponents.CurrentObject() as RectTransform;
            m_LegendWishRoleItem_RectTransform = uIRuntimeComponents.CurrentObject() as RectTransform;
            m_selectRole_URLRawImage = uIRuntimeComponents.CurrentObject() as URLRawImage;
            m_previewBtn_GameObject = uIRuntimeComponents.CurrentObject() as GameObject;
        }

        /// <summary>
        /// Takes the button list from UIRuntimeComponents and wires each button to OnButtonClick
        /// through AddButtonListener.
        /// </summary>
        private void RegisterButton()
        {
            UIRuntimeComponents uIRuntimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = uIRuntimeComponents.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var mButton = ButtonList[i];
                this.AddButtonListener(mButton);
            }
        }

        /// <summary>
        /// Iterates backwards because RemoveButtonListener removes the button from ButtonList
        /// during the loop; a forward loop would skip entries.
        /// </summary>
        private void UnRegisterButton()
        {
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var mButton = ButtonList[i];
                this.RemoveButtonListener(mButton);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        /// <summary>
        /// Adding a button twice does no harm: it is listed once, and because its listeners are
        /// cleared first, OnButtonClick is attached only once.
        /// </summary>
        public void AddButtonListener(MButton mButton)
        {
            if (mButton == null)
                return;

            if (!ButtonList.Contains(mButton))
            {
                ButtonList.Add(mButton);
            }

            mButton.RemoveAllListeners(); //为了保险起见，先都移除监听，再监听
            mButton.AddListener(this.OnButtonClick);
        }

        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton == null)
                return;

            mButton.onClick.RemoveAllListeners();
            ButtonList.Remove(mButton);
        }

        /// <summary>
        /// InitView runs before the event subscription, so the first RefreshUI draws only from the
        /// cached manager result. A later UI_LEGENDWISH_UPDATE_ROLE is picked up by the
        /// subscription made next.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            InitView();
            RegisterButton();
            RegisterEventHandler();
        }

        //事件
        public void RegisterEventHandler()
        {
            EventCenter.Instance.Register(UIEventType.UI_LEGENDWISH_UPDATE_ROLE, RefreshUI);
        }

        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_LEGENDWISH_UPDATE_ROLE, RefreshUI);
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
            this.UnRegisterEventHandler();
        }

        /// <summary>
        /// These subscriptions are separate from RegisterEventHandler's, which lasts from Awake to
        /// OnDestroy; when these two are active depends on when the base view calls OnAddListener
        /// and OnRemoveListener.
        /// </summary>
        public override void OnAddListener()
        {
            EventCenter.Instance.Register(UIEventType.UI_LEGENDWISH_SELECT_ROLE_ITEMID, RefreshSelectedRole);
            EventCenter.Instance.Register(UIEventType.UI_LEGENDWISH_UPDATE_WISH_LIST, CloseView);
        }

        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_LEGENDWISH_SELECT_ROLE_ITEMID, RefreshSelectedRole);
            EventCenter.Instance.Unregister(UIEventType.UI_LEGENDWISH_UPDATE_WISH_LIST, CloseView);
        }

        enum MButtonEventID
        {
            btn_close = 1,
            btn_sure = 2,
            previewBtn = 3
        }


        /// <summary>
        /// btn_sure sends a selection only when a role has been picked. The window is not closed
        /// here but by the UI_LEGENDWISH_UPDATE_WISH_LIST event that follows the server's
        /// acceptance.
        /// </summary>
        public override void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
                return;

            if (mButton.HasBeenClicked())
            {
                return;
            }

            switch (mButton.eventID)
            {
                case (int)MButtonEventID.btn_close:
                    GameCommon.ColorDebug("devuser say btn_close", null);
                    CloseView();
                    break;
                case (int)MButtonEventID.btn_sure:
                    GameCommon.ColorDebug("devuser say select role:" + curSelectRoleItem);
                    if (!string.IsNullOrEmpty(curSelectRoleItem))
                    {
                        LegendWishMgr.Instance.SendReqLegendWishSelectRole(curSelectRoleItem);
                    }
                    else
                    {
                        GameCommon.ShowTips("请选择角色");
                    }
                    break;
                case (int)MButtonEventID.previewBtn:
                    GameCommon.ColorDebug("devuser say 选中预览");
                    GameCommon.PreviewRole(curSelectRoleItem);
                    break;
            }
        }

        #region

        private List<MButton> ButtonList = new List<MButton>();

        #endregion


        #region


        string curSelectRoleItem = "";

        #endregion

        /// <summary>
        /// Clears the local pick before drawing; RefreshUI then fills curSelectRoleItem from the
        /// cached wishRole if one is set.
        /// </summary>
        public void InitView()
        {
            //发送获取角色列表
            LegendWishMgr.Instance.SendReqLegendWishRole();
            curSelectRoleItem = "";
            RefreshUI();
        }

        public void SetView()
        {

        }

        /// <summary>
        /// Draws the selected portrait first because that step sets curSelectRoleItem, which the
        /// row loop compares against. Rows are rebuilt from scratch on each call. haveRole is read
        /// at the same index as allRole, so it must be at least as long. Example: wishRole r2,
        /// allRole [r1, r2] and haveRole [true, false] give two rows, with r1 marked owned and r2
        /// shown as selected when r2 has a paintingPath.
        /// </summary>
        private void RefreshUI()
        {
            LegendWishRoleResult _result = LegendWishMgr.Instance.legendWishRoleResult;
            if (_result == null)
                return;

            //选中角色
            if (!string.IsNullOrEmpty(_result.wishRole))
            {
                RefreshSelectedRole(_result.wishRole);
            }
            else
            {
                ClearSelectedRole();
            }

            //角色列表
            GameCommon.DestroyAllChild(m_Content_RectTransform);
            List<string> allRole = _result.allRole;
            List<bool> haveRole = _result.haveRole;
            for (int i = 0; i < allRole.Count; i++)
            {
                string itemKey = allRole[i];
                bool haveCurRole = haveRole[i];
                Component item = GameObject.Instantiate(m_LegendWishRoleItem_RectTransform, m_Content_RectTransform);
                item.gameObject.SetActiveEx(true);
                LegendWishRoleItem legendWishRoleItem = item.gameObject.TryAddComponent<LegendWishRoleItem>();
                legendWishRoleItem.InitParams(itemKey, curSelectRoleItem.Equals(itemKey), haveCurRole);
                legendWishRoleItem.RefreshUI();
            }
        }

        /// <summary>
        /// Checks that the window is open first, so a UI_LEGENDWISH_UPDATE_WISH_LIST event sent
        /// while it is closed does not call CloseWindow.
        /// </summary>
        private void CloseView()
        {
            bool isActive = DDZUIMgr.Instance.GetWindowActive<LegendWishRole>();
            if (isActive)
            {
                DDZUIMgr.Instance.CloseWindow<LegendWishRole>();
            }

        }


        #region 选择角色


        private void ClearSelectedRole()
        {
            m_selectRole_URLRawImage.ClearImgUrl();
            m_previewBtn_GameObject.SetActiveEx(false);
        }

        /// <summary>
        /// Empty ids are ignored. The preview button appears as soon as an id arrives.
        /// curSelectRoleItem and the portrait change only when the item config has a paintingPath;
        /// otherwise the previous choice remains and the portrait stays cleared.
        /// </summary>
        private void RefreshSelectedRole(string selectRoleItemId)
        {
            if (string.IsNullOrEmpty(selectRoleItemId))
            {
                return;
            }

            m_selectRole_URLRawImage.ClearImgUrl();
            m_previewBtn_GameObject.SetActiveEx(true);
            string paintingPath;
            if (ConfigFormMgr.Instance.TryGetString("item", out paintingPath, selectRoleItemId, "paintingPath"))
            {
                curSelectRoleItem = selectRoleItemId;
                GameCommon.LoadRawImage(m_selectRole_URLRawImage.GetComponent<RawImage>(), paintingPath);
                m_selectRole_URLRawImage.gameObject.SetActiveEx(true);
            }
        }



        #endregion
    }
}
