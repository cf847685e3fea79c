/*
 * Offers to buy every remaining level at once for diamonds, priced at (max level − current level)
 * × per-level cost. The listed rewards cover those levels for whichever tracks are unlocked. Awake
 * runs InitView, which logs an analytics event, fills in the price and reward cells and slides the
 * background in; it then registers for the charge-success event and hooks the MButtons. A buy
 * click either requests the level purchase directly or, when diamonds fall short, asks StoreMgr
 * for payment methods and leaves the window open until the charge-success handler closes it.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UniFramework.Event;
using UnityEngine;

using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIDoushenBuyAllLevel_haiyangdamaoxian : UIBaseView
    {
        public RectTransform m_itemPanel_RectTransform;
        public Text m_diamondTxt_Text;
        public GameObject m_item_GameObject;
        public Image m_bgImg_Image;
        public override void initView()
        {
            base.initView();
            InitUi();
        }

        /// <summary>
        /// Fields are filled after Reset in a fixed sequence, so this order must match the
        /// component sequence in UIRuntimeComponents. A component of the wrong type gives null.
        /// </summary>
        public void InitUi()
        {
            var ui = this.gameObject.GetComponent<UIRuntimeComponents>();
            ui.Reset();
            m_itemPanel_RectTransform = ui.CurrentObject() as RectTransform;
            m_diamondTxt_Text = ui.CurrentObject() as Text;
            m_item_GameObject = ui.CurrentObject() as GameObject;
            m_bgImg_Image = ui.CurrentObject() as Image;
        }

        private void RegisterButton()
        {
            var ui = this.gameObject.GetComponent<UIRuntimeComponents>();
            // The list is shared with the component rather than copied, so AddButtonListener adds
            // nothing new, and the Clear in UnRegisterButton empties the component's list too.
            ButtonList = ui.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var mBtn = ButtonList[i];
                this.AddButtonListener(mBtn);
            }
        }

        private void UnRegisterButton()
        {
            // Iterating from the end keeps indices valid while RemoveButtonListener removes
            // entries from this same list.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var mBtn = ButtonList[i];
                this.RemoveButtonListener(mBtn);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        public void AddButtonListener(MButton mButton)
        {
            if (mButton == null)
                return;
            if (!ButtonList.Contains(mButton))
                ButtonList.Add(mButton);
            // Old listeners are dropped first, so repeated registration does not leave
            // OnButtonClick attached twice.
            mButton.RemoveAllListeners();
            mButton.AddListener(OnButtonClick);
        }

        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton == null)
                return;
            mButton.onClick.RemoveAllListeners();
            ButtonList.Remove(mButton);
        }

        protected override void Awake()
        {
            base.Awake();
            // InitView writes to the text, panel and background immediately, so the fields must be
            // set before Awake runs.
            InitView();
            RegisterEventHandler();
            RegisterButton();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterEventHandler();
            UnRegisterButton();

        }

        public void InitView()
        {
            string[] eventId_111_param = { "card1", "helicpter_levels" };
            EvmeTia.GAManager.Instance.track(EvmeTia.GAManager.EventType.game, "doushen_window", eventId_111_param);
            // For example, max level 30, current level 25 and a per-level cost of 100 give 5 × 100
            // = 500 diamonds, which is formatted for display. The buy button recomputes the same
            // product when clicked.
            m_diamondTxt_Text.text = GameCommon.ConvertLongNum2DisplayStr((Singleton<DoushenMgr>.Instance.GetMaxLevel() - Singleton<DoushenMgr>.Instance.GetCurrentLevel()) * Singleton<DoushenMgr>.Instance.GetBuyPerLevelCost());
            DoushenPopupsInfo[] infos;
            var unlock = Singleton<DoushenMgr>.Instance.GetUnlockState();
            // Unlock state 0 lists free rewards only, 1 adds normal rewards, and any other value
            // adds advanced rewards as well, each for the levels from current to max.
            if (unlock == 0)
            {
                infos = Singleton<DoushenMgr>.Instance.GetPopupsBetweenFree(Singleton<DoushenMgr>.Instance.GetCurrentLevel(), Singleton<DoushenMgr>.Instance.GetMaxLevel());
            }
            else if (unlock == 1)
            {
                infos = Singleton<DoushenMgr>.Instance.GetPopupsBetweenFreeAndNormal(Singleton<DoushenMgr>.Instance.GetCurrentLevel(), Singleton<DoushenMgr>.Instance.GetMaxLevel());
            }
            else
            {
                infos = Singleton<DoushenMgr>.Instance.GetPopupsBetweenFreeAndNormalAdvanced(Singleton<DoushenMgr>.Instance.GetCurrentLevel(), Singleton<DoushenMgr>.Instance.GetMaxLevel());
            }

            var count = infos.Length;
            // Up to 4 items stay centred on the panel. With 5 or more, the pivot moves to the left
            // edge so the row grows rightward from a fixed start.
            if (count > 4)
            {
                m_itemPanel_RectTransform.pivot = new Vector2(0, 0.5f);
            }
            else
            {
                m_itemPanel_RectTransform.pivot = Vector2.one * 0.5f;
            }
            for (int i = 0; i < count; i++)
            {
                // Scale and local position are reset after SetParent, which keeps world position
                // by default, so every clone starts at the panel origin.
                var obj = GameObject.Instantiate(m_item_GameObject);
                obj.transform.SetParent(m_itemPanel_RectTransform);
                obj.transform.localScale = Vector3.one;
                obj.transform.localPosition = Vector3.zero;
                showItemInfo(obj.transform, infos[i]);
                obj.SetActive(true);
            }
            // The background tweens to local y 0 over 0.3 seconds, so it slides in from wherever
            // the prefab placed it.
            m_bgImg_Image.transform.DOLocalMoveY(0, 0.3f);
        }

        private void showItemInfo(Transform item,DoushenPopupsInfo info)
        {
            // The item template must expose an icon Image, a count Text and a name Text in this
            // sequence. The image, count and name lookups are all keyed on info.itemId.
            var ui = item.GetComponent<UIRuntimeComponents>();
            ui.Reset();
            var icon = ui.CurrentObject() as Image;
            var conutText = ui.CurrentObject() as Text;
            var nameText = ui.CurrentObject() as Text;
            GameCommon.LoadImageByItemId(icon, "item", info.itemId, "imagePath", null, ImageSizeType.NativeSizeScale, false);
            GameCommon.SetItemCountByItemId(conutText, info.itemId, info.count);
            GameCommon.SetTextByItemId(nameText, "item", new string[] { info.itemId, "name" });
        }

        public void RegisterEventHandler()
        {
            // OnDestroy unregisters the same method group, which gives an equal delegate, so this
            // subscription is removed there.
            EventCenter.Instance.Register(UIEventType.UI_DOUSHEN_BUYLEVELCHARGESUCCESS, BuyLevelChargeSuccess);
        }

        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_DOUSHEN_BUYLEVELCHARGESUCCESS, BuyLevelChargeSuccess);
        }

        private void BuyLevelChargeSuccess()
        {
            CloseView();
        }
        private List<MButton> ButtonList = new List<MButton>();
        private enum MButtonEventID
        {
            _closeBtn1 = 1,
            _closeBtn2 = 2,
            _buyBtn = 3,
        };
        public override void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
                return;
            base.OnButtonClick(mButton);
            //防止重复点击
            if (mButton.HasBeenClicked())
                return;
            // Both close ids lead to the same action.
            switch (mButton.eventID)
            {
                case (int)MButtonEventID._closeBtn1:
                    CloseView();
                    break;
                case (int)MButtonEventID._closeBtn2:
                    CloseView();
                    break;
                case (int)MButtonEventID._buyBtn:
                    // The cost is recomputed here rather than taken from the displayed text, so it
                    // reflects the current level at the moment of the click.
                    var cost = (Singleton<DoushenMgr>.Instance.GetMaxLevel() - Singleton<DoushenMgr>.Instance.GetCurrentLevel()) * Singleton<DoushenMgr>.Instance.GetBuyPerLevelCost();
                // A cost equal to the diamond balance counts as affordable and takes the direct
                // purchase branch.
                if (cost > UserData.Instance.diamond)
                {                   
                        //不够买        
                        string[] eventId_112_param = { "card1", "diamond_helicopter", "card3", "unenough" };
                        EvmeTia.GAManager.Instance.track(EvmeTia.GAManager.EventType.game, "doushen_btn", eventId_112_param);
                        var callBackObj = new LitJson.JsonData();
                        // The callback JSON carries the target level and the scene value 2, the
                        // same 2 passed to SendReqBuyLevel in the affordable branch. The window
                        // does not close on this path.
                        callBackObj["doushenToLevel"] = Singleton<DoushenMgr>.Instance.GetMaxLevel();
                        callBackObj["doushenScene"] = 2;
                        var jsonCallBackObj = callBackObj.ToJson();
                        MonoSingleton<StoreMgr>.Instance.SendReqStoreQueryPayMethod(cost, UserData.Instance.diamond, UserData.Instance.isFullPay, "shop", jsonCallBackObj);
                }
                else
                {
                    string[] eventId_112_param = { "card1", "diamond_helicopter", "card3", "enough" };
                    EvmeTia.GAManager.Instance.track(EvmeTia.GAManager.EventType.game, "doushen_btn", eventId_112_param);
                    // With enough diamonds the purchase request is sent and the window closes at
                    // once, without waiting for a reply.
                    Singleton<DoushenMgr>.Instance.SendReqBuyLevel(Singleton<DoushenMgr>.Instance.GetMaxLevel(), 2);
                    CloseView();
                }
                    break;
            }
        }
        private void CloseView()
        {
            // Every close path, including the charge-success handler, asks the UI manager to close
            // this window by its type.
            MonoSingleton<DDZ.UI.DDZUIMgr>.Instance.CloseWindow<UIDoushenBuyAllLevel_haiyangdamaoxian>();
        }
    }
}
