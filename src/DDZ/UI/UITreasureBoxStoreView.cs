/*
 * Runs the treasure box store window, laying out one ItemTreasureBoxStore card per store product,
 * plus an optional free gift pack card, in a horizontally sized grid. Awake hides both canvas
 * groups, starts loading the card prefab and asks TreasureBoxStoreMgr for base info. The list is
 * built in InitStoreList when UI_TREASUREBOXSTORE_INFO is raised, and
 * UI_REFRESH_TREASUREBOXSTORE_INFO reruns the free card through RefreshStoreList. Both events are
 * handled only while the window is enabled.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UITreasureBoxStoreView : UIBaseView
    {
        #region UIMember
        public GridLayoutGroup m_Content_GridLayoutGroup;
        public ScrollRect m_ScrollView_ScrollRect;
        public MButton m_btn_close_MButton;
        public RectTransform m_Content_RectTransform;
        public CanvasGroup m_ContentRoot_CanvasGroup;
        public CanvasGroup m_BgRoot_CanvasGroup;
        public RectTransform m_bgImg_RectTransform;
        
        #endregion
        
        private List<MButton> ButtonList = new List<MButton>();
        /// <summary>
        /// Card prefab, filled by the async load in InitView or by InitStoreList itself;
        /// InitStoreList waits for it before building anything.
        /// </summary>
        private GameObject itemTreasureBoxStore_prefab;
   
        private string ItemTreasureBoxStoret_path = "UI/Prefabs/View/TreasureBoxStore/ItemTreasureBoxStore.prefab";

        public override void initView()
        {
            base.initView();
            InitUi();
        }
        
        #region UI代码
        
        //初始化
        public void InitUi()
        {
            // Reset rewinds the runtime components so the CurrentObject reads start from the first
            // stored object; the assignment order is tied to that stored order.
            var uiRunTimeObject = gameObject.GetComponent<UIRuntimeComponents>();
            uiRunTimeObject.Reset();
            
            m_Content_GridLayoutGroup = uiRunTimeObject.CurrentObject() as GridLayoutGroup;
            m_ScrollView_ScrollRect = uiRunTimeObject.CurrentObject() as ScrollRect;
            m_btn_close_MButton = uiRunTimeObject.CurrentObject() as MButton;
            m_Content_RectTransform = uiRunTimeObject.CurrentObject() as RectTransform;
            m_ContentRoot_CanvasGroup = uiRunTimeObject.CurrentObject() as CanvasGroup;
            m_BgRoot_CanvasGroup= uiRunTimeObject.CurrentObject() as CanvasGroup;
            m_bgImg_RectTransform= uiRunTimeObject.CurrentObject() as RectTransform;
        }
        private enum MButtonEventID
        {
            btn_close = 1,
        }
        
        #region ButtonEvent
        private void RegisterButton()
        {
            var uiRunTimeObject = gameObject.GetComponent<UIRuntimeComponents>();
            // Copies the button list held by the runtime components, so AddButtonListener's
            // Contains check finds every button already in it and adds none.
            ButtonList = new List<MButton>(uiRunTimeObject.ButtonList);
            for (var  i= ButtonList.Count - 1; i >= 0; i--)
            {
                var mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }
        
        private void UnRegisterButton()
        {
            // Iterates backwards because RemoveButtonListener removes each button from ButtonList.
            for (var  i = ButtonList.Count - 1; i >= 0; i--)
            {
                var mButton = ButtonList[i];
                RemoveButtonListener(mButton);
            }
            // The list is left empty rather than null, and RegisterButton replaces it on the next
            // OnEnable.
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
                // Clearing first keeps one OnButtonClick handler per button across repeated
                // enables.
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
        
        #endregion
        #endregion
        
        #region EventCenter
        protected override void Awake()
        {
            base.Awake();
            InitView();
        }
        #endregion
        
        #region RegisterEventHandler
        public void RegisterEventHandler()
        {
            EventCenter.Instance.Register(UIEventType.UI_TREASUREBOXSTORE_INFO, InitStoreList);
            EventCenter.Instance.Register(UIEventType.UI_REFRESH_TREASUREBOXSTORE_INFO, RefreshStoreList);
        }
        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_TREASUREBOXSTORE_INFO,InitStoreList);
            EventCenter.Instance.Unregister(UIEventType.UI_REFRESH_TREASUREBOXSTORE_INFO, RefreshStoreList);
        }
        #endregion
        
        #region Monobehavior功能
        /// <summary>
        /// The store events are handled only from here until OnDisable, so events raised while the
        /// window is disabled are not handled.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            RegisterEventHandler();
            RegisterButton();
            SetView();
        }
        protected override void OnDisable()
        {
            base.OnDisable();
            UnRegisterEventHandler();
            UnRegisterButton();
        }
        #endregion
        
        public override void OnAddListener()
        {
        }
        public override void OnRemoveListener()
        {
        }
        
        public void InitView()
        {
            // Both roots start invisible, and only the opening sequence in InitStoreList fades
            // them in, so nothing shows until the store info event arrives.
            m_BgRoot_CanvasGroup.alpha = 0;
            m_ContentRoot_CanvasGroup.alpha = 0;
            // A null result leaves the prefab unset, in which case InitStoreList starts its own
            // load.
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(ItemTreasureBoxStoret_path, typeof(GameObject), (obj) =>
            {
                if (obj == null) return;
                itemTreasureBoxStore_prefab = obj as GameObject;
            });
            MonoSingleton<TreasureBoxStoreMgr>.Instance.SendReqBaseInfo();
        }
        
        public void SetView()
        {
        }

        public override void OnButtonClick(MButton mButton)
        {
            if (mButton == null) return;
            // The base handler runs before the HasBeenClicked check, so it also sees clicks that
            // this class then ignores.
            base.OnButtonClick( mButton );
            if (mButton.HasBeenClicked()) return;
            switch ( ( MButtonEventID )mButton.eventID )
            {
                case MButtonEventID.btn_close:
                {
                    MonoSingleton<TreasureBoxStoreMgr>.Instance.ShowAnimation();
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITreasureBoxStoreView>();
                    MonoSingleton<TreasureBoxStoreMgr>.Instance.BoxCount = 0;
                    break;
                }
            }
        }
        
        private void InitStoreList()
        {
            // Without the prefab, this starts a load that calls InitStoreList again from the
            // callback, and returns for now; if the load yields null, the list is never built.
            if (itemTreasureBoxStore_prefab == null)
            {
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(ItemTreasureBoxStoret_path, typeof(GameObject), (obj) =>
                {
                    if (obj == null) return;
                    itemTreasureBoxStore_prefab = obj as GameObject;
                    InitStoreList();
                });
                return;
            }
            // Opening animation: the background starts 120 wide and keeps its height. After a 0.05
            // s fade-in it widens to 1340, comes back to 1190 and settles at 1200, and then the
            // content fades in. The steps run one after another for 0.65 s in total.
            m_bgImg_RectTransform.sizeDelta=new Vector2(120,m_bgImg_RectTransform.sizeDelta.y);  
            Sequence sequence = DOTween.Sequence();
            sequence.Append(m_BgRoot_CanvasGroup.DOFade(1, 0.05f));
            sequence.Append(m_bgImg_RectTransform.DOSizeDelta(new Vector2(1340,m_bgImg_RectTransform.sizeDelta.y), 0.2f)).SetEase(Ease.InOutQuad);
            sequence.Append(m_bgImg_RectTransform.DOSizeDelta(new Vector2(1190,m_bgImg_RectTransform.sizeDelta.y), 0.15f)).SetEase(Ease.InOutQuad);
            sequence.Append(m_bgImg_RectTransform.DOSizeDelta(new Vector2(1200,m_bgImg_RectTransform.sizeDelta.y), 0.15f)).SetEase(Ease.InOutQuad);
            sequence.Append(m_ContentRoot_CanvasGroup.DOFade(1, 0.1f));
            sequence.Play();
            
            // Cards are built only into an empty container, so a second info event replays the
            // animation but adds no duplicates.
            if (m_Content_RectTransform.childCount == 0)
            {
                for (int i = 0; i < MonoSingleton<TreasureBoxStoreMgr>.Instance.GetStoreList().Count; i++)
                {
                    GameObject item = Instantiate(itemTreasureBoxStore_prefab, m_Content_RectTransform);
                    item.transform.localScale = Vector3.one;
                    item.transform.localPosition = Vector3.zero;
                    item.SetActive(true);
                    // Because the item is activated first, AddComponent runs the card's Awake,
                    // which binds its widgets, before SetView is called. Each product gets its
                    // list index, which the card turns into a one-based rank.
                    item.AddComponent<ItemTreasureBoxStore>().SetView(MonoSingleton<TreasureBoxStoreMgr>.Instance.GetStoreList()[i], i);
                }

                if (MonoSingleton<TreasureBoxStoreMgr>.Instance.GetStorFreeGift().exist)
                {
                    GameObject item = Instantiate(itemTreasureBoxStore_prefab, m_Content_RectTransform);
                    item.transform.localScale = Vector3.one;
                    item.transform.localPosition = Vector3.zero;
                    item.SetActive(true);
                    item.AddComponent<ItemTreasureBoxStore>().SetView(MonoSingleton<TreasureBoxStoreMgr>.Instance.GetStorFreeGift());
                    // An unclaimed free pack is moved to the front of the grid and a claimed one
                    // to the end.
                    if (MonoSingleton<TreasureBoxStoreMgr>.Instance.GetStorFreeGift().available)
                    {
                        item.transform.SetAsFirstSibling();
                    }
                    else
                    {
                        item.transform.SetAsLastSibling();
                    }   
                }
                
                int count = m_Content_RectTransform.childCount;
                float gridItemWidth = m_Content_GridLayoutGroup.cellSize.x;
                float spacingWidth = m_Content_GridLayoutGroup.spacing.x;
                // The width covers every cell, the gaps between them and a 15-unit margin. For
                // example, 5 cards with cellSize.x 300 and spacing.x 20 give 1500 + 80 + 15 =
                // 1595.
                m_Content_RectTransform.sizeDelta = new Vector2((count * gridItemWidth) + ((count - 1) * spacingWidth) + (15), m_Content_RectTransform.sizeDelta.y);
            }
        }
        
        private void RefreshStoreList()
        {
            // Expects the list to be built, since it reads child 0. The free pack is first only
            // while it was unclaimed; in that case it is moved to the end and redrawn from the
            // manager's current free gift data, which shows it as claimed if it is no longer
            // available.
            var firstScripts = m_Content_RectTransform.GetChild(0).GetComponent<ItemTreasureBoxStore>();
            if (firstScripts != null && firstScripts.isFreeGiftPack == true)
            {
                m_Content_RectTransform.GetChild(0).SetAsLastSibling();
                firstScripts.SetView(MonoSingleton<TreasureBoxStoreMgr>.Instance.GetStorFreeGift());
            }
        }
    }
}
