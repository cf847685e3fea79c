/*
 * Shows a goods detail window with fixed detail, price and purchase-limit texts and a horizontal
 * list of entries built from a prefab. Each OnEnable refills the texts and starts a coroutine that
 * loads the entry prefab the first time, clears the list, adds itemCount entries and loads a
 * picture for each. The buy button adds one more entry to the same list. Both paths then scroll
 * the list back to its left edge a frame later. The prefab cached in itemGoodObj is shared by the
 * refill coroutine and the buy handler.
 */
using UnityEngine;
using UnityEngine.UI;
using QFramework;
using System.Collections;
using System.Collections.Generic;
using System;

namespace DDZ.UI {
    [UIRes("UI/Prefabs/View/storeWindows/UIGoodsDetailInfo.prefab", false, UILayerNames.TopLayerName, false)]
    public class UIGoodsDetailInfo : UIAniBaseView
    {
        private Button _btn_close;
        private Text _text_detail;
        private GameObject _scrollview;
        private GameObject _scrollview_content;
        private Button _btn_buy;
        private Text _text_price;
        private Text _text_counttip;
        /// <summary>
        /// Entry prefab, loaded once by UpdateUIItemData and reused by later opens and by
        /// onClickBuy.
        /// </summary>
        private UnityEngine.Object itemGoodObj = null;
        private string itemGoodObjPath = "UI/Prefabs/View/storeWindows/item_good.prefab";
        //模拟一组数据
        private int itemCount = 2;
        

        public override void initView()
        {
            base.initView();

            _btn_close = transform.Find("ContentRoot/MainWindow/UIWindowMiddleBg/bg/btn_close").GetComponent<Button>();
            _scrollview = transform.Find("ContentRoot/MainWindow/ScrollView").gameObject;
            _scrollview_content = _scrollview.transform.Find("Viewport/Content").gameObject;
            _text_detail = transform.Find("ContentRoot/MainWindow/TextDetail").GetComponent<Text>();
            _btn_buy = transform.Find("ContentRoot/MainWindow/BuyProducts").GetComponent<Button>();
            _text_price = transform.Find("ContentRoot/MainWindow/BuyProducts/Price").GetComponent<Text>();
            _text_counttip = transform.Find("ContentRoot/MainWindow/BuyProducts/CountTip").GetComponent<Text>();

            _btn_close.onClick.AddListener(OnClickClose);
            _btn_buy.onClick.AddListener(onClickBuy);

        }

        protected override void OnEnable()
        {
            base.OnEnable();
            UpdateUIDetailView();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }

        public override void OnAddListener()
        {
            QDebug.Log("OnAddListener begin.");
        }

        public override void OnRemoveListener()
        {
            QDebug.Log("OnRemoveListener begin.");
        }

        private void OnClickClose()
        {
            SoundMgr.Instance.PlayVoice("btn_click_negative");
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIGoodsDetailInfo>();
        }

        private void onClickBuy()
        {
            QDebug.Log("onClickBuy");
            GameObject itemGood = Instantiate(itemGoodObj, _scrollview_content.transform) as GameObject;
            // Counted after the new entry has been added, so with two entries present the new one
            // is labelled name:3.
            var itemCount_new = _scrollview_content.transform.childCount;
            itemGood.transform.Find("name").GetComponent<Text>().text = string.Format("name:{0}", itemCount_new);
            StartCoroutine(ScrollToLeft());
        }

        private void UpdateUIDetailView()
        {
            _text_detail.text = "阿哈哈哈哈";
            _text_price.text = string.Format("¥{0}", 100);
            _text_counttip.text = string.Format("(今日限购{0}/{1})", 2, 10);
            StartCoroutine(UpdateUIItemData());
        }

        protected IEnumerator UpdateUIItemData()
        {
            // The coroutine waits for CoLoadAsync, so entries are created only after the prefab is
            // cached.
            if (itemGoodObj == null)
            {
                QDebug.Log("UpdateUIBagView-->加载背包子预制体");
                yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(itemGoodObjPath, typeof(GameObject), (pref) => {
                    itemGoodObj = pref;
                });
            }

            // Items from a previous enable are removed first, so each reopen lists itemCount
            // entries.
            foreach (Transform child in _scrollview_content.transform)
            {
                // Destroy takes effect at the end of the frame, so removing children while
                // iterating the transform does not skip any of them.
                Destroy(child.gameObject);
            }
            for (int i = 0; i < itemCount; i++)
            {
                GameObject itemGood = Instantiate(itemGoodObj, _scrollview_content.transform) as GameObject;
                itemGood.transform.Find("name").GetComponent<Text>().text = string.Format("name:{0}", (i + 1));
                // Each entry gets its own StoreProductItem with a matching name and a fixed
                // product id, and that id drives the local picture lookup.
                var itemData = new StoreProductItem();
                itemData.name = string.Format("name:{0}", (i + 1));
                itemData.id = "TY9999D0006089";
                LoadItemPicFromLocalOrWeb(itemGood, itemData);
            }
            // The scroll reset runs as a separate coroutine a frame later, after the new entries
            // are in place.
            StartCoroutine(ScrollToLeft());
            yield return 0;
        }

        private void LoadItemPicFromLocalOrWeb(GameObject itemGoodGO, StoreProductItem itemData)
        {
            // A local path from PlayerConfigDataMgr loads a sprite into img/localpic. When no
            // local path comes back, the picture URL goes to the URLRawImage under btn_img/pic
            // instead. Every picture is shown at native size and scaled to 0.65.
            string local_pic_path = MonoSingleton<PlayerConfigDataMgr>.Instance.GetLocalPicPath(itemData.id);
            Vector3 sprScaleVector = new Vector3(0.65f, 0.65f, 0.65f);
            if (local_pic_path != "")
            {
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(local_pic_path, typeof(Sprite),(imgSp) => {
               // Unity's overloaded equality makes a destroyed entry compare as null, so a sprite
               // that arrives after the list was cleared is ignored.
               if(itemGoodGO != null)
                {
                    if (imgSp != null)
                    {
                        Image localImg = itemGoodGO.transform.Find("img/localpic").GetComponent<Image>();
                        localImg.sprite = (Sprite)imgSp;
                        localImg.SetNativeSize();
                        localImg.transform.localScale = sprScaleVector;
                    }
                    else
                    {
                        // A local load that yields no sprite falls back to the picture URL on
                        // img/pic. This is a different node from the btn_img/pic used when there
                        // is no local path.
                        itemGoodGO.transform.Find("img/pic").GetComponent<URLRawImage>().imgSizeType = ImageSizeType.NativeSize;
                        itemGoodGO.transform.Find("img/pic").GetComponent<URLRawImage>().ImgUrl = itemData.pic;
                        itemGoodGO.transform.Find("img/pic").transform.localScale = sprScaleVector;
                    }

                   }
                });
            }
            else
            {
                itemGoodGO.transform.Find("btn_img/pic").GetComponent<URLRawImage>().imgSizeType = ImageSizeType.NativeSize;
                itemGoodGO.transform.Find("btn_img/pic").GetComponent<URLRawImage>().ImgUrl = itemData.pic;
                itemGoodGO.transform.Find("btn_img/pic").transform.localScale = sprScaleVector;
            }
           
        }

        protected IEnumerator ScrollToLeft()
        {
            // Waits one frame so the content includes the new entries before the position is
            // reset. A value of 0 is the left edge of the horizontal scroll range.
            yield return null;
            _scrollview.GetComponent<ScrollRect>().horizontalNormalizedPosition = 0;
        }


    }


}
