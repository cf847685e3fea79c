/*
 * Shows the details of one exchange-shop product and handles the click that confirms the exchange.
 * initView finds the child widgets by fixed paths and wires the two buttons. OnEnable refills
 * every widget from the product held by ExshopProductInfoMgr each time the window is shown, and
 * stores it in vo, which ConfirmExchange reads later. Confirming opens an address step when the
 * user holds enough of the cost item. Otherwise it shows a tip whose action starts another round
 * in whichever game table window is open.
 */
using System;
using LitJson;
using DDZ.Bridge;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;
using UniFramework.Machine;
using DG.Tweening;
using DDZ.UI;

namespace DDZ.UI
{
    // 无表的页面没有逻辑层，这是不被推荐的做法
    public class UIExshopProductInfoView : UIAniBaseView
    {
        private GameObject picGO;
        private Button confirmBtn, closeBtn;
        private Text productNameTxt, productDescTxt, userHasCountTxt;
        private Transform costTypeUserTrans;
        private Text productCostCountTxt;
        private Transform costTypeShowTrans;
        private Image pic_local;
        private Transform pic_www;
        private ExchangeItemVo vo;

        public override void initView()
        {
            base.initView();
            // The paths are fixed, so renaming or moving a node in the prefab makes Find return
            // null and the GetComponent call that follows throw.
            confirmBtn = transform.Find("ContentRoot/content/confirm").GetComponent<Button>();
            closeBtn = transform.Find("ContentRoot/bg/UIWindowMiddleBg/bg/btn_close").GetComponent<Button>();
            picGO = transform.Find("ContentRoot/content/productShow").gameObject;
            pic_local = transform.Find("ContentRoot/content/productShow/Img").GetComponent<Image>();
            pic_www = transform.Find("ContentRoot/content/productShow/wwwImg");
            productNameTxt = transform.Find("ContentRoot/content/productName").GetComponent<Text>();
            productDescTxt = transform.Find("ContentRoot/content/productDesc").GetComponent<Text>();
            userHasCountTxt = transform.Find("ContentRoot/content/exHasCount/count").GetComponent<Text>();
            productCostCountTxt = transform.Find("ContentRoot/content/confirm/count").GetComponent<Text>();
            costTypeUserTrans = transform.Find("ContentRoot/content/exHasCount/costType");
            costTypeShowTrans = transform.Find("ContentRoot/content/confirm/count/costType");
            confirmBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                ConfirmExchange();
            });
            closeBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_close");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIExshopProductInfoView>();
            });
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // The product is read again on every enable rather than once in initView, so reopening
            // the window for another product shows that product's data.
            vo = Singleton<ExshopProductInfoMgr>.Instance.data;
            // The same cost item id drives both icon groups, so the icon next to the price and the
            // icon next to the user's balance always match.
            SwitchShowBuyType(costTypeShowTrans, vo.cost.itemId);//物品类型
            SwitchShowBuyType(costTypeUserTrans, vo.cost.itemId);//物品类型
            productNameTxt.text = vo.displayName;//商品名称
            productDescTxt.text = vo.desc;//商品描述
            //用户当前拥有的兑换券
            int _hasCount = -1;
            // _hasCount starts at -1 as a "not found" mark. The card list is searched first, and
            // the food list only while the mark is still -1. If the exchangeId is in neither list,
            // the balance text shows "-1".
            DataCenter.listForeach("model.store.exchange.cards.products", (id_, elementJsonData_) =>
            {
                if (elementJsonData_.getStringOn("exchangeId") == vo.exchangeId)
                {
                    _hasCount = elementJsonData_.getIntOn("cost.hasCount");
                    return true;
                }
                return false;
            });
            if (_hasCount == -1)
            {
                DataCenter.listForeach("model.store.exchange.food.products", (id_, elementJsonData_) =>
                {
                    if (elementJsonData_.getStringOn("exchangeId") == vo.exchangeId)
                    {
                        _hasCount = elementJsonData_.getIntOn("cost.hasCount");
                        return true;
                    }
                    return false;
                });
            }
            userHasCountTxt.text = $"{_hasCount}";
            //消耗
            productCostCountTxt.text = GameCommon.ConvertLongNum2DisplayStrStore(vo.cost.count);
            // This passes the manager's data again; it is the same value read into vo at the start
            // of OnEnable.
            LoadItemPicFromLocalOrWeb(picGO, Singleton<ExshopProductInfoMgr>.Instance.data);
        }

        /// <summary>
        /// 物品图片的显示
        /// </summary>
        /// <param name="picGo"></param>
        /// <param name="exData"></param>
        private void LoadItemPicFromLocalOrWeb(GameObject picGo, ExchangeItemVo exData)
        {
            // The local picture is keyed by the exchangeId as text. An empty returned path means
            // there is no local asset, and the else branch goes straight to the web image.
            string localPath = MonoSingleton<PlayerConfigDataMgr>.Instance.GetLocalPicPath(exData.exchangeId.ToString(), 1);
            Vector3 localScaleV3 = Vector3.one;
            if ((localPath != ""))
            {
                // The callback runs after the async load, possibly once the view is gone. Unity's
                // overloaded == makes a destroyed picGo compare equal to null, so the callback
                // does nothing then.
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(localPath, typeof(Sprite), delegate (UnityEngine.Object imgSp)
                {
                    if (picGo != null)
                    {
                        // Exactly one of pic_local and pic_www is left active. On a load that
                        // returns null, this falls back to the same web-image setup as the
                        // empty-path branch.
                        if (imgSp != null)
                        {
                            pic_local.sprite = (Sprite)imgSp;
                            pic_local.SetNativeSize();
                            pic_local.transform.localScale = localScaleV3;
                            pic_local.gameObject.SetActive(true);
                            pic_www.gameObject.SetActive(false);
                        }
                        else
                        {
                            Debug.LogWarning("There is no local pic for itemId=" + exData.exchangeId + ", path=" + localPath);
                            // NativeSize lets the downloaded image set its own size, and the scale
                            // is reset to one so a scale left from an earlier product does not
                            // carry over.
                            pic_www.GetComponent<URLRawImage>().imgSizeType = ImageSizeType.NativeSize;
                            pic_www.GetComponent<URLRawImage>().ImgUrl = exData.pic;
                            pic_www.transform.localScale = localScaleV3;
                            pic_local.gameObject.SetActive(false);
                            pic_www.gameObject.SetActive(true);
                        }
                    }
                },true);
            }
            else
            {
                Debug.LogWarning("There is no local pic for itemId=" + exData.exchangeId + ", path=" + localPath);
                pic_www.GetComponent<URLRawImage>().imgSizeType = ImageSizeType.NativeSize;
                pic_www.GetComponent<URLRawImage>().ImgUrl = exData.pic;
                pic_www.transform.localScale = localScaleV3;
                pic_local.gameObject.SetActive(false);
                pic_www.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// 兑奖（点击确认）
        /// </summary>
        private void ConfirmExchange()
        {
            // isEnough comes with the product data; the view does not compare the user's balance
            // against cost.count itself.
            if (vo.cost.isEnough == true)
            {
                // When an address record is already saved, the quick window is given that record.
                // Without one, the full address window opens instead.
                if (MonoSingleton<ExchangeStoreMgr>.Instance.exchangeAllData.shippingAddressRecord != null)
                {
                    Singleton<QuickExchangeAddrMgr>.Instance.ShowQuickExchangeView(MonoSingleton<ExchangeStoreMgr>.Instance.exchangeAllData.shippingAddressRecord);
                }
                else
                {
                    // exchangeId must be a numeric string here, because int.Parse throws a
                    // FormatException otherwise.
                    Singleton<ExchangeInfoMgr>.Instance.ShowDetailAddressExchangeWindowFromStore(int.Parse(vo.exchangeId), vo.displayName);
                }
            }
            else
            {
                // Of the three callbacks, only the middle one does anything. It logs an analytics
                // event and then chooses a restart path from the windows that are open.
                MonoSingleton<UINoticeTip>.Instance.ShowTwoButtonTip("提 示", "您的兑奖道具不足，是否前往获取？", "取消", "前往", () =>
                {
                }, () =>
                {
                    MonoSingleton<GAManager>.Instance.track("ClickExchangeTipGetPieceButton");
                    // When the store window is open, a quick start is used. Otherwise the table
                    // windows are checked in a fixed order (JD, Run, TDLZ, Erdou, Normal4,
                    // BigBang) and only the first open one acts. If none is open, the click does
                    // nothing more.
                    if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIStoreView>())
                    {
                        QuickStartLogicCtrl.Instance.QuickStartBtnFunction();
                    }
                    else
                    {
                        if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableJD>())
                        {
                            if (CanContinue())
                            {
                                // For the JD table, the continue request is sent only after
                                // CanContinue has closed the settlement windows and sent its
                                // events.
                                TableMsgSender.Instance.SendReqContinueStart(false);
                            }
                        }


                        else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableRun>())
                        {
                            // Each table mode closes its own settlement window if it is showing,
                            // then starts the game and shows the match tip. The other table
                            // branches below repeat this with their own managers and windows.
                            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIJiesuanPDK>())
                            {
                                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanPDK>();
                            }
                            MonoSingleton<PaodekuaiManager>.Instance.StartGame();
                            EventCenter.Instance.SendEvent(EEventType.StartMatchTips);
                            EventCenter.Instance.SendEvent(EEventType.HideGameProcessTip);
                        }


                        else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableTDLZ>())
                        {
                            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIJiesuanTDLZ>())
                            {
                                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanTDLZ>();
                            }
                            MonoSingleton<TiandilaiziManager>.Instance.StartGame();
                            EventCenter.Instance.SendEvent(EEventType.StartMatchTips);
                            EventCenter.Instance.SendEvent(EEventType.HideGameProcessTip);
                        }
                        
                        else if( MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableErdou>())
                        {
                            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIJiesuanErDou>())
                            {
                                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanErDou>();
                            }
                            MonoSingleton<ErDouManager>.Instance.StartGame();
                            EventCenter.Instance.SendEvent(EEventType.StartMatchTips);
                            EventCenter.Instance.SendEvent(EEventType.HideGameProcessTip);
                        }
                        else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableNormal4>())
                        {
                            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIJiesuanNormal4>())
                            {
                                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanNormal4>();
                            }
                            MonoSingleton<Normal4Manager>.Instance.StartGame();
                            EventCenter.Instance.SendEvent(EEventType.StartMatchTips);
                            EventCenter.Instance.SendEvent(EEventType.HideGameProcessTip);
                        }
                        else if(MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableBigBang>())
                        {
                            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIJiesuanBigbang>())
                            {
                                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanBigbang>();
                            }
                            MonoSingleton<DDZBigBangManager>.Instance.StartGame();
                            EventCenter.Instance.SendEvent(EEventType.StartMatchTips);
                            EventCenter.Instance.SendEvent(EEventType.HideGameProcessTip);
                        }
                    }
                },
                () =>
                {
                }, true);
            }
        }

        /// <summary>
        /// 按物品类型切换兑换消耗
        /// </summary>
        /// <param name="costShow"></param>
        /// <param name="itemId"></param>
        private void SwitchShowBuyType(Transform costShow, string itemId)
        {
            // Maps a cost item id to the name of the child icon under costShow. An unknown id
            // leaves the name empty, which hides every child that has a non-empty name.
            string _shortName = "";
            switch (itemId)
            {
                case "item:10602":
                    _shortName = "mi";
                    break;
                case "item:10603":
                    _shortName = "fen";
                    break;
                case "item:10608"://游
                    _shortName = "you";
                    break;
                case "item:10609"://加
                    _shortName = "jd";
                    break;
                case "item:10610"://奶
                    _shortName = "nai";
                    break;
                case "item:10611"://福
                    _shortName = "hf";
                    break;
                case "item:10604"://量
                    _shortName = "liang";
                    break;
                case "user:coupon"://福卡
                    _shortName = "fuka";
                    break;
                default:
                    _shortName = "";
                    break;
            }
            // Every child is set on each call, so the icon from a previously shown product is
            // switched off. Any child whose name equals the short name is switched on.
            for (int i = 0; i < costShow.childCount; i++)
            {
                if (costShow.GetChild(i).name == _shortName)
                {
                    costShow.GetChild(i).gameObject.SetActive(true);
                }
                else
                {
                    costShow.GetChild(i).gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// 立即开始游戏
        /// </summary>
        private bool CanContinue()
        {
            // Sends the scene-switch event, closes any open JD, Normal4 or BigBang settlement
            // window, then sends the reconnect event with argument 1 and hides the process tip. It
            // returns true in every case.
            EventCenter.Instance.SendEvent(EEventType.SwitchGameScene);
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIJiesuanJD>())
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanJD>();
            }
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIJiesuanNormal4>())
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanNormal4>();
            }
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIJiesuanBigbang>())
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanBigbang>();
            }
            EventCenter.Instance.SendEvent(EEventType.ReconnectHttp, 1);
            EventCenter.Instance.SendEvent(EEventType.HideGameProcessTip);
            return true;
        }
    }
}
