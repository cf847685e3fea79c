/*
 * A popup about the paid Dragon Palace track. It lists paid rewards already earned and, while the
 * track is locked, a second list of paid rewards with a button that buys the unlock. The reward
 * node opens it and then calls SetDataDragon. SetDataDragon instantiates one row per reward from
 * the m_item template and fills each row through showItemInfo. Awake starts the slide-in tweens,
 * reports the gift impression and registers the buttons. Every button case handled here closes the
 * window; the unlock button starts the purchase first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DDZ.UI;


namespace DDZ.UI
{
    public class UICityTreasuresBuyTips : UIBaseView
    {
        public GameObject m_lockPanel; // m_lockPanel
        public RectTransform m_itemList_lock;//m_itemList_lock 
        public RectTransform m_itemList_get; //m_itemList_get       
        public GameObject m_item; //m_item
        public Text m_descTxt; //m_descTxt
        public GameObject m_wearBtn; //m_wearBtn
        public GameObject m_unLockBtn; //m_unLockBtn
        public GameObject m_getPanel; //m_getPanel
        public RectTransform m_title_hufu; //m_title_hufu
        public RectTransform m_bg_hufu; //m_bg_hufu


        /// <summary>
        /// initView runs the base setup, then binds the fields through InitUi.
        /// </summary>
        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            // Fields are taken in a fixed sequence after Reset, so this order must match how the
            // component list was set up.
            UIRuntimeComponents uiComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            UIRuntimeComponents uiComponents1 = uiComponents;
            uiComponents1.Reset();
            m_lockPanel = uiComponents1.CurrentObject() as GameObject;
            m_itemList_lock = uiComponents1.CurrentObject() as RectTransform;
            m_itemList_get = uiComponents1.CurrentObject() as RectTransform;
            m_item = uiComponents1.CurrentObject() as GameObject;
            m_descTxt = uiComponents1.CurrentObject() as Text;
            m_wearBtn = uiComponents1.CurrentObject() as GameObject;
            m_unLockBtn = uiComponents1.CurrentObject() as GameObject;
            m_getPanel = uiComponents1.CurrentObject() as GameObject;
            m_title_hufu = uiComponents1.CurrentObject() as RectTransform;
            m_bg_hufu = uiComponents1.CurrentObject() as RectTransform;
        }

        private enum MButtonEventID
        {
            /// <summary>
            /// OnButtonClick compares these values against MButton.eventID.
            /// </summary>
            _closeBtn = 1,
            _closeBtn2 = 2,
            _okBtn = 3,
            _wearBtn = 4,
            _unLockBtn = 5,
        }

        List<MButton> ButtonList = new List<MButton>();

        /// <summary>
        /// 注册按钮
        /// </summary>
        private void RegisterButton()
        {
            // AddButtonListener does not add a button already in the list, so this loop only
            // attaches the click handler.
            UIRuntimeComponents uiComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = uiComponents.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; --i)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        private void UnRegisterButton()
        {
            // The loop walks backwards because RemoveButtonListener removes from this same list,
            // which keeps lower indexes valid.
            for (int i = ButtonList.Count - 1; i >= 0; --i)
            {
                MButton mButton = ButtonList[i];
                RemoveButtonListener(mButton);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
            ButtonList = null;
        }

        /// <summary>
        /// 添加按钮监听器
        /// </summary>
        /// <param name="mButton"></param>
        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!ButtonList.Contains(mButton))
                {
                    ButtonList.Add(mButton);
                }
                // Clearing first leaves exactly one OnButtonClick listener per button.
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


        protected override void Awake()
        {
            base.Awake();
            InitView();
            RegisterEventHandler();
            RegisterButton();
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterEventHandler();
            UnRegisterButton();
        }

        /// <summary>
        /// 初始化界面
        /// </summary>
        public void InitView()
        {
            //动画展开
            m_title_hufu.transform.DOMoveX(0, 0.2f);
            // DOMoveX tweens each transform's world x position to 0 over 0.2 seconds.
            m_bg_hufu.transform.DOMoveX(0, 0.2f); 
            CommonProductInfo commonProductInfo = Singleton<DragonPalaceMgr>.Instance.unlockProductInfo;
            // The gift impression is reported only when DragonPalaceMgr holds unlock product info.
            if (commonProductInfo != null)
            {
                MonoSingleton<GAHelper>.Instance.GAGiftShow("hufu", commonProductInfo.id, commonProductInfo.price);
            }
        }

        public void RegisterEventHandler()
        {
        }

        public void UnRegisterEventHandler()
        {
        }

        /// <summary>
        /// 按钮点击回调
        /// </summary>
        /// <param name="mButton"></param>
        public override void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }

            // The base handler runs before the HasBeenClicked guard, so it still sees clicks that
            // this method then drops.
            base.OnButtonClick(mButton);

            if (mButton.HasBeenClicked())
            {
                return;
            }

            var eventID = (MButtonEventID)mButton.eventID;
            switch (eventID)
            {
                case MButtonEventID._closeBtn:
                    {
                        //关闭界面
                        CloseView();
                        break;
                    }
                case MButtonEventID._closeBtn2:
                    {
                        //关闭界面
                        CloseView();
                        break;
                    }
                case MButtonEventID._okBtn:
                    {
                        CloseView();
                        break;
                    }
                case MButtonEventID._unLockBtn:
                    {
                        // The purchase is started before the window closes.
                        Singleton<DragonPalaceMgr>.Instance.BuyGoldTiger();
                        CloseView();
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// DecorationMgr fills this list for each earned item, and whether it is empty decides the
        /// wear button below.
        /// </summary>
        List<DecorationItemInfo> oneClickWearInfoList = new List<DecorationItemInfo>();

        public void SetDataDragon()
        {
            bool isWear = false;//是否有角色装扮
            // The list is cleared so that each call counts only the items it adds.
            oneClickWearInfoList.Clear();
            // Earned rows are the paid-track rewards in the range 0 to the player's current level,
            // shown with background 1.
            var getItems = Singleton<DragonPalaceMgr>.Instance.GetPopupsBetweenCost(0, Singleton<DragonPalaceMgr>.Instance.tigerInfoResult.level);

            foreach (var info in getItems)
            {
                GameObject itemGo = GameObject.Instantiate(m_item);
                // SetParent keeps the world transform by default, so scale and local position are
                // reset afterwards to fit the list layout.
                itemGo.transform.SetParent(m_itemList_get);
                itemGo.transform.localScale = Vector3.one;
                itemGo.transform.localPosition = Vector3.zero;

                showItemInfo(itemGo.transform, info, 1);
                itemGo.SetActive(true);
                //装扮
                isWear = Singleton<DecorationMgr>.Instance.IsRoleItem(info.itemId);
                Singleton<DecorationMgr>.Instance.AddOneClickWearList(oneClickWearInfoList, info.itemId);
            }
            //隐藏不需要展示的节点
            m_getPanel.SetActiveEx(getItems.Length > 0);
            // The earned panel shows only when there is at least one earned row. If isWear is true
            // the wear button stays hidden; otherwise it shows when the wear list is not empty.
            if (isWear)
            {
                m_wearBtn.SetActiveEx(false);
            }
            else
            {
                m_wearBtn.SetActiveEx(oneClickWearInfoList.Count > 0);
            }

            //未解锁，展示未解锁的节点
            if (Singleton<DragonPalaceMgr>.Instance.tigerInfoResult.unlockState == 0)
            {
                // While unlockState is 0, the locked list shows paid-track rewards in the range 0
                // to the free reward count, with background 2. With 10 free rewards, for example,
                // the range is 0 to 10.
                var items = Singleton<DragonPalaceMgr>.Instance.GetPopupsBetweenCost(0, Singleton<DragonPalaceMgr>.Instance.tigerInfoResult.freeRewards.Count);
                foreach (var info in items)
                {
                    GameObject itemGo = GameObject.Instantiate(m_item);
                    itemGo.transform.SetParent(m_itemList_lock);
                    itemGo.transform.localScale = Vector3.one;
                    itemGo.transform.localPosition = Vector3.zero;
                    showItemInfo(itemGo.transform, info, 2);
                    itemGo.SetActive(true);
                }

                //解锁按钮
                m_unLockBtn.SetActive(true);
            }
            else
            {
                // Once the track is unlocked, the locked panel and the unlock button are both
                // hidden.
                m_lockPanel.SetActive(false);
                m_unLockBtn.SetActive(false);
            }
        }

        private void showItemInfo(Transform item, DragonPalaceSupplyPopupsInfo info, int bgIndex = 1)
        {
            // Each row's components are read in a fixed sequence: image, count text, description
            // text, then the two backgrounds.
            UIRuntimeComponents uiComponents = item.GetComponent<UIRuntimeComponents>();
            UIRuntimeComponents uiComponents1 = uiComponents;
            uiComponents1.Reset();
            var image = uiComponents1.CurrentObject() as URLRawImage;
            var countTxt = uiComponents1.CurrentObject() as Text;
            var descTxt = uiComponents1.CurrentObject() as Text;
            var bg = uiComponents1.CurrentObject() as GameObject;
            var bg2 = uiComponents1.CurrentObject() as GameObject;

            // bgIndex 1 shows the first background and 2 shows the second; any other value leaves
            // both as the template had them.
            if (bgIndex == 1)
            {
                bg.SetActive(true);
                bg2.SetActive(false);
            }else if(bgIndex == 2)
            {
                bg.SetActive(false);
                bg2.SetActive(true);
            }

            image.ImgUrl = info.pic;
            // The count goes through ConvertLongNum2DisplayStr and gets an "x" prefix.
            countTxt.text = "x" + GameCommon.ConvertLongNum2DisplayStr(info.count);
            descTxt.text = info.desc;
        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        private void CloseView()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UICityTreasuresBuyTips>();
        }
    }
}
