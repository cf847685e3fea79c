/*
 * Builds a tips panel from children found by name: a close button, a copy button and two hyperlink
 * texts, Des and Des1. The copy button and the first Des1 link put the player's account ids on the
 * system clipboard and show a tip. The Des link and the second Des1 link call ShowAiHelp on
 * LORSANEXManager. Closing hides nothing by itself: it runs whatever Action the opener stored in
 * ClickCloseCalBack.
 */
using System;
using DDZ;
using EvmeTia;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class DDZFishDeadLineUITipsView : UIBaseView
    {
        private UISoundButton _closeIcon;
        private UIHyperlinkText _hyperlinkDes;
        private UIHyperlinkText _hyperlinkDes1;
        private UISoundButton _copyIcon;
        /// <summary>
        /// Set by the opener. CloseSelf invokes it at most once and then clears it, so later close
        /// clicks do nothing.
        /// </summary>
        public Action ClickCloseCalBack;

        public override void initView()
        {
            base.initView();

            _closeIcon = rectTransform.Find("btn_x").GetComponent<UISoundButton>();
            _copyIcon = rectTransform.Find("copy_icon").GetComponent<UISoundButton>();
            _hyperlinkDes = rectTransform.Find("Des").GetComponent<UIHyperlinkText>();
            // Every link in Des goes to ClickDesLink, which ignores the link index.
            _hyperlinkDes.RegisterClickCallback(ClickDesLink,"#417BDA");
            _hyperlinkDes1 = rectTransform.Find("Des1").GetComponent<UIHyperlinkText>();
            _hyperlinkDes1.RegisterClickCallback(ClickDes1Link,"#417BDA");
            // Listeners are cleared before adding, so calling initView again does not stack
            // duplicate handlers on the buttons.
            _closeIcon.RemoveAllListeners();
            _closeIcon.AddListener(XButtonCliick);
            _copyIcon.RemoveAllListeners();
            _copyIcon.AddListener(ClickCopyIcon,false);
        }

        private void ClickCopyIcon()
        {
            Copy();
        }

        private void XButtonCliick()
        {
            CloseSelf();
        }

        void ClickDesLink(UIHyperlinkText.HyperlinkInfo info)
        {
            MonoSingleton<LORSANEXManager>.Instance.ShowAiHelp();
        }

        void ClickDes1Link(UIHyperlinkText.HyperlinkInfo info)
        {
            // The link's position in Des1 picks the action. Index 0 copies, index 1 opens help,
            // and any other index does nothing.
            if (info.LinkIndex == 0)
            {
                Copy();
            }
            else if (info.LinkIndex == 1)
            {
                MonoSingleton<LORSANEXManager>.Instance.ShowAiHelp();
            }
            
        }

        void Copy()
        {
            string str;
            // A fishUid of 0 counts as no linked account, so only userId is written. For example,
            // userId 123 with fishUid 456 gives a text carrying both numbers, while fishUid 0
            // gives only 123.
            if (UserData.Instance.fishUid != 0)
            {
                str = string.Format("您的斗地主账号：{0}，您的捕鱼账号：{1}", UserData.Instance.userId.ToString(),
                    UserData.Instance.fishUid.ToString());
            }
            else
            {
                str = string.Format("您的斗地主账号：{0}", UserData.Instance.userId.ToString());
            }
            GUIUtility.systemCopyBuffer = str;
            GameCommon.ShowTips("复制成功");
        }

        private void CloseSelf()
        {
            if (ClickCloseCalBack != null)
            {
                ClickCloseCalBack.Invoke();
            }

            ClickCloseCalBack = null;
        }
    }
}
