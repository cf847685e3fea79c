/*
 * Window for sending lucky bags, where each child of the content is one slot for one bag type from
 * bagListData.sendDetails. A slot holds either a free type, shared from a remaining count, or a
 * paid type, bought with diamonds. SetView binds slot i to sendDetails[i] and hides slots beyond
 * the list; it runs on enable and on each VillageOfAnchorRefreshPanel event while enabled. Tip
 * buttons call CloseAllTip before opening their own tip, so opening one tip closes the others.
 */
using System;
using DDZ;
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class VillageLuckyShare : UIAniBaseView
    {
        public UISoundButton m_closeBtn;
        public Text m_tip;
        public RectTransform m_contentRectTrans;
        public UISoundButton m_maskBtn;

        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            UIRuntimeComponents runtimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            runtimeComponents.Reset();
            m_closeBtn = runtimeComponents.CurrentObject() as UISoundButton;  
            m_tip = runtimeComponents.CurrentObject() as Text;  
            m_contentRectTrans = runtimeComponents.CurrentObject() as RectTransform;  
            m_maskBtn = runtimeComponents.CurrentObject() as UISoundButton;  
        }
        protected override void Awake()
        {
            base.Awake();
            InitView();
        }

        public void RegisterEventHandler()
        {
            EventCenter.Instance.Register(EventDefine.VillageOfAnchorRefreshPanel, SetView);
        }

        public void UnRegisterEventHandler()
        {  
            EventCenter.Instance.Unregister(EventDefine.VillageOfAnchorRefreshPanel, SetView);
        }
        protected override void OnEnable()
        {
            base.OnEnable();
            RegisterEventHandler();
            SetView();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            UnRegisterEventHandler();
        }

      
        public override void OnAddListener()
        {
            m_closeBtn.RemoveAllListeners();
            m_closeBtn.AddListener(()=>
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<VillageLuckyShare>();
                // Closing returns to the VillageLuckyList window.
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<VillageLuckyList>(null);
            });
            
            m_maskBtn.RemoveAllListeners();
            m_maskBtn.AddListener(() =>
            {
                CloseAllTip();
            });
        }

        public override void OnRemoveListener()
        {
        }

        public void InitView()
        {
        }

        public void SetView()
        {
            // Same counter rule as the bag list: -1 blanks it, and otherwise it shows sent/limit
            // such as 2/5.
            if (VillageOfAnchorMgr.Instance.bagListData.sendCountLimit == -1)
            {
                m_tip.text = "";
            }
            else
            {
                m_tip.text = $"今日已发：{VillageOfAnchorMgr.Instance.bagListData.sendCount}/{VillageOfAnchorMgr.Instance.bagListData.sendCountLimit}";
            }
            
            // The slot count is fixed by the content's children. Extra slots beyond the send
            // details are hidden, and any details past the last child are not shown.
            for (var i = 0; i < m_contentRectTrans.childCount; i++)
            {
                Transform itemNode = m_contentRectTrans.GetChild(i);
                // Every slot must contain all of these named children; a missing one makes Find
                // return null and the GetComponent call on it throw.
                URLRawImage bgUrl = itemNode.Find("ImgUrl").GetComponent<URLRawImage>();
                Text remainTex = itemNode.Find("RemainTex").GetComponent<Text>();
                Text costCount = itemNode.Find("BuyBtn/CostCount").GetComponent<Text>();
                
                UISoundButton shareBtn = itemNode.Find("ShareBtn").GetComponent<UISoundButton>();
                GameObject grayNode = itemNode.Find("ShareBtn/Gray").gameObject;
                UISoundButton buyBtn = itemNode.Find("BuyBtn").GetComponent<UISoundButton>();
                UISoundButton tipBtn = itemNode.Find("TipBtn").GetComponent<UISoundButton>();
                GameObject tipNodeObj = itemNode.Find("TipNode").gameObject;
                Text tipDesc = itemNode.Find("TipNode/tipDesc").GetComponent<Text>();

                if (i < VillageOfAnchorMgr.Instance.bagListData.sendDetails.Count)
                {
                    // detailData is declared inside the loop body, so each click handler below
                    // captures its own slot's detail.
                    var detailData = VillageOfAnchorMgr.Instance.bagListData.sendDetails[i];
                    // An ordinal match of typeId against doushen marks the free kind; any other
                    // typeId is handled as a paid kind.
                    bool isFreeWelfare = detailData.typeId.Equals("doushen", StringComparison.Ordinal);
                    
                    // Gray and tip are reset before the type-specific branches, so a slot rebound
                    // after a refresh starts from the same state.
                    grayNode.SetActiveEx(false);
                    tipNodeObj.SetActiveEx(false);
                    tipDesc.text = detailData.desc;
                    bgUrl.ImgUrl = detailData.pic;

                    shareBtn.gameObject.SetActiveEx(isFreeWelfare);
                    buyBtn.gameObject.SetActiveEx(!isFreeWelfare);

                    if (isFreeWelfare)
                    {
                        // For the free kind, cost is displayed as the remaining count; at 0 or
                        // below, the share button is grayed and not interactable.
                        remainTex.text = string.Format("剩余:{0}",detailData.cost);
                        grayNode.SetActiveEx(detailData.cost <= 0);
                        shareBtn.interactable = detailData.cost > 0;
                        shareBtn.RemoveAllListeners();
                        shareBtn.AddListener(()=>
                        {
                            if (!VillageOfAnchorMgr.Instance.currSelectState) {
                                GameCommon.ShowTips("你不是本村成员，不能在本村发福袋");
                                return;
                            }
                            VillageOfAnchorMgr.Instance.SendLuckyBagShare(detailData.typeId, VillageOfAnchorMgr.Instance.currSelectVillageId);
                        });
                    }
                    else
                    {
                        // For the paid kind, cost is the diamond price shown on the buy button,
                        // and the remaining text is cleared.
                        remainTex.text = "";
                        costCount.text = GameCommon.ConvertLongNum2DisplayStr(detailData.cost);
                        buyBtn.RemoveAllListeners();
                        buyBtn.AddListener(()=>
                        {
                            if (!VillageOfAnchorMgr.Instance.currSelectState)
                            {
                                GameCommon.ShowTips("你不是本村成员，不能在本村发福袋");
                                return;
                            }

                            // With fewer diamonds than the price, for example 50 owned against a
                            // cost of 60, the store opens filtered to diamonds and no share
                            // request is sent.
                            if (UserData.Instance.diamond < detailData.cost)
                            {
                                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIStoreViewInGame>((view) =>
                                {
                                    // Both events are sent from the OpenWindow callback for the
                                    // store view.
                                    EventCenter.Instance.SendEvent(EventDefine.SetItemInitialization);
                                    EventCenter.Instance.SendEvent(EventDefine.onChangeStoreFilterState, "diamond");
                                });
                                return;
                            }
                            VillageOfAnchorMgr.Instance.SendLuckyBagShare(detailData.typeId, VillageOfAnchorMgr.Instance.currSelectVillageId);
                        });
                    }
                    tipBtn.RemoveAllListeners();
                    tipBtn.AddListener(()=>
                    {
                        // Closing every tip first leaves only this slot's tip open.
                        CloseAllTip();
                        tipNodeObj.SetActiveEx(true);
                    });
                    
                    itemNode.gameObject.SetActiveEx(true);
                }
                else
                {
                    itemNode.gameObject.SetActiveEx(false);
                }
            }
        }

        public void CloseAllTip()
        {
            for (var i = 0; i < m_contentRectTrans.childCount; i++)
            {
                // Walks all children, hidden slots included, so each child must have a TipNode
                // child.
                Transform tip = m_contentRectTrans.GetChild(i).Find("TipNode");
                tip.gameObject.SetActiveEx(false);
            }
        }
    }
}
