/*
 * Runs a rename dialog. initView finds the buttons, notice text and input field under fixed child
 * paths and wires their listeners; emoji-like characters are stripped from the input on every edit
 * and again when editing ends. Confirming sends a non-empty name as a "changeName"/"change"
 * request, and the reply comes back through HandleChangeNameMsg, which is registered only while
 * the view is enabled. The reply's status decides whether the window closes, a diamond recharge
 * prompt opens, or the server's description replaces the notice text.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using EvmeTia;
using UnityEngine.SceneManagement;
using QFramework;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using DG.Tweening;
namespace DDZ.UI
{
    public class DDZChangeNameView : UIAniBaseView
    {
        #region ui
        private Button _btnYes;
        private Button _btnClose;
        private Text _des;
        private InputField _inputField;
        #endregion
        /// <summary>
        /// Status of the previous change reply. It starts at -1 so that the first reply never
        /// triggers the pulse in HandleChangeNameMsg.
        /// </summary>
        private int _curState = -1;
        /// <summary>
        /// FilterEmoji removes these in order: surrogate, private-use and unassigned code units,
        /// plus the U+2702–U+27B0 range. Because .NET strings are UTF-16, \p{Cs} drops every
        /// character outside the Basic Multilingual Plane, which covers most emoji.
        /// </summary>
        List<string> patten = new List<string> { @"\p{Cs}", @"\p{Co}", @"\p{Cn}", @"[\u2702-\u27B0]" };
        public override void initView()
        {
            _btnYes = transform.Find("ContentRoot/btn_yes").GetComponent<Button>();
            _btnClose = transform.Find("ContentRoot/UIWindowSmall/ContentRoot/btn_x").GetComponent<Button>();
            _des = transform.Find("ContentRoot/UIWindowSmall/ContentRoot/NoticeInfo").GetComponent<Text>();
            _inputField = transform.Find("ContentRoot/InputField").GetComponent<InputField>();
            AddButtonsEventListener();
        }

        protected override void OnEnable()
        {
            base.OnEnable();

            // Registering here and unregistering in OnDisable keeps the reply handler attached
            // only while the window is enabled.
            QMsgService.Instance.RegisterMsg("changeName", HandleChangeNameMsg);
        }

        protected override void OnDisable()
        {
            base.OnDisable();

            QMsgService.Instance.UnregisterMsg("changeName", HandleChangeNameMsg);
        }

        public void SetShow(string des)
        {
            _des.text = des;
        }

        private void AddButtonsEventListener()
        {
            _btnYes.onClick.AddListener(OnClickYesBtn);
            _btnClose.onClick.AddListener(OnClickCloseBtn);

            _inputField.onValueChanged.AddListener(tex =>
            {
                QDebug.Log("Change name onValueChanged");
                _inputField.text = FilterEmoji(tex);
            });

            _inputField.onEndEdit.AddListener(tex =>
            {
                QDebug.Log("Change name onEndEdit");
                _inputField.text = FilterEmoji(tex);
            });
        }

        private void OnClickCloseBtn()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZChangeNameView>();
        }

        private void OnClickYesBtn()
        {
            string tex = _inputField.text;
            // Empty input sends nothing and gives no feedback. A name made only of whitespace is
            // still sent.
            if (!string.IsNullOrEmpty(tex))
            {
                var package = QMessageTools.GetBaseSendPackage<DDZChangeNameChangeVo>("changeName", "change");
                (package.@params as DDZChangeNameChangeVo).newName = tex;
                QMsgService.Instance.SendMsg(package);
            }
        }

        private void HandleChangeNameMsg(TMsgBody netpackage)
        {

            string actionName = netpackage.ActionName;
            if (actionName == "change")
            {
                ChangeNameChangeInfo info = (netpackage.registerObj as ChangeNameChangePackage).result;
                int status = info.status;
                // 0 is success and closes the window, 1 is the not-enough-diamonds case, and 2 to
                // 4 show the server's desc. Any other status changes nothing on screen but is
                // still recorded in _curState.
                switch (status)
                {
                    case 0:
                        GameCommon.ShowTips("修改成功");
                        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZChangeNameView>();
                        break;
                    case 1:
                        {
                            var product = info.product;
                            if (product != null)
                            {
                                // The shortfall is the price times 1000 minus current diamonds.
                                // For example, price 6 and 2500 diamonds gives 6000 - 2500 = 3500.
                                string priceStr = GameCommon.ConvertLongNum2DisplayStrStore(product.price * 1000L - UserData.Instance.diamond);
                                string msg = $"当前还需要【<color=#FF0000>{priceStr}</color>钻石】，推荐您充值【¥<color=#FF0000>{product.price}</color>】购买【<color=#FF0000>{product.price * 1000L}</color>钻石】，补足钻石后将自动购买商品,剩余钻石将储存在您的账户中~";
                                // Cancel does nothing, and confirm starts a direct purchase of the
                                // returned product.
                                MonoSingleton<UINoticeTip>.Instance.ShowTwoButtonTip("提 示", msg, "取消", "确定", null, () =>
                                {
                                    //确定
                                    MonoSingleton<StoreMgr>.Instance.BuyProduct("direct", product.id, product.price.ToString(), product.name, "1", "", SKProductType.XYNormal);
                                });
                            }
                            else
                            {
                                GameCommon.ShowTips("修改失败，钻石不足");
                            }
                        }
                        break;
                    case 2:
                        _des.text = info.desc;
                        break;
                    case 3:
                        _des.text = info.desc;
                        break;
                    case 4:
                        _des.text = info.desc;
                        break;
                }
                // When the same status arrives twice in a row, qwt scales to 1.03 and back in two
                // 0.05 s tweens.
                if (_curState == status)
                {
                    qwt.DOScale(Vector3.one * 1.03f, 0.05f).SetEase(DG.Tweening.Ease.OutCubic).OnComplete(() =>
                    {
                        qwt.DOScale(Vector3.one, 0.05f);
                    });
                }
                _curState = status;
            }
        }

        private string FilterEmoji(string str)
        {
            // Input with nothing to remove comes back unchanged, and an empty string stays empty.
            for (int i = 0; i < patten.Count; i++)
            {
                str = Regex.Replace(str, patten[i], "");
            }
            return str;
        }
    }
}
