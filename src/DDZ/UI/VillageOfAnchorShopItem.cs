/*
 * Drives one product slot in a shop row. Awake finds the widgets, SetDate fills them and rebinds
 * the two buttons, and the buy button starts either a decoration purchase or a store purchase.
 * Tips work through the HIDETIP_SHOP event: each enabled item listens for it, and a tapped product
 * broadcasts its productId so the other enabled items close their tips.
 */
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// 超市每一个小项的data
    ///  
    /// </summary>
    public class VillageOfAnchorShopItem : EnhancedScrollerCellView
    {

        public UISoundButton m_productBtn;
        public UISoundButton m_buyBtn;

        public URLRawImage m_picProductBG;
        public URLRawImage m_pic;
        public Text m_unit;
        public Text m_count;
        public Transform m_tipNode;
        public Text m_tipDesc;
        public Transform m_diamondImg;
        public Transform m_toolImg;

        private VillageOfAnchorShopInfo curData;
        /// <summary>
        /// Public because VillageOfAnchorShopList.InitData calls it on every row fill; Unity also
        /// calls it when the object first wakes.
        /// </summary>
        public void Awake()
        {
            m_picProductBG= transform.Find("product").GetComponent<URLRawImage>();
            m_productBtn = transform.Find("product/productBtn").GetComponent<UISoundButton>();
            m_buyBtn = transform.Find("product/buyBtn").GetComponent<UISoundButton>();
            m_pic = transform.Find("product/pic").GetComponent<URLRawImage>();
            m_unit = transform.Find("product/unit").GetComponent<Text>();
            m_count = transform.Find("product/costNode/count").GetComponent<Text>();
            m_tipNode = transform.Find("product/tipNode");
            m_tipDesc = transform.Find("product/tipNode/tipDesc").GetComponent<Text>();

            m_diamondImg = transform.Find("product/costNode/count/diamondImg");
            m_toolImg = transform.Find("product/costNode/count/toolImg");
        }

        private void OnEnable()
        {
            // Only enabled items listen, so hidden slots ignore tip broadcasts.
            RegisterButtonsEvent();
        }

        private void OnDisable()
        {
            UnRegisterButtonsEvent();
        }

        void RegisterButtonsEvent()
        {
            EventCenter.Instance.Register(UIEventType.UI_VILLAGEOFANCHOR_HIDETIP_SHOP, HideTip);
        }

        void UnRegisterButtonsEvent()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_VILLAGEOFANCHOR_HIDETIP_SHOP, HideTip);
        }

        public void SetDate(VillageOfAnchorShopInfo data)
        {
            curData = data;
            // When productBgUrl is missing, the slot falls back to a bundled yellow background.
            if (!string.IsNullOrEmpty(data.productBgUrl))
            {
                m_picProductBG.ImgUrl = data.productBgUrl;
            }
            else
            {
                GameCommon.LoadRawImage(m_picProductBG.GetComponent<RawImage>(), "UI/Atlas/Canju/other/bg_yellow.png");
            }
            m_pic.ImgUrl = data.pic;
            m_unit.text = data.unit;
            m_count.text = GameCommon.ConvertLongNum2DisplayStr(data.costCount);
            // Every refill closes the tip.
            m_tipNode.gameObject.SetActiveEx(false);
            m_tipDesc.text = data.name;


            // isDecoration picks the cost icon: toolImg for decorations and diamondImg otherwise.
            m_diamondImg.gameObject.SetActiveEx(!data.isDecoration);
            m_toolImg.gameObject.SetActiveEx(data.isDecoration);

            // Listeners are removed first because a pooled slot is filled many times and would
            // otherwise stack handlers.
            m_productBtn.RemoveAllListeners();
            m_productBtn.AddListener(() =>
            {
                ShowTip();
            });

            m_buyBtn.RemoveAllListeners();
            m_buyBtn.AddListener(() =>
            {
                BuyProduct();
            });

        }

        public void UpdateView(VillageOfAnchorShopInfo data)
        {

        }

        //购买
        private void BuyProduct()
        {
            var cost = curData.costCount;
            // Only decorations check the balance here. A cost above UserData glory, such as cost
            // 500 against glory 300, opens UIStoreToolsJump and stops.
            if (curData.isDecoration)
            {
                if (cost > UserData.Instance.glory)
                {
                    DDZUIMgr.Instance.OpenWindow<UIStoreToolsJump>();
                   return;
                }

                // In both branches the scene-name event, built from the selected village id, goes
                // out before the purchase call.
                EventCenter.Instance.SendEvent(UIEventType.SCENE_NAME_CHANGE, $"union_{Singleton<VillageOfAnchorMgr>.Instance.currSelectVillageId}");
                Singleton<DecorationMgr>.Instance.BuyDecorationItem(curData.productId, curData.costCount, curData.costItemId);
            }
            else
            {
                EventCenter.Instance.SendEvent(UIEventType.SCENE_NAME_CHANGE, $"union_{Singleton<VillageOfAnchorMgr>.Instance.currSelectVillageId}");
                // The cost is passed to the store as a string.
                MonoSingleton<StoreMgr>.Instance.BuyProduct("exchange", curData.productId, curData.costCount.ToString(), curData.name, "1", "", SKProductType.XYNormal);   
            }
        }



        //显示提示
        private void ShowTip()
        {
            // The item shows its own tip first and then broadcasts its productId, so its own
            // HideTip keeps the tip open while other items close theirs.
            m_tipNode.gameObject.SetActiveEx(true);
            EventCenter.Instance.SendEvent(UIEventType.UI_VILLAGEOFANCHOR_HIDETIP_SHOP, curData.productId);
        }


        //隐藏提示
        private void HideTip(string param)
        {
            var productId = param;
            // Shows the tip only when param equals this item's productId.
            m_tipNode.gameObject.SetActiveEx(string.Equals(curData.productId, productId));
        }


    }
}
