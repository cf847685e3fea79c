/*
 * Shows a purchase popup that offers every remaining level up to the maximum for diamonds and
 * lists the rewards that purchase would bring. InitView records an analytics event, shows the
 * total price, picks the reward bundle by unlock state, clones one item per reward and slides the
 * background in. The buy button either requests the level purchase directly or, when diamonds fall
 * short, asks the store for payment methods with a JSON payload naming the target level. A
 * charge-success event from EventCenter closes the popup, and Register and Unregister pair up in
 * Awake and OnDestroy.
 */
using QFramework;
using System.Collections.Generic;
using DDZ;
using DG.Tweening;
using LitJson;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIDoushenBuyAllLevel_yundongkuangchao : UIBaseView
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
        /// Components are read in a fixed order after Reset: item panel, diamond text, item
        /// template, background image; the lines must follow that stored order.
        /// </summary>
        public void InitUi()
        {
            UIRuntimeComponents component = gameObject.GetComponent<UIRuntimeComponents>();
            component.Reset();
            m_itemPanel_RectTransform = component.CurrentObject() as RectTransform;
            m_diamondTxt_Text = component.CurrentObject() as Text;
            m_item_GameObject = component.CurrentObject() as GameObject;
            m_bgImg_Image = component.CurrentObject() as Image;
        }

        List<MButton> ButtonList = new List<MButton>();

        /// <summary>
        /// Goes from the last button to the first; duplicates are skipped because AddButtonListener
        /// checks Contains before adding.
        /// </summary>
        private void RegisterButton()
        {
            UIRuntimeComponents component = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = component.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        /// <summary>
        /// Backward iteration is needed because RemoveButtonListener removes entries from
        /// ButtonList inside the loop.
        /// </summary>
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

        protected override void Awake()
        {
            base.Awake();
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

        /// <summary>
        /// Price is the number of remaining levels times the per-level cost, for example max 30,
        /// current 25 and cost 20 give 5 × 20 = 100 diamonds, formatted for display.
        /// </summary>
        public void InitView()
        {
            string[] level_helicpter_para_str = { "card1", "helicpter_levels" };
            GAManager.Instance.track(GAManager.EventType.game, "doushen_window", level_helicpter_para_str);
            m_diamondTxt_Text.text = GameCommon.ConvertLongNum2DisplayStr((DoushenMgr.Instance.GetMaxLevel() - DoushenMgr.Instance.GetCurrentLevel()) * DoushenMgr.Instance.GetBuyPerLevelCost());
            DoushenPopupsInfo[] bundle;
            // State 0 shows free rewards only, 1 adds the normal track, and any other value
            // includes free, normal and advanced rewards for the levels between current and max.
            int unlockSate = DoushenMgr.Instance.GetUnlockState();
            if (unlockSate == 0)
            {
                bundle = DoushenMgr.Instance.GetPopupsBetweenFree(DoushenMgr.Instance.GetCurrentLevel(), DoushenMgr.Instance.GetMaxLevel());
            }
            else if (unlockSate == 1)
            {
                bundle = DoushenMgr.Instance.GetPopupsBetweenFreeAndNormal(DoushenMgr.Instance.GetCurrentLevel(), DoushenMgr.Instance.GetMaxLevel());
            }
            else
            {
                bundle = DoushenMgr.Instance.GetPopupsBetweenFreeAndNormalAdvanced(DoushenMgr.Instance.GetCurrentLevel(), DoushenMgr.Instance.GetMaxLevel());
            }
            int itemCount = bundle.Length;
            // More than four items pins the panel pivot to its left edge so the list grows
            // rightward from a fixed start; four or fewer use a centred pivot so a short row stays
            // centred.
            if (itemCount > 4)
            {
                m_itemPanel_RectTransform.pivot = new Vector2(0, 0.5f);
            }
            else
            {
                m_itemPanel_RectTransform.pivot = Vector2.one * 0.5f;
            }
            for (int i = 0; i < itemCount; i++)
            {
                GameObject go = GameObject.Instantiate(m_item_GameObject);
                go.transform.SetParent(m_itemPanel_RectTransform);
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
                showItemInfo(go.transform, bundle[i]);
                go.SetActive(true);
            }

            // DOTween moves the background to local Y 0 over 0.3 seconds.
            m_bgImg_Image.transform.DOLocalMoveY(0, 0.3f);
        }

        /// <summary>
        /// The item's own UIRuntimeComponents is read in the order image, count text, name text;
        /// each is filled from the item table by the reward's itemId.
        /// </summary>
        private void showItemInfo(Transform item, DoushenPopupsInfo info)
        {
            UIRuntimeComponents component = item.GetComponent<UIRuntimeComponents>();
            component.Reset();
            Image itemImg = component.CurrentObject() as Image;
            Text itemCount = component.CurrentObject() as Text;
            Text itemName = component.CurrentObject() as Text;
            GameCommon.LoadImageByItemId(itemImg, "item", info.itemId, "imagePath");
            GameCommon.SetItemCountByItemId(itemCount, info.itemId, info.count);
            GameCommon.SetTextByItemId(itemName, "item", new string[] { info.itemId, "name" });
        }

        public void RegisterEventHandler()
        {
            EventCenter.Instance.Register(UIEventType.UI_DOUSHEN_BUYLEVELCHARGESUCCESS, BuyLevelChargeSuccess);
        }
        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_DOUSHEN_BUYLEVELCHARGESUCCESS, BuyLevelChargeSuccess);
        }

        /// <summary>
        /// Runs when the purchase charge reports success and closes the popup.
        /// </summary>
        private void BuyLevelChargeSuccess()
        {
            CloseView();
        }

        #region  <<< ---------- --- MButtonEventID --- ---------- >>>
        enum MButtonEventID
        {
            _closeBtn1 = 1,
            _closeBtn2 = 2,
            _buyBtn = 3,
        }
        #endregion // <<< END MButtonEventID

        /// <summary>
        /// Null buttons are ignored and a button whose HasBeenClicked reports true stops after the
        /// base handler; both close IDs just close the view.
        /// </summary>
        public override void OnButtonClick(MButton mButton)
        {
            if (mButton == null) { return; }
            base.OnButtonClick(mButton);
            if (mButton.HasBeenClicked()) { return; }
            int eventId = mButton.eventID;

            if (eventId == (int)MButtonEventID._closeBtn1)
            {
                CloseView();
                return;
            }
            if (eventId == (int)MButtonEventID._closeBtn2)
            {
                CloseView();
                return;
            }
            if (eventId == (int)MButtonEventID._buyBtn)
            {
                // Price is recomputed at click time with the same formula as the displayed text,
                // so it reflects the current level when the button is pressed.
                int price = (DoushenMgr.Instance.GetMaxLevel() - DoushenMgr.Instance.GetCurrentLevel()) * DoushenMgr.Instance.GetBuyPerLevelCost();
                // A price equal to the diamond balance counts as affordable; only a strictly
                // larger price goes to the store path, and that path leaves the popup open.
                if (price > UserData.Instance.diamond)
                {
                    string[] level_helicpter_para_str = { "card1", "diamond_helicopter", "card3", "unenough" };
                    GAManager.Instance.track(GAManager.EventType.game, "doushen_btn", level_helicpter_para_str);
                    //钻石不足弹出充值界面
                    JsonData data = new JsonData();
                    // The payload carries the target level and scene value 2, the same scene value
                    // passed to SendReqBuyLevel in the affordable branch.
                    data["doushenToLevel"] = DoushenMgr.Instance.GetMaxLevel();
                    data["doushenScene"] = 2;
                    string payload = data.ToJson();
                    StoreMgr.Instance.SendReqStoreQueryPayMethod(price, UserData.Instance.diamond, UserData.Instance.isFullPay, "shop", payload);
                }
                else
                {
                    string[] level_helicpter_para_str = { "card1", "diamond_helicopter", "card3", "enough" };
                    GAManager.Instance.track(GAManager.EventType.game, "doushen_btn", level_helicpter_para_str);
                    // The popup closes right after the request is sent, without waiting for a
                    // reply.
                    DoushenMgr.Instance.SendReqBuyLevel(DoushenMgr.Instance.GetMaxLevel(), 2);
                    CloseView();
                }

            }
        }

        private void CloseView()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDoushenBuyAllLevel_yundongkuangchao>();
        }
    }
}
