/*
 * Drives a table-side purchase panel with two items, itemJPQ for the card marker and itemKDP for
 * the show-base-card product, filled from DiscountStoreMgr's TableBuyItemsInfo. InitUI finds the
 * content root, fills both items and registers their button clicks. The UpdateTakeTableProduct
 * event refills the same items without adding clicks. UpdateTableBuyPanel sends room and item-info
 * requests. An item hides when its data is missing or its anonymity check is on, and the whole
 * panel hides when neither item has data. Buying checks the chip or diamond balance before going
 * through StoreMgr.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIFakeTableBuyPanel : MonoBehaviour
    {
        private Transform _content;
        private TableBuyItemsInfo tableBuyItemsInfo;
        private List<fakeTableProduct> _productList;

        /// <summary>
        /// Events are registered in Awake and removed in OnDestroy, not tied to enable state, so
        /// they still arrive while the panel is inactive. That lets UpdateTakeTableProduct re-show
        /// a hidden panel.
        /// </summary>
        void OnDestroy()
        {
            UnregisterEvent();
        }

        void Awake()
        {
            RegisterEvent();
        }

        void RegisterEvent()
        {
            EventCenter.Instance.Register(EventCenter.EventNone.UpdateTakeTableProduct, UpdateTakeTableProduct);
            EventCenter.Instance.Register(EventCenter.EventObject.UpdateTableBuyPanel, UpdatePanel);
        }

        void UnregisterEvent()
        {
            EventCenter.Instance.Unregister(EventCenter.EventNone.UpdateTakeTableProduct, UpdateTakeTableProduct);
            EventCenter.Instance.Unregister(EventCenter.EventObject.UpdateTableBuyPanel, UpdatePanel);
        }

        /// <summary>
        /// _content is assigned only in InitUI, so this relies on InitUI having run past its early
        /// return.
        /// </summary>
        void UpdateTakeTableProduct()
        {
            tableBuyItemsInfo = DiscountStoreMgr.Instance.GetTableBuyItemsInfo();

            if (tableBuyItemsInfo == null)
            {
                ShowPanel(false);
                return;
            }

            CardMarker cardMarker = tableBuyItemsInfo.cardMarker;
            ShowBaseCard showBaseCard = tableBuyItemsInfo.showBaseCard;

            // The panel hides only when both items lack data. A cardMarker alone, or a
            // showBaseCard with productInfo, is enough to show it.
            if (cardMarker == null && (showBaseCard == null || showBaseCard.productInfo == null))
            {
                ShowPanel(false);
                return;
            }

            CardMarkerItem(cardMarker, "update");
            ShowBaseCardItem(showBaseCard, "update");
            ShowPanel(true);
        }

        /// <summary>
        /// A null param is ignored while the panel is inactive, and any non-null param sends the
        /// requests. Both branches request the buy info again. They differ only in the room call,
        /// chosen by whether UITableRun is open.
        /// </summary>
        void UpdatePanel(object param)
        {
            if (param == null && !gameObject.activeSelf)
            {
                return;
            }
            
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableRun>())
            {
                PaodekuaiManager.Instance.EnterTable(RoomMgr.Instance.curRoomId, RoomMgr.Instance.curMixId);
                DiscountStoreMgr.Instance.SendGetTableBuyItemsInfo(SceneType.Table);
            }
            else
            {
                RoomMgr.Instance.SendReqGetRoomConf(RoomMgr.Instance.curMixId, RoomMgr.Instance.curRoomId);
                DiscountStoreMgr.Instance.SendGetTableBuyItemsInfo(SceneType.Table);
            }
        }


        /// <summary>
        /// With both anonymity checks on, scale zero hides the panel while leaving it active.
        /// IsPanelShow still reports true, and the events keep running.
        /// </summary>
        public void InitUI()
        {
            if (AnonyMityManager.Instance.isShowAnonyMity(AnonyMityType.JiPaiQi)
                && AnonyMityManager.Instance.isShowAnonyMity(AnonyMityType.KanDiPai))
            {
                this.transform.localScale = Vector3.zero;  //隐藏
                return;
            }

            Transform trans = transform.Find("Panel");
            _content = trans.Find("Content");
            tableBuyItemsInfo = DiscountStoreMgr.Instance.GetTableBuyItemsInfo();

            // No info yet, so the panel hides and requests it, returning before either item is
            // filled.
            if (tableBuyItemsInfo == null)
            {
                ShowPanel(false);
                DiscountStoreMgr.Instance.SendGetTableBuyItemsInfo(SceneType.Table);
                return;
            }

            CardMarker cardMarker = tableBuyItemsInfo.cardMarker;
            ShowBaseCard showBaseCard = tableBuyItemsInfo.showBaseCard;

            if (cardMarker == null && (showBaseCard == null || showBaseCard.productInfo == null))
            {
                ShowPanel(false);
                return;
            }

            // Only tag "init" registers the button clicks. The "update" refreshes change text and
            // icons without stacking handlers.
            CardMarkerItem(cardMarker, "init");
            ShowBaseCardItem(showBaseCard, "init");
            GAHelper.Instance.TrackExchangeShow("pokerrec");
        }


        /// <summary>
        /// Fills itemJPQ, or hides it. The JPQ button opens a YueKaMgr view rather than buying
        /// directly.
        /// </summary>
        void CardMarkerItem(CardMarker cardMarker, string tag = "update")
        {
            Transform trans = _content.Find("itemJPQ");
            if (trans == null)
            {
                return;
            }

            // A missing cardMarker hides the item, as does the anonymity check.
            if (cardMarker == null || AnonyMityManager.Instance.isShowAnonyMity(AnonyMityType.JiPaiQi))
            {
                trans.gameObject.SetActive(false);
                return;
            }
            fakeTableProduct info = cardMarker.productInfo;

            URLRawImage urlRawImage_icon = trans.Find("Icon").GetComponent<URLRawImage>();
            if (cardMarker.countType == 3)
            {
                urlRawImage_icon.ImgUrl = cardMarker.pic;       //3是无限,计牌器兑换牌局数量特殊换成单独的图片
            }
            else
            {
                urlRawImage_icon.ImgUrl = info.pic;
            }

            Transform _countBg = trans.Find("countBg");
            Text _count = trans.Find("countBg/Count").GetComponent<Text>();

            _countBg.gameObject.SetActiveEx(true);
            // A count of zero or below is checked before countType, so even type 3 shows "0".
            // Counts over 999 are capped; for example, 1500 with type 1 shows "999" plus 局.
            if (cardMarker.count <= 0)
            {
                _count.text = "0";
            }
            else if (cardMarker.countType == 1)
            {
                string str = cardMarker.count > 999 ? "999" : cardMarker.count.ToString();
                _count.text = str + "<size=18>局</size>";
            }
            else if (cardMarker.countType == 3)
            {
                string str =  "无限";
                _count.text = str ;
            }
            else
            {
                string str = cardMarker.count > 999 ? "999" : cardMarker.count.ToString();
                _count.text = str + "<size=18>天</size>";  //月卡剩余的是天数
            }


            Transform btnBuy = trans.Find("btnBuy");
            Transform _jia = trans.Find("btnBuy/ImgAdd");

            if (_jia != null)
            {
                _jia.gameObject.SetActiveEx(true);
            }

            if (tag == "init")
            {
                //计牌器打开界面
                GameCommon.RegisterButtonClickEvent(btnBuy, (Button btn) =>
                {
                    OnClickJPQBtn();
                });
            }

            trans.gameObject.SetActiveEx(true);
        }


        /// <summary>
        /// Same count rule as CardMarkerItem without countType: 42 shows "42局" and 1200 shows
        /// "999局".
        /// </summary>
        void ShowBaseCardItem(ShowBaseCard showBaseCard, string tag = "update")
        {
            Transform trans = _content.Find("itemKDP");
            if (trans == null)
            {
                return;
            }

            fakeTableProduct info = showBaseCard?.productInfo;
            if (info == null || AnonyMityManager.Instance.isShowAnonyMity(AnonyMityType.KanDiPai))
            {
                trans.gameObject.SetActive(false);
                return;
            }

            trans.Find("Icon").GetComponent<URLRawImage>().ImgUrl = info.pic;
            Transform _countBg = trans.Find("countBg");
            Text _count = trans.Find("countBg/Count").GetComponent<Text>();

            _countBg.gameObject.SetActive(true);
            if (showBaseCard.count <= 0)
            {
                _count.text = "0";
            }
            else
            {
                string str = showBaseCard.count > 999 ? "999" : showBaseCard.count.ToString();
                _count.text = str + "<size=18>局</size>";
            }

            Transform btnBuy = trans.Find("btnBuy");
            trans.Find("btnBuy/Price").GetComponent<Text>().text = GameCommon.ConvertLongNum2DisplayStrStore(info.cost.count);
            GameObject _goldObj = trans.Find("btnBuy/ImgGold").gameObject;
            GameObject _diamondObj = trans.Find("btnBuy/ImgDiamond").gameObject;
            // The currency icon is chosen by cost item id. Any other id leaves both icons in their
            // previous state.
            if (info.cost.itemId == "user:chip")
            {
                _goldObj.SetActive(true);
                _diamondObj.SetActive(false);
            }
            else if (info.cost.itemId == "item:1311")
            {
                _diamondObj.SetActive(true);
                _goldObj.SetActive(false);
            }

            if (tag == "init")
            {
                // Passing "showBaseCard" makes ProductBuyBtnFunc take its else branch and read the
                // product again at click time, rather than using the info shown here.
                GameCommon.RegisterButtonClickEvent(btnBuy, (Button btn) =>
                {
                    ProductBuyBtnFunc(trans, "showBaseCard");
                });
            }

            trans.gameObject.SetActive(true);
        }


        /// <summary>
        /// 计牌器按钮点击事件
        /// </summary>
        void OnClickJPQBtn()
        {
            YueKaMgr.Instance.TableOpenView();
        }


        /// <summary>
        /// 商城的购买按钮事件
        /// </summary>
        /// <param name="item"></param>
        /// <param name="itemTag"></param>
        void ProductBuyBtnFunc(Transform item, string itemTag)
        {
            if (item == null)
            {
                return;
            }

            // Re-reading the info at click time makes the balance check use the current cost.
            tableBuyItemsInfo = DiscountStoreMgr.Instance.GetTableBuyItemsInfo();
            CardMarker _cardMarker = tableBuyItemsInfo.cardMarker;
            ShowBaseCard _showBaseCard = tableBuyItemsInfo.showBaseCard;

            fakeTableProduct _product = null;
            if (itemTag == "cardMarker")
            {
                _product = _cardMarker.productInfo;
            }
            else
            {
                _product = _showBaseCard.productInfo;
            }

            // A balance equal to the cost passes, since both checks use <.
            if (_product.cost.itemId == "user:chip")
            {
                if (UserData.Instance.chip < _product.cost.count)
                {
                    GameCommon.ShowTips("您的金币不足，记得前往补充哦！");
                    return;
                }
            }
            else if (_product.cost.itemId == "item:1311")
            {
                // On a diamond shortfall, the two fan-match tables only show a tip. Elsewhere, a
                // pay-method query is sent with the cost and current balance instead of buying.
                if (UserData.Instance.diamond < _product.cost.count)
                {
                    if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableJD_FansMatch>() || MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableJD_FansMatch310>())
                    {
                        GameCommon.ShowTips("钻石不足");
                        return;
                    }
                    string contextJson = StoreMgr.Instance.GetExchangeProductInfoStr(_product.buy_type, _product.id, _product.name, _product.price, _product.pic, "", "1");
                    StoreMgr.Instance.SendReqStoreQueryPayMethod(_product.cost.count, UserData.Instance.diamond, UserData.Instance.isFullPay, "shop", contextJson);
                    return;
                }
            }

            // Reached when the balance covers the cost, or when the cost item is neither currency,
            // in which case no balance check is made.
            StoreMgr.Instance.BuyProduct(_product.buy_type, _product.id, _product.cost.count.ToString(), _product.name, "1", "", SKProductType.XYNormal);

        }

        public void ShowPanel(bool show)
        {
            gameObject.SetActive(show);
        }

        /// <summary>
        /// Reports activeSelf, so it is false after ShowPanel(false) but true when InitUI hid the
        /// panel by scaling.
        /// </summary>
        public bool IsPanelShow()
        {
            return gameObject.activeSelf;
        }
    }
}
