/*
 * Reward popup listing the items just received and, while the battle pass is not unlocked, the
 * paid items the player could also claim up to the current level. SetData instantiates one
 * template copy per item into the received or locked list, fills each copy through ShowItemInfo,
 * and collects wearable items for the wear button. The buttons close the window, wear the
 * collected items, or open a purchase window chosen by the current period id. Every handled button
 * closes this window together with the firework view. Awake plays a reward sound when the window
 * opens.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DDZ.UI;

namespace DDZ.UI
{
    public class UIFireBattlePassRewardPopups : UIBaseView
    {
        public GameObject m_lockPanel_GameObject;
        public RectTransform m_itemList_lock_RectTransform;
        public RectTransform m_itemList_get_RectTransform;
        public GameObject m_item_GameObject;
        public Text m_descTxt_Text;
        public GameObject m_unLockBtn_GameObject;
        public GameObject m_wearBtn_GameObject;
        List<MButton> ButtonList = new List<MButton>();
        /// <summary>
        /// Filled through DecorationMgr during SetData and passed to OneClickWear by the wear
        /// button; it is cleared at the start of each SetData.
        /// </summary>
        List<DecorationItemInfo> _oneClickWearInfoList = new List<DecorationItemInfo>();
        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            var uigo = gameObject.GetComponent<UIRuntimeComponents>();
            uigo.Reset();
            // Fields are bound by successive CurrentObject calls, so this order must match the
            // component's stored order.
            this.m_lockPanel_GameObject = uigo.CurrentObject() as GameObject;
            this.m_itemList_lock_RectTransform = uigo.CurrentObject() as RectTransform;
            this.m_itemList_get_RectTransform = uigo.CurrentObject() as RectTransform;
            this.m_item_GameObject = uigo.CurrentObject() as GameObject;
            this.m_descTxt_Text = uigo.CurrentObject() as Text;
            this.m_unLockBtn_GameObject = uigo.CurrentObject() as GameObject;
            this.m_wearBtn_GameObject = uigo.CurrentObject() as GameObject;
        }

        //数据注册绑定
        private void RegisterButton()
        {
            var uiComponents = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = uiComponents.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        /// <summary>
        /// 注销按钮
        /// </summary>
        private void UnRegisterButton()
        {
            for (int i = ButtonList.Count - 1; i >= 0; --i)
            {
                var mButton = ButtonList[i];
                RemoveButtonListener(mButton);
            }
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
                mButton.onClick.RemoveAllListeners();
                // Unlike the other two classes, the listener goes straight onto onClick as a
                // lambda that captures this button, so the handler receives it as its argument.
                mButton.onClick.AddListener(() => OnButtonClick(mButton));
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
        private enum MButtonEventID
        {
            /// <summary>
            /// Ids 1 and 2 only close; 3 wears the collected items and then closes; 4 opens a
            /// purchase window and then closes.
            /// </summary>
            _closeBtn = 1,
            _okBtn = 2,
            _wearBtn = 3,
            _unLockBtn = 4
        }
        //注销Awake
        protected override void Awake()
        {
            base.Awake();
            InitView();
            RegisterEventHandler();
            //数据注册绑定
            RegisterButton();
        }
        //注销Destroy
        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterEventHandler();
            //注销按钮
            UnRegisterButton();
        }

        public void InitView()
        {
            SoundMgr.Instance.PlayVoice("common_reward_interface");
        }
        /// <summary>
        /// 注册事件
        /// </summary>
        public void RegisterEventHandler()
        {

        }

        /// <summary>
        /// 取消事件
        /// </summary>
        public void UnRegisterEventHandler()
        {

        }
        public override void OnButtonClick(MButton mButton)
        {
            if (mButton is null)
            {
                return;
            }
            // Base handling runs before the repeat-click check, so it still happens for clicks
            // that this method then ignores.
            base.OnButtonClick(mButton);
            //防止重复点击
            if (mButton.HasBeenClicked())
            {
                return;
            }

            switch (mButton.eventID)
            {
                case (int)MButtonEventID._closeBtn:
                {
                    CloseView();
                    break;
                }
                case (int)MButtonEventID._okBtn:
                {
                    CloseView();
                    break;
                }
                case (int)MButtonEventID._wearBtn:
                {
                    //穿戴
                    Singleton<DecorationMgr>.Instance.OneClickWear(_oneClickWearInfoList);
                    CloseView();
                    break;
                }
                // The purchase window is chosen by the period id of the manager's reward package
                // result; an id with no matching case opens nothing, but the popup still closes.
                case (int)MButtonEventID._unLockBtn:
                    //解锁
                    switch (MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.periodId)
                    {
                        case "20240615":
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UZhouNianBattlePassBuy>();
                            break;
                        case "20240415":
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIXianDanBattlePassBuy>();
                            break;
                        case "20240515":
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIJiaShaBattlePassBuy>();
                            break;
                        case "20240715":
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIJinPaiBattlePassBuy>();
                            break;
                        default:
                            break;
                    }

                    CloseView();
                    break;
                default:
                    break;
            }
        }

        public void SetData(List<FireBattlePassPopupsInfo> list)
        {
            bool isRole = false;
            // Clearing resets the wear list, but earlier instantiated entries are not removed, so
            // each call appends to the list views.
            _oneClickWearInfoList.Clear();
            int len = list.Count;
            for (int i=0;i< len; i++)
            {
                GameObject item = Instantiate(m_item_GameObject, m_itemList_get_RectTransform, true);
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = Vector3.zero;
                ShowItemInfo(item.transform, list[i]);
                item.SetActive(true);
                // isRole is reassigned on each pass, so after the loop it holds the result for the
                // last item only; when it is true the wear button is hidden.
                isRole = Singleton<DecorationMgr>.Instance.IsRoleItem(list[i].itemId);
                Singleton<DecorationMgr>.Instance.AddOneClickWearList(_oneClickWearInfoList, list[i].itemId);
            }
            if(isRole)
            {
                m_wearBtn_GameObject.SetActiveEx(false);
            }
            else
            {
                // Otherwise the wear button appears only when at least one received item was added
                // to the wear list.
                m_wearBtn_GameObject.SetActiveEx(_oneClickWearInfoList.Count>0);
            }
            if (!MonoSingleton<FireBattlePassMgr>.Instance.GetUnlockState())
            {
                // Fetches the paid-track items between level 0 and the current level and shows
                // them in the lock list beside the unlock prompt.
                FireBattlePassPopupsInfo[] infos = MonoSingleton<FireBattlePassMgr>.Instance.GetPopupsBetweenCost(0, MonoSingleton<FireBattlePassMgr>.Instance.GetCurrentLevel());
                len = infos.Length;
                for(int i=0;i< len; i++)
                {
                    GameObject item = Instantiate(m_item_GameObject, m_itemList_lock_RectTransform, true);
                    item.transform.localScale = Vector3.one;
                    item.transform.localPosition = Vector3.zero;
                    ShowItemInfo(item.transform, infos[i], 2);
                    item.SetActive(true);
                }
                m_descTxt_Text.text = "现在解锁通行证，可额外领取";
                m_unLockBtn_GameObject.SetActive(true);
            }
            else
            {
                // The lock panel is hidden only here; the locked branch leaves its active state
                // unchanged.
                m_lockPanel_GameObject.SetActive(false);
                m_unLockBtn_GameObject.SetActive(false);
            }
        }

        private void ShowItemInfo(Transform item, FireBattlePassPopupsInfo info, int bgIndex = 1)
        {
            // Binds the item template's five objects in order: icon, count text, name text and two
            // background objects.
            var uigo = item.GetComponent<UIRuntimeComponents>();
            uigo.Reset();
            var itenIcon = uigo.CurrentObject() as Image;
            var itemCountTxt = uigo.CurrentObject() as Text;
            var itemNameTxt = uigo.CurrentObject() as Text;
            var itemBg1 = uigo.CurrentObject() as GameObject;
            var itemBg2 = uigo.CurrentObject() as GameObject;

            // Only the second background is shown, and its Image gets a quality background chosen
            // from the item id and count.
            itemBg1.SetActiveEx(false);
            itemBg2.SetActiveEx(true);
            GameCommon.LoadItemQualityBgByItemId(itemBg2.GetComponent<Image>(), info.itemId, info.count);
            // The count and name texts may be absent on the template and are skipped when null.
            if (itemCountTxt != null)
            {
                GameCommon.SetItemCountByItemId(itemCountTxt, info.itemId, info.count);
            }
            GameCommon.LoadImageByItemId(itenIcon, "item", info.itemId, "imagePath");
            string itemName;
            // The name is written only when the item config has one; otherwise the template's text
            // stays.
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out itemName, info.itemId, "name"))
            {
                if (itemNameTxt != null)
                {
                    itemNameTxt.text = itemName;
                }
            }
        }

        private void CloseView()
        {
            // The firework view closes together with this popup, since every handled button closes
            // through here.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIFireBattlePassRewardPopups>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DualDanRewardFireworkView>();
        }
    }
}
