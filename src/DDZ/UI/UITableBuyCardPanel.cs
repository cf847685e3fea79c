/*
 * Shows a two-slot shop panel for table card goods and sends a purchase request when a slot is
 * clicked. The left and right goods are read from the CardPlayerMgr singleton. Each good is drawn
 * with its name, price, icon and a currency marker. InitUI must run first: it caches the panel
 * transform, builds the two slot records, hooks the buy and close buttons, and hides the panel.
 * Opening goes through ShowBuyItemPanel_Handler, which refreshes both slots before showing them. A
 * "product" good is bought with one request, and an "item" good is exchanged with a count of one
 * through another.
 */
using QFramework;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{

    public class UITableBuyCardPanel : MonoBehaviour
    {
        public Button closeBtn;

        /// <summary>
        /// Widgets of one slot; btnBuy is the slot root itself, so the click handler is registered
        /// on the whole slot transform.
        /// </summary>
        class ItemInfo
        {
            public Text name;
            public Text price;
            public Transform diamond;
            public Transform fuka;
            public Transform btnBuy;
            public URLRawImage img;
        }
        Transform _content;
        enum ItemPosition
        {
            Left = 0,
            Right = 1,
        }
        /// <summary>
        /// Keys match the ItemPosition values (0 left, 1 right), so UpdateBuyItemInfoByPosition can
        /// index it by casting the enum.
        /// </summary>
        Dictionary<int, ItemInfo> _dicItemInfo = new Dictionary<int, ItemInfo>();
        private void OnDestroy()
        {
            UnregisterEvent();
        }
        void RegisterEvent()
        {
        }
        void UnregisterEvent()
        {
        }
        /// <summary>
        /// Must run before any show, hide or update call, since _content and closeBtn stay null
        /// until set here.
        /// </summary>
        public void InitUI(Button _close)
        {
            RegisterEvent();
            _content = transform;
            closeBtn = _close;

            _dicItemInfo[0] = InitItem(_content.Find("LeftItem"));
            _dicItemInfo[1] = InitItem(_content.Find("RightItem"));

            GameCommon.RegisterButtonClickEvent(_dicItemInfo[0].btnBuy, OnClick_BtnLeft);
            GameCommon.RegisterButtonClickEvent(_dicItemInfo[1].btnBuy, OnClick_BtnRight);


            // Starts hidden, which also hides the close button passed in.
            ShowBuyItemPanel(false);

            closeBtn.GetComponent<Button>().onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_close");

                ShowBuyItemPanel(false);
            });
        }
        /// <summary>
        /// Looks up children by the fixed names Name, Price, Icon, ImgDiamond and ImgFuka; if Name,
        /// Price or Icon is missing, Find returns null and GetComponent throws.
        /// </summary>
        ItemInfo InitItem(Transform parent)
        {
            return new ItemInfo
            {
                btnBuy = parent,
                name = parent.Find("Name").GetComponent<Text>(),
                price = parent.Find("Price").GetComponent<Text>(),
                img = parent.Find("Icon").GetComponent<URLRawImage>(),
                diamond = parent.Find("ImgDiamond"),
                fuka = parent.Find("ImgFuka"),

            };
        }
        void OnClick_BtnLeft(Button btn)
        {
            BuyItem(Singleton<CardPlayerMgr>.Instance.leftGood);
        }
        void OnClick_BtnRight(Button btn)
        {
            BuyItem(Singleton<CardPlayerMgr>.Instance.rightGood);
        }
        /// <summary>
        /// Goods whose Type is neither "product" nor "item" send no request.
        /// </summary>
        void BuyItem(TableCardPlayerGoods goods)
        {
            if (goods.Type == "product")
            {
                exchangeCardPlayerDiamond(goods.CostIdStr);
            }
            else if (goods.Type == "item")
            {
                exchangeCardPlayerFuka(goods.CostIdStr, 1);

            }
        }

        public bool IsShowBuyItemPanel()
        {
            return _content.IsActive();
        }
        /// <summary>
        /// The close button is toggled with the panel so it is only visible while the panel is.
        /// </summary>
        void ShowBuyItemPanel(bool show)
        {
            _content.SetTransActive(show);
            closeBtn.transform.SetTransActive(show);
        }
        /// <summary>
        /// If the singleton has no good for that side, the slot keeps whatever it showed before.
        /// </summary>
        void UpdateBuyItemInfoByPosition(ItemPosition itemPosition)
        {
            TableCardPlayerGoods goods = null;
            if (itemPosition == ItemPosition.Left)
            {
                goods = Singleton<CardPlayerMgr>.Instance.leftGood;
            }
            else if (ItemPosition.Right == itemPosition)
            {
                goods = Singleton<CardPlayerMgr>.Instance.rightGood;
            }
            if (goods == null)
            {
                return;
            }
            var item = _dicItemInfo[(int)itemPosition];

            item.img.ImgUrl = goods.Pic;
            item.name.text = goods.GoodName;
            item.price.text = goods.Cost;
            // "product" shows the diamond marker and "item" the fuka marker; any other type leaves
            // both markers as they were.
            if (goods.Type.Equals("product"))
            {
                item.fuka.SetTransActive(false);
                item.diamond.SetTransActive(true);
            }
            else if (goods.Type.Equals("item"))
            {
                item.fuka.SetTransActive(true);
                item.diamond.SetTransActive(false);
            }
        }
        void UpdateBuyItemInfo()
        {
            UpdateBuyItemInfoByPosition(ItemPosition.Left);
            UpdateBuyItemInfoByPosition(ItemPosition.Right);
        }
        /// <summary>
        /// Refreshes both slots first so the panel opens showing the current goods.
        /// </summary>
        void ShowBuyItemPanel_Handler()
        {
            UpdateBuyItemInfo();
            ShowBuyItemPanel(true);

        }
        void HideBuyItemPanel_Handler()
        {
            ShowBuyItemPanel(false);
        }

        /// <summary>
        /// buyType comes from the good's CostIdStr; exchangeParams always carries a single
        /// "phoneNumber" entry set to 0.
        /// </summary>
        void exchangeCardPlayerFuka(string buyType, int buyCount)
        {
            var pkg = QMessageTools.GetBaseSendPackage<DizhuExchangecardmarkerActionVo>("dizhu", "exchange_card_marker");
            var dizhuExchangecardmarkerActionVo = pkg.@params as DizhuExchangecardmarkerActionVo;
            dizhuExchangecardmarkerActionVo.exchangeId = buyType;
            dizhuExchangecardmarkerActionVo.exchangeCount = buyCount;
            dizhuExchangecardmarkerActionVo.exchangeParams = new Dictionary<string, int>();
            dizhuExchangecardmarkerActionVo.exchangeParams.Add("phoneNumber", 0);
            QMsgService.Instance.SendMsg(pkg);
        }
        /// <summary>
        /// The buy request carries only the product id taken from the good's CostIdStr.
        /// </summary>
        void exchangeCardPlayerDiamond(string buyType)
        {
            var pkg = QMessageTools.GetBaseSendPackage<DizhuBuycardmarkerActionVo>("dizhu", "buy_card_marker");
            var DizhuBuycardmarkerActionVo = pkg.@params as DizhuBuycardmarkerActionVo;
            DizhuBuycardmarkerActionVo.productId = buyType;
            QMsgService.Instance.SendMsg(pkg);
        }
    }

}
