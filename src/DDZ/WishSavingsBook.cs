/*
 * Runs a wish-making activity card: one MButton sends a make-wish request over the act_wx channel,
 * and the reply or the SetView data toggles a has-wished marker and the button. Awake binds
 * components from UIRuntimeComponents, registers ReceiveMsg for act_wx messages and wires every
 * listed button to OnButtonClick; OnDestroy undoes both. Several places use ButtonList[0] as the
 * wish button, so that list must hold it first.
 */
using System;
using System.Collections.Generic;
using DDZ;
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    namespace UI
    {
        public class WishSavingsBook : DDZMonoBehaviour
        {
            public GameObject m_hasWish_GameObject;
            public URLRawImage m_img_bg_URLRawImage;

            public void InitUi()
            {
                UIRuntimeComponents mRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
                // Reset rewinds the list and each CurrentObject call fills the next field, so this
                // order must match the components' order.
                mRuntimeComponents.Reset();
                m_hasWish_GameObject = mRuntimeComponents.CurrentObject() as GameObject;
                m_img_bg_URLRawImage = mRuntimeComponents.CurrentObject() as URLRawImage;
            }
            /// <summary>
            /// Compared with MButton.eventID; the wish button must carry id 1.
            /// </summary>
            private enum MButtonEventID
            {
                wish = 1
            }
            List<MButton> ButtonList = new List<MButton>();
            void RegisterButton()
            {
                UIRuntimeComponents mRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
                ButtonList = mRuntimeComponents.ButtonList;
                // ButtonList is taken from the component, so its entries are normally already
                // present and are only rewired here.
                for (int i = ButtonList.Count - 1; i >= 0; i--)
                {
                    MButton mButton = ButtonList[i];
                    AddButtonListener(mButton);
                }
            }
            /// <summary>
            /// Backwards so RemoveButtonListener can remove the current entry without skipping the
            /// next one.
            /// </summary>
            void UnRegisterButton()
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

                    // Removing old listeners first leaves exactly one OnButtonClick handler.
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
            
            void OnButtonClick(MButton mButton)
            {
                if (mButton == null)
                {
                    return;
                }
                if (mButton.HasBeenClicked())
                {
                    return;
                }
                switch (mButton.eventID)
                {
                    case (int)MButtonEventID.wish:
                        // The request is sent only when the package params are DaldalinActActionVo.
                        BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<DaldalinActActionVo>("act_wx", "wish_savings_book_make_wish");
                        if (package.@params is DaldalinActActionVo tempParams)
                        {
                            // Tags the request with this activity's id before it is sent.
                            tempParams.actId = "wishSavingsBook";
                            QMsgService.Instance.SendMsg(package);
                        }
                        break;
                }
            }

            /// <summary>
            /// InitUi binds the fields before anything else; the act_wx listener added here is
            /// removed only in OnDestroy, so it stays active while the object is disabled.
            /// </summary>
            protected void Awake()
            {
                InitUi();
                OnAddListener();
                InitView();
                RegisterButton();
            }
            protected void OnDestroy()
            {
                OnRemoveListener();
                UnRegisterButton();
            }
            
            void InitView()
            {

            }

            void OnAddListener()
            {
                QMsgService.Instance.RegisterMsg("act_wx", ReceiveMsg);
            }
            void OnRemoveListener()
            {
                QMsgService.Instance.UnregisterMsg("act_wx", ReceiveMsg);
            }

            /// <summary>
            /// Every act_wx message arrives here; only make-wish replies with a registered payload
            /// are handled.
            /// </summary>
            void ReceiveMsg(TMsgBody netpackage)
            {
                if (netpackage.registerObj == null)
                {
                    return;
                }
                if (netpackage.Name=="act_wx")
                {
                    switch (netpackage.ActionName)
                    {
                        case "wish_savings_book_make_wish"://许愿
                        {
                            var packgeResult = netpackage.registerObj as ActivityWishDaldalinRewardPackage;
                            var errmsg = packgeResult?.result?.errmsg;
                            var result = packgeResult?.result?.result;
                            // isOk 1 opens a tips window showing how many people have wished, and
                            // only once it opens marks the wish as made and disables the first
                            // button; the return skips the error path.
                            if (result != null && result.isOk == 1)
                            {
                                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIActTipsView>((view) =>
                                {
                                    ((UIActTipsView)view).SetView(string.Format("已有{0}人许愿",result.count),"感谢您的参与，祝心愿达成！");
                                    m_hasWish_GameObject.SetActiveEx(true);
                                    ButtonList[0].interactable = false;
                                });
                                return;
                            }
                            // On failure the server's errmsg is shown as a tip when present; an
                            // empty one shows nothing.
                            if (!String.IsNullOrEmpty(errmsg))
                            {
                                GameCommon.ShowTips(errmsg);
                            }
                            break;
                        }
                    }
                }
            }

            /// <summary>
            /// Expects an ActivityWishDaldalinResult; other payloads do nothing. wished 1 shows the
            /// marker and hides the button, 0 shows an enabled button and hides the marker, and any
            /// other value hides both.
            /// </summary>
            public void SetView(object packageResult)
            {
                var msg = packageResult as ActivityWishDaldalinResult;

                if (msg != null)
                {
                    m_hasWish_GameObject.SetActiveEx(msg.result.wished == 1);
                    ButtonList[0].interactable = msg.result.wished == 0;
                    ButtonList[0].gameObject.SetActiveEx(msg.result.wished == 0);
                    // The background changes only when a picture URL is given.
                    if (!string.IsNullOrEmpty(msg.result.pic))
                    {
                        m_img_bg_URLRawImage.ImgUrl = msg.result.pic;
                    }
                }
            }
        }
    }
}
