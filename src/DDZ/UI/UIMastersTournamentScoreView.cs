/*
 * Shows a two-tab shop window for tournament score products: one list is bought at a cash price
 * and the other with diamonds. initView caches child objects and wires the close and tab buttons.
 * After AniFinsh, the UpdateUIData coroutine loads an item prefab once and builds one row per
 * product, one frame at a time. A store-update event later runs RefreshItems, which rewrites the
 * rows already built, matched by index. Payment results and product-delivery messages both ask
 * MastersTournamentMgr to send the store data again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// Rows are kept in directItems and additionItems in the same order as the product lists, so
    /// row i always pairs with product i. RefreshItems depends on that order.
    /// </summary>
    public class UIMastersTournamentScoreView : UIAniBaseView
    {
        /// <summary>
        /// 弹窗
        /// </summary>
        private GameObject mask = null;

        /// <summary>
        /// 内容界面
        /// </summary>
        private GameObject contentRoot = null;

        /// <summary>
        /// 返回按钮
        /// </summary>
        private Button btnClose;

         /// <summary>
        /// 选项卡
        /// </summary>
        private Transform tab;

        /// <summary>
        /// 积分领取
        /// </summary>
        private Button btnGet;
        /// <summary>
        /// Highlight for the get tab. It is switched together with btnSelectedBonus, so after
        /// either tab handler runs exactly one tab looks selected.
        /// </summary>
        private GameObject btnSelectedGet;
        private GameObject btnRedPointGet;

        /// <summary>
        /// 积分加成
        /// </summary>
        private Button btnBonus;
        private GameObject btnSelectedBonus;
        private GameObject btnRedPointBonus;

        /// <summary>
        /// Each scroll view holds one product list, and the tab handlers keep exactly one of the
        /// two active. Rows are parented under the Viewport/Content child.
        /// </summary>
        private GameObject getScrollView;
        private GameObject getScrollViewContent;

        private GameObject bonusScrollView;
        private GameObject bonusScrollViewContent;

        /// <summary>
        /// Loaded into itemObj once per view instance. Both lists build their rows from this same
        /// prefab and choose which of its two price labels to show.
        /// </summary>
        private string itemPrefabPath = "UI/Prefabs/View/mastersTournament/itemProduct.prefab";
        private Object itemObj;

        /// <summary>
        /// Replaced by new lists on each UpdateUIData run and null until the first build;
        /// RefreshItems checks for that null.
        /// </summary>
        private List<GameObject> directItems;
        private List<GameObject> additionItems;

        /// <summary>
        /// Store snapshot from MastersTournamentMgr, replaced in AniFinsh and at the start of each
        /// RefreshItems.
        /// </summary>
        private ScoreboardActivityScoreUpStore scoreboardActivityScoreUpStore;

        /// <summary>
        /// Set by the delivery message handler. SdkPayResultHandler re-requests the store only
        /// while it is true.
        /// </summary>
        bool prodDelivery = false;

        /// <summary>
        /// Looks up every child by a fixed path, so a renamed node makes Find return null and the
        /// following GetComponent or .gameObject throws. Only the get tab click plays its sound
        /// here; the bonus handler plays its own.
        /// </summary>
        public override void initView()
        {
            base.initView();

            this.contentRoot = this.transform.Find("ContentRoot").gameObject;

            btnClose = this.contentRoot.transform.Find("UIWindowBigBg/bg/btn_close").GetComponent<Button>();
            // The window closes only in the sound callback, after the close effect has played.
            btnClose.onClick.AddListener(() => SoundMgr.Instance.PlayVoiceWithCallback("effect_btn_close", () =>
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIMastersTournamentScoreView>();
            }));

            this.tab = this.contentRoot.transform.Find("tab");
            this.btnGet = this.tab.Find("btn_get").GetComponent<Button>();
            this.btnSelectedGet = this.tab.Find("btn_get/selected").gameObject;
            this.btnRedPointGet = this.tab.Find("btn_get/redpoint").gameObject;
            this.btnBonus = this.tab.Find("btn_bonus").GetComponent<Button>();
            this.btnSelectedBonus = this.tab.Find("btn_bonus/selected").gameObject;
            this.btnRedPointBonus = this.tab.Find("btn_bonus/redpoint").gameObject;

            this.getScrollView = this.contentRoot.transform.Find("getScrollView").gameObject;
            this.getScrollViewContent = this.getScrollView.transform.Find("Viewport/Content").gameObject;

            this.bonusScrollView = this.contentRoot.transform.Find("bonusScrollView").gameObject;
            this.bonusScrollViewContent = this.bonusScrollView.transform.Find("Viewport/Content").gameObject;

            this.btnGet.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                BtnGetOnClick();     
            });

            this.btnBonus.onClick.AddListener(() =>
            {
                BtnBonusOnClick();
            });
        }

        protected override void OnEnable()
        {
            base.OnEnable();

        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }

        /// <summary>
        /// These registrations must mirror OnRemoveListener exactly, with the same keys and the
        /// same method groups, or the handlers outlive the window. Both delivery message names go
        /// to one handler.
        /// </summary>
        public override void OnAddListener()
        {
            EventCenter.Instance.Register(UIEventType.UI_SCOREBOARD_ACTIVITY_UPDATE_SCORE_UP_STORE, RefreshItems);
            EventCenter.Instance.Register(1303, SdkPayResultHandler);

            QMsgService.Instance.RegisterMsg("prod_delivery", this.ProdDeliveryMsgRspHandler);
            QMsgService.Instance.RegisterMsg("prod_delivery5", this.ProdDeliveryMsgRspHandler);
        }

        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_SCOREBOARD_ACTIVITY_UPDATE_SCORE_UP_STORE, RefreshItems);
            EventCenter.Instance.Unregister(1303, SdkPayResultHandler);

            QMsgService.Instance.UnregisterMsg("prod_delivery", this.ProdDeliveryMsgRspHandler);
            QMsgService.Instance.UnregisterMsg("prod_delivery5", this.ProdDeliveryMsgRspHandler);
        }

        /// <summary>
        /// Store data is read before the coroutine starts because UpdateItemDataDirect and
        /// UpdateItemDataAddition use it without a null check.
        /// </summary>
        protected override void AniFinsh()
        {
            scoreboardActivityScoreUpStore = MonoSingleton<MastersTournamentMgr>.Instance.GetScoreboardActivityScoreUpStore();
            this.StartCoroutine(UpdateUIData());
        }


        /// <summary>
        /// Order matters here. The prefab must be in itemObj before either list creates rows, and
        /// the loading overlay closes only after both lists are built plus one extra frame.
        /// Yielding on CoLoadAsync waits for the load, and the callback stores the result, so later
        /// runs on the same instance skip the load.
        /// </summary>
        protected IEnumerator UpdateUIData()
        {
            if (itemObj == null)
            {
                yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(itemPrefabPath, typeof(GameObject), (obj) =>
                {
                    itemObj = obj;
                });
            }

            yield return UpdateItemDataDirect();
            yield return UpdateItemDataAddition();

            // (0, 1) places the view at its top-left, so the direct list starts scrolled to the
            // top.
            getScrollView.GetComponent<ScrollRect>().normalizedPosition = new Vector2(0, 1);

            yield return 0;

            MonoSingleton<UILoadingView>.Instance.CloseLoading();
        }

        /// <summary>
        /// 积分领取
        /// </summary>
        /// <returns></returns>
        private IEnumerator UpdateItemDataDirect()
        {
            // Builds one row per cash-priced product and yields a frame after each, so ten
            // products take ten frames. An empty product list builds no rows and leaves
            // directItems empty.
            List<ScoreDirectProductInfo> onProductInfos = scoreboardActivityScoreUpStore.scoreDirect.productInfos;
            int count = onProductInfos.Count;
            Transform parent = this.getScrollViewContent.transform;

            this.directItems = new List<GameObject>();

            for (int i = 0; i < count; i++)
            {
                // Declared inside the loop so each click lambda captures its own product, not the
                // last one in the list.
                ScoreDirectProductInfo productInfo = onProductInfos[i];
                var item = Object.Instantiate(itemObj, parent) as GameObject;

                item.transform.Find("btn_icon/pic").GetComponent<URLRawImage>().ImgUrl = productInfo.pic;
                item.transform.Find("name").GetComponent<Text>().text = productInfo.name;

                Transform bg_tips = item.transform.Find("bg_tips");

                // The tip bubble is hidden only for null; an empty string still shows an empty
                // bubble.
                bg_tips.gameObject.SetActive(productInfo.additionDesc != null);
                if (productInfo.additionDesc != null)
                {
                    bg_tips.Find("txt_tips").GetComponent<Text>().text = productInfo.additionDesc;
                }

                // The prefab has two price labels. Direct rows show rmb_price with the cash price
                // string and hide the diamond label.
                item.transform.Find("btn_action/price").GetComponent<Text>().gameObject.SetActive(false);
                Text priceTxt = item.transform.Find("btn_action/rmb_price").GetComponent<Text>();
                priceTxt.gameObject.SetActive(true);

                priceTxt.text = productInfo.price;


                Button btnAction = item.transform.Find("btn_action").GetComponent<Button>();
                btnAction.onClick.RemoveAllListeners();
                btnAction.onClick.AddListener(() =>
                {
                    SoundMgr.Instance.PlayVoice("btn_click_positive");
                    
                    // The price string is passed as stored, with no parsing, unlike the diamond
                    // rows.
                    MonoSingleton<StoreMgr>.Instance.BuyProduct(productInfo.buy_type, productInfo.id, productInfo.price, productInfo.name, "1", "", SKProductType.XYNormal);
                    
                });

                directItems.Add(item);

                yield return 0;
            }
        }

        /// <summary>
        /// 积分加成
        /// </summary>
        /// <returns></returns>
        private IEnumerator UpdateItemDataAddition()
        {
            // Same build pattern as the direct list, one row per frame, but prices are in diamonds
            // and the icon can open a detail view.
            List<ScoreAdditionProductInfo> onProductInfos = scoreboardActivityScoreUpStore.scoreAddition.productInfos;
            int count = onProductInfos.Count;
            Transform parent = this.bonusScrollViewContent.transform;

            this.additionItems = new List<GameObject>();

            for (int i = 0; i < count; i++)
            {
                ScoreAdditionProductInfo productInfo = onProductInfos[i];
                var item = Object.Instantiate(itemObj, parent) as GameObject;


                List<ContentItem> contentItems = productInfo.contentItems;
                // Only the first content item feeds the detail view. Products with no content
                // items get no icon listener.
                if (contentItems.Count > 0)
                {
                    Button btn_icon = item.transform.Find("btn_icon").GetComponent<Button>();
                    btn_icon.onClick.RemoveAllListeners();
                    btn_icon.onClick.AddListener(() =>
                    {
                        SoundMgr.Instance.PlayVoice("btn_click_positive");

                        BagListTabItem bagInfo = new BagListTabItem();
                        bagInfo.name = contentItems[0].name;
                        bagInfo.desc = contentItems[0].desc;
                        bagInfo.pic = contentItems[0].pic;
                        bagInfo.count = contentItems[0].hasCount;

                        Singleton<DetailInfoMgr>.Instance.ShowDetailInfoView(bagInfo);
    
                    });
                }

                item.transform.Find("btn_icon/pic").GetComponent<URLRawImage>().ImgUrl = productInfo.pic;
                item.transform.Find("name").GetComponent<Text>().text = productInfo.name;

                Transform bg_tips = item.transform.Find("bg_tips");

                bg_tips.gameObject.SetActive(productInfo.additionDesc != null);
                if (productInfo.additionDesc != null)
                {
                    bg_tips.Find("txt_tips").GetComponent<Text>().text = productInfo.additionDesc;
                }

                // Reverse of the direct rows: the cash label is hidden and the diamond label shows
                // price_diamond.
                item.transform.Find("btn_action/rmb_price").GetComponent<Text>().gameObject.SetActive(false);
                Text priceTxt = item.transform.Find("btn_action/price").GetComponent<Text>();
                priceTxt.gameObject.SetActive(true);
                priceTxt.text = productInfo.price_diamond;

                Button btnAction = item.transform.Find("btn_action").GetComponent<Button>();
                btnAction.onClick.RemoveAllListeners();
                btnAction.onClick.AddListener(() =>
                {
                    SoundMgr.Instance.PlayVoice("btn_click_positive");
                    // price_diamond is parsed at click time, so a non-integer string makes
                    // int.Parse throw inside the handler. Example: with 50 diamonds and a price of
                    // "80", 50 < 80, so the tip appears instead of a purchase. Confirming the tip
                    // runs BtnGetOnClick, which switches to the direct tab; cancel and close do
                    // nothing.
                    if (UserData.Instance.diamond < int.Parse(productInfo.price_diamond))
                    {
                        string tips =  "钻石不足，是否立即购买？";
                        MonoSingleton<UINoticeTip>.Instance.ShowTwoButtonTip("提 示", tips, "取消", "确定", () =>
                        {
                            // 点击取消后逻辑
                        }, () =>
                        {
                            // 点击确认后逻辑
                            BtnGetOnClick();
                        }, () =>
                        {
                            // 右上角 x 关闭按钮
                        });
                    }
                    else{
                        MonoSingleton<StoreMgr>.Instance.BuyProduct(productInfo.buy_type, productInfo.id, productInfo.price_diamond, productInfo.name, "1", "", SKProductType.XYNormal);
                    }
                        
                });

                additionItems.Add(item);

                yield return 0;
            }
        }


        /// <summary>
        /// Selects the direct tab by showing its highlight and scroll view and hiding the bonus
        /// ones. It plays no sound, so each caller plays its own.
        /// </summary>
        private void BtnGetOnClick()
        {
            btnSelectedGet.SetActive(true);
            btnSelectedBonus.SetActive(false);

            getScrollView.SetActive(true);
            bonusScrollView.SetActive(false);
        }


        /// <summary>
        /// Mirror of BtnGetOnClick for the bonus tab, except that it plays the click sound itself.
        /// </summary>
        private void BtnBonusOnClick()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");

            btnSelectedGet.SetActive(false);
            btnSelectedBonus.SetActive(true);

            getScrollView.SetActive(false);
            bonusScrollView.SetActive(true);
        }

 

        /// <summary>
        /// Re-reads the store and rewrites the existing rows in place, matched by index. It never
        /// creates or destroys rows, so products beyond the number of built rows are skipped. If it
        /// runs before the first build, the null checks skip everything. Example: with 3 products
        /// and 2 rows, only rows 0 and 1 are updated. Which price label is visible stays as the
        /// build set it.
        /// </summary>
        private void RefreshItems()
        {
            scoreboardActivityScoreUpStore = MonoSingleton<MastersTournamentMgr>.Instance.GetScoreboardActivityScoreUpStore();

            List<ScoreDirectProductInfo> onScoreDirectInfos = scoreboardActivityScoreUpStore.scoreDirect.productInfos;
            int onDirectcount = onScoreDirectInfos.Count;

            for (int i = 0; i < onDirectcount; i++)
            {
                ScoreDirectProductInfo directProductInfo = onScoreDirectInfos[i];
                if (directItems != null && i < directItems.Count && directItems[i] != null)
                {
                    var item = directItems[i];

                    item.transform.Find("btn_icon/pic").GetComponent<URLRawImage>().ImgUrl = directProductInfo.pic;
                    item.transform.Find("name").GetComponent<Text>().text = directProductInfo.name;

                    Transform bg_tips = item.transform.Find("bg_tips");

                    bg_tips.gameObject.SetActive(directProductInfo.additionDesc != null);
                    if (directProductInfo.additionDesc != null)
                    {
                        bg_tips.Find("txt_tips").GetComponent<Text>().text = directProductInfo.additionDesc;
                    }

                    Text priceTxt = item.transform.Find("btn_action/rmb_price").GetComponent<Text>();


                    priceTxt.GetComponent<Text>().text =  directProductInfo.price;
                    Button btnAction = item.transform.Find("btn_action").GetComponent<Button>();
                    // Listeners are cleared before rebinding so that, after any number of
                    // refreshes, one click makes one purchase with the latest product data.
                    btnAction.onClick.RemoveAllListeners();
                    btnAction.onClick.AddListener(() =>
                    {
                        SoundMgr.Instance.PlayVoice("btn_click_positive");
                        
                        MonoSingleton<StoreMgr>.Instance.BuyProduct(directProductInfo.buy_type, directProductInfo.id, directProductInfo.price, directProductInfo.name, "1", "", SKProductType.XYNormal);
                    });
                }
            }


             List<ScoreAdditionProductInfo> onScoreAdditionInfos = scoreboardActivityScoreUpStore.scoreAddition.productInfos;
            int onAdditioncount = onScoreAdditionInfos.Count;

            for (int i = 0; i < onAdditioncount; i++)
            {
                ScoreAdditionProductInfo additionProductInfo = onScoreAdditionInfos[i];
                // Same index guard as the direct loop, so a product with no matching row is
                // skipped.
                if (additionItems != null && i < additionItems.Count && additionItems[i] != null)
                {
                    var item = additionItems[i];
                 
                    List<ContentItem> contentItems = additionProductInfo.contentItems;
                    // Rebinding happens only when content exists, so a product that now has no
                    // content items keeps the icon listener from the earlier build or refresh.
                    if (contentItems.Count > 0)
                    {
                        Button btn_icon = item.transform.Find("btn_icon").GetComponent<Button>();
                        btn_icon.onClick.RemoveAllListeners();
                        btn_icon.onClick.AddListener(() =>
                        {
                            SoundMgr.Instance.PlayVoice("btn_click_positive");

                            BagListTabItem bagInfo = new BagListTabItem();
                            bagInfo.name = contentItems[0].name;
                            bagInfo.desc = contentItems[0].desc;
                            bagInfo.pic = contentItems[0].pic;
                            bagInfo.count = contentItems[0].hasCount;

                            Singleton<DetailInfoMgr>.Instance.ShowDetailInfoView(bagInfo);
        
                        });
                    }

               
                    item.transform.Find("btn_icon/pic").GetComponent<URLRawImage>().ImgUrl = additionProductInfo.pic;
                    item.transform.Find("name").GetComponent<Text>().text = additionProductInfo.name;

                    Transform bg_tips = item.transform.Find("bg_tips");

                    bg_tips.gameObject.SetActive(additionProductInfo.additionDesc != null);
                    if (additionProductInfo.additionDesc != null)
                    {
                        bg_tips.Find("txt_tips").GetComponent<Text>().text = additionProductInfo.additionDesc;
                    }

                    Text priceTxt = item.transform.Find("btn_action/price").GetComponent<Text>();
                    priceTxt.GetComponent<Text>().text =  additionProductInfo.price_diamond;

                    Button btnAction = item.transform.Find("btn_action").GetComponent<Button>();
                    btnAction.onClick.RemoveAllListeners();
                    btnAction.onClick.AddListener(() =>
                    {
                        SoundMgr.Instance.PlayVoice("btn_click_positive");

                        // Same diamond check as in the build. Confirming the tip switches to the
                        // direct tab rather than buying.
                        if (UserData.Instance.diamond < int.Parse(additionProductInfo.price_diamond))
                        {
                            string tips =  "钻石不足，是否立即购买？";
                            MonoSingleton<UINoticeTip>.Instance.ShowTwoButtonTip("提 示", tips, "取消", "确定", () =>
                            {
                                // 点击取消后逻辑
                            }, () =>
                            {
                                // 点击确认后逻辑
                                BtnGetOnClick();
                            }, () =>
                            {
                                // 右上角 x 关闭按钮
                            });
                        }
                        else
                        {
                            MonoSingleton<StoreMgr>.Instance.BuyProduct(additionProductInfo.buy_type, additionProductInfo.id, additionProductInfo.price_diamond, additionProductInfo.name, "1", "", SKProductType.XYNormal);
                        
                        }
                    });
                }
            }
        }


        /// <summary>
        /// Sets prodDelivery so that a later successful payment result also triggers a store
        /// request.
        /// </summary>
        protected void ProdDeliveryMsgRspHandler(TMsgBody netpackage)
        {
            prodDelivery = true;

            QDebug.Log($"UIMastersTournamentScoreView ProdDeliveryMsgRspHandler------>in! prodDelivery={prodDelivery}");
            MonoSingleton<MastersTournamentMgr>.Instance.SendMsgScoreBoardActivityScoreUpStore();    //刷新game_main返回的时有数据不对，主动发此消息获取商品信息防止出现支付成功，商品信息未发放的问题
        }

        /// <summary>
        /// param is expected as code#detail. Element 0 must parse as an int and element 1 must
        /// exist, because both are read unconditionally. Example: "0#ok" gives code 0, and the
        /// store is re-requested only if a delivery message has already set prodDelivery; otherwise
        /// a success result does nothing here.
        /// </summary>
        protected void SdkPayResultHandler(string param)
        {
            string[] arrStr = param.Split('#');
            int code = int.Parse(arrStr[0]);

             QDebug.Log($"SdkPayResultHandler------>in! prodDelivery={prodDelivery}");
            QDebug.Log($"SdkPayResultHandler------>in! code={code} result1={arrStr[1]}");
            if (code == 0 && prodDelivery)
            {
                 MonoSingleton<MastersTournamentMgr>.Instance.SendMsgScoreBoardActivityScoreUpStore();    //刷新game_main返回的时有数据不对，主动发此消息获取商品信息防止出现支付成功，商品信息未发放的问题
            }
        }
      
    }
}
