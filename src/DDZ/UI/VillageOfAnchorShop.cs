/*
 * Runs the shop window. initView wires the buttons, sets up the list component, hides the
 * m_itemNode template and requests shop data from VillageOfAnchorMgr. Two events drive the window:
 * UPDATE_SHOP redraws everything, including the title and background images, and reloads the
 * scroller, while REFRESH_SHOP only redraws the visible cells. Both cut the manager's
 * shopData.shop into rows of three in the shared shopShowData, which VillageOfAnchorShopData and
 * VillageOfAnchorShopList read by row index. Disabling the window sends SCENE_NAME_CHANGE with
 * "hall".
 */
using System.Collections.Generic;
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class VillageOfAnchorShop : BaseVillageOfAnchorShop
    {
        public VillageOfAnchorShopData villageOfAnchorShopData;
        public void RegisterEventHandler()
        {
            EventCenter.Instance.Register(UIEventType.UI_VILLAGEOFANCHOR_UPDATE_SHOP, RefreshView);
            EventCenter.Instance.Register(UIEventType.UI_VILLAGEOFANCHOR_REFRESH_SHOP, RefreshListView);
        }

        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_VILLAGEOFANCHOR_UPDATE_SHOP, RefreshView);
            EventCenter.Instance.Unregister(UIEventType.UI_VILLAGEOFANCHOR_REFRESH_SHOP, RefreshListView);
        }

        public override void initView()
        {
            base.initView();
            RegisterBtnClickEvent();
            villageOfAnchorShopData = transform.Find("ContentRoot/Right/listContainer/ListView").GetComponent<VillageOfAnchorShopData>();
            villageOfAnchorShopData.InitView();
            m_itemNode.gameObject.SetActiveEx(false);
            // The request is sent from initView, while the handlers that consume the shop events
            // are registered in OnEnable.
            Singleton<VillageOfAnchorMgr>.Instance.SendReqSupermarket();
        }

        private void RegisterBtnClickEvent()
        {
            m_btn_close.RemoveAllListeners();
            m_btn_close.AddListener(() =>
            {
                DDZUIMgr.Instance.CloseWindow<VillageOfAnchorShop>();
            }, true, false);

            m_btn_right.RemoveAllListeners();
            m_btn_right.AddListener(() =>
            {
                // Broadcasts an empty id to every enabled shop item; each item keeps its tip open
                // only if its productId equals that id.
                EventCenter.Instance.SendEvent(UIEventType.UI_VILLAGEOFANCHOR_HIDETIP_SHOP, "");
            });
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            RegisterEventHandler();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            UnRegisterEventHandler();
            // This runs on every disable, whether from the close button or otherwise.
            EventCenter.Instance.SendEvent(UIEventType.SCENE_NAME_CHANGE, "hall");
        }

        //这个是刷新界面的
        public void RefreshView()
        {
            // With no products, the empty node shows and the right button hides. The scroller is
            // not reloaded in that case, so shopShowData keeps its previous rows.
            m_nullNode.gameObject.SetActiveEx(Singleton<VillageOfAnchorMgr>.Instance.shopData.shop.Count <= 0);
            m_btn_right.gameObject.SetActiveEx(Singleton<VillageOfAnchorMgr>.Instance.shopData.shop.Count > 0);
            // Only bgUrl is checked. When it is set, the title takes titleUrl as it stands;
            // otherwise both images load bundled defaults.
            if (!string.IsNullOrEmpty(Singleton<VillageOfAnchorMgr>.Instance.shopData.uiConfig.bgUrl))
            {
                m_picTittle.ImgUrl = Singleton<VillageOfAnchorMgr>.Instance.shopData.uiConfig.titleUrl;

                m_picBg.ImgUrl = Singleton<VillageOfAnchorMgr>.Instance.shopData.uiConfig.bgUrl;
            }
            else
            {
                GameCommon.LoadRawImage(m_picTittle.GetComponent<RawImage>(), "UI/Atlas/villageOfAnchor/shoptitle.png");

                GameCommon.LoadRawImage(m_picBg.GetComponent<RawImage>(), "UI/Atlas/villageOfAnchor/chaoshi_di.png");
            }
            
            if (Singleton<VillageOfAnchorMgr>.Instance.shopData.shop.Count > 0)
            {
                SetCommonShowData();
                // ClearAll followed by ReloadData(0f) recreates all cells, because the row count
                // may have changed.
                villageOfAnchorShopData.scroller.ClearAll();
                villageOfAnchorShopData.scroller.ReloadData(0f);
            }
        }




        public void RefreshListView()
        {
            m_nullNode.gameObject.SetActiveEx(Singleton<VillageOfAnchorMgr>.Instance.shopData.shop.Count <= 0);
            m_btn_right.gameObject.SetActiveEx(Singleton<VillageOfAnchorMgr>.Instance.shopData.shop.Count > 0);
            if (Singleton<VillageOfAnchorMgr>.Instance.shopData.shop.Count > 0)
            {
                SetCommonShowData();
                // Visible cells redraw through VillageOfAnchorShopList.RefreshCellView, which
                // reads the shopShowData rebuilt just above.
                villageOfAnchorShopData.scroller.RefreshActiveCellViews();
            }

        }


        public List<List<VillageOfAnchorShopInfo>> SetCommonShowData()
        {
            List<VillageOfAnchorShopInfo> list = new List<VillageOfAnchorShopInfo>();
            // Cleared and refilled in place, because the delegate and the cells read the manager's
            // list by row index.
            Singleton<VillageOfAnchorMgr>.Instance.shopShowData.Clear();

            for (int i = 0; i < Singleton<VillageOfAnchorMgr>.Instance.shopData.shop.Count; i++)
            {
                var data = Singleton<VillageOfAnchorMgr>.Instance.shopData.shop[i];
                list.Add(data);
            }

            // Rows hold three products; for example, 7 products give rows of 3, 3 and 1, with the
            // last row closing at i == Count - 1.
            var rank = 3;
            var itemsList = new List<VillageOfAnchorShopInfo>();
            for (int i = 0; i < list.Count; i++)
            {
                itemsList.Add(list[i]);
                if (i == list.Count - 1 || itemsList.Count == rank)
                {
                    // A copy is stored because itemsList is cleared for the next row.
                    var listClone = new List<VillageOfAnchorShopInfo>();
                    foreach (var item in itemsList)
                    {
                        listClone.Add(item);
                    }

                    Singleton<VillageOfAnchorMgr>.Instance.shopShowData.Add(listClone);
                    itemsList.Clear();
                }
            }

            list.Clear();

            return Singleton<VillageOfAnchorMgr>.Instance.shopShowData;
        }

    }
}
