/*
 * Scroll-list cells and their data source for a store list of scene products.
 * ScenceItemData.InitView must run first: it finds the scroller, makes itself the scroller's
 * delegate, takes the cell prefab and chooses the product list from BagMgr.bagOrStoreCurType. The
 * scroller then asks it for the cell count, a fixed size and each cell, and each cell is filled by
 * ScenceItem.SetDate. A click on a cell stores its kindId in
 * DecorationMgr.ClickInStoreScenceKindid and sends ScenceStoreItemClick, and
 * ScenceItem.RefreshCellView later compares each cell's product against that stored id to move the
 * selection marker.
 */
using System;
using System.Collections.Generic;
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class ScenceItem : EnhancedScrollerCellView
    {
        private URLRawImage pic;//背景图
        private URLRawImage pic3d;//3d背景图
        private Text txt_top;
        private Text txt_bottom;
        private GameObject gameobject_lock;
        private GameObject gameobject_using;
        private Text txt_using;
        private GameObject gameobject_select;
        private Button objBtn;
        /// <summary>
        /// Caches child components by fixed hierarchy paths; if the prefab lacks one of these
        /// children, Find returns null and the GetComponent or gameObject call after it throws, so
        /// the paths and the prefab layout must change together.
        /// </summary>
        public void Awake()
        {
            pic = transform.Find("pic").GetComponent<URLRawImage>();
            pic3d = transform.Find("3dNode/pic3d").GetComponent<URLRawImage>();
            txt_top = transform.Find("Top/txt_top").GetComponent<Text>();
            txt_bottom = transform.Find("Bottom/Image/txt_bottom").GetComponent<Text>();
            gameobject_lock = transform.Find("Bottom/lock").gameObject;
            gameobject_using = transform.Find("Bottom/using").gameObject;
            txt_using = transform.Find("Bottom/using/txt_using").GetComponent<Text>();
            gameobject_select = transform.Find("select").gameObject;
            objBtn = transform.Find("Button").GetComponent<Button>();
        }
        /// <summary>
        /// Kind id of the product whose image and name were last loaded into this cell; SetDate
        /// skips reloading them when a recycled cell is given the same product again.
        /// </summary>
        private int kindId;
        /// <summary>
        /// The tabid argument is only forwarded with the click event; ScenceItemData passes the
        /// data index here.
        /// </summary>
        public void SetDate(DecorationProduct item,int tabid )
        {
            if (kindId != item.kindId)
            {
                kindId = item.kindId;//商品id
                // Config key is "item:" followed by the kind id, so kindId 305 looks up
                // "item:305".
                string confitemKey = string.Format("item:{0}",item.kindId);
                BaseConfigItem configItem;
                // A config row supplies the image path and name; without one the product's own pic
                // and displayName are used.
                if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("item", out configItem,confitemKey))
                {
                    if (configItem.TryGetString(out var imagePath, "imagePath"))
                    {
                        // Clears URLs that the fallback branch may have set for an earlier product
                        // before the config image is loaded into pic.
                        pic.ClearImgUrl();
                        pic3d.ClearImgUrl();
                        // Only pic is loaded; when the load callback runs, pic3d is given the same
                        // texture instead of loading it a second time.
                        GameCommon.LoadRawImage(pic.transform.GetComponent<RawImage>(), imagePath, ImageSizeType.NativeSize, () =>
                        {
                            pic3d.transform.GetComponent<RawImage>().texture = pic.transform.GetComponent<RawImage>().texture;
                        }, false);
                    }
                    if (configItem.TryGetString(out var displayName, "name"))
                    {
                        txt_bottom.text = displayName;
                        txt_using.text = displayName;
                    }
                }
                else
                {
                    pic.ImgUrl = item.pic;//背景图
                    pic3d.ImgUrl = item.pic;
                    txt_bottom.text = item.displayName;
                    txt_using.text = item.displayName;
                }
            }
            // Runs on every call, including a reused product: a bagOrStoreCurType of 1 shows the
            // flat pic, 11 shows the 3D node, and any other value hides both.
            pic.imgSizeType = ImageSizeType.NativeSize;
            pic.transform.localScale = new Vector3(0.18f, 0.24f, 1f);
            pic.gameObject.SetActiveEx(MonoSingleton<BagMgr>.Instance.bagOrStoreCurType == 1);
            pic3d.imgSizeType = ImageSizeType.NativeSize;
            pic3d.transform.localScale = new Vector3(1.6f, 1.8f, 1f);
            pic3d.transform.parent.gameObject.SetActiveEx(MonoSingleton<BagMgr>.Instance.bagOrStoreCurType == 11);
            // For every product the lock is shown and the in-use badge is hidden.
            txt_top.text = "";
            gameobject_lock.SetActive(true);
            gameobject_using.SetActive(false);
            gameobject_select.SetActive(item.kindId == Singleton<DecorationMgr>.Instance.ClickInStoreScenceKindid);
            // Removing old listeners first stops a recycled cell from also firing the handler it
            // got for an earlier product; the new closure captures this call's item and tabid.
            objBtn.onClick.RemoveAllListeners();
            GameCommon.RegisterButtonClickEvent(objBtn, delegate ()
            {
                Singleton<DecorationMgr>.Instance.ClickInStoreScenceKindid = item.kindId;
                EventCenter.Instance.SendEvent(Events.Game.ScenceStoreItemClick, tabid);
            }, true, true);
        }
        /// <summary>
        /// Called on visible cells without SetDate running again, so it only updates the selection
        /// marker; it picks the list by the same bagOrStoreCurType rule as InitView and indexes it
        /// with dataIndex.
        /// </summary>
        public override void RefreshCellView()
        {
            List<DecorationProduct> sceneProduct;
            if (MonoSingleton<BagMgr>.Instance.bagOrStoreCurType == 1)
            {
                sceneProduct = Singleton<DecorationMgr>.Instance.SenceInfoList.products;
            }
            else
            {
                sceneProduct = Singleton<DecorationMgr>.Instance.decorationList[11].products;
            }
            gameobject_select.SetActive(sceneProduct[dataIndex].kindId == Singleton<DecorationMgr>.Instance.ClickInStoreScenceKindid);
        }
    }
    /// <summary>
    /// Scroller delegate that supplies the product list to ScenceItem cells.
    /// </summary>
    public class ScenceItemData : MonoBehaviour, IEnhancedScrollerDelegate
    {
        private const string ScrollView_path = "ScrollView";
        private const string Scenceprefab_path = "prefabs/ScenceItem";
        GameObject scrollview;
        public EnhancedScroller scroller;
        EnhancedScrollerCellView ScenceListPrefab;
        public List<DecorationProduct> sceneProduct;
        public void InitView()
        {
            scrollview = transform.Find(ScrollView_path).gameObject;
            scroller = scrollview.GetComponent<EnhancedScroller>();
            scroller.Delegate = this;
            ScenceListPrefab = transform.Find(Scenceprefab_path).GetComponent<EnhancedScrollerCellView>();
            // A type of 1 uses SenceInfoList; any other value uses decorationList entry 11.
            if (MonoSingleton<BagMgr>.Instance.bagOrStoreCurType == 1)
            {
                sceneProduct = Singleton<DecorationMgr>.Instance.SenceInfoList.products;
            }
            else
            {
                sceneProduct = Singleton<DecorationMgr>.Instance.decorationList[11].products;
            }

        }
        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            return sceneProduct.Count;
        }

        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            // Every cell has the same fixed size of 280.
            return 280;
        }

        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            // The prefab must carry a ScenceItem component, otherwise the cast gives null and the
            // name assignment throws.
            ScenceItem cellView = scroller.GetCellView(ScenceListPrefab) as ScenceItem;
            cellView.name = "Cell" + dataIndex.ToString();
            DecorationProduct item = sceneProduct[dataIndex];
            // The data index goes into SetDate's tabid parameter.
            cellView.SetDate(item,dataIndex);
            return cellView;
        }
    }
}
