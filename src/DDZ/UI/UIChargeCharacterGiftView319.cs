/*
 * Drives a gift-pack purchase screen that tracks how much the player has spent toward a target
 * amount that unlocks a permanent character. On Awake it binds serialized UI references, wires
 * buttons, and fills the screen from the shared ChargeCharacterGiftMgr.infoResult. InitView is
 * rerun whenever the refresh event fires. Product slots, purchase prompts, the reward-tip bubble
 * and the popup-mode layout all read that same manager state. The manager singleton also carries
 * the clicked reward item and its position from a reward click to ResetBubble.
 */
using System;
using System.Collections.Generic;
using Coffee.UIExtensions;
using DDZ;
using DG.Tweening;
using QFramework;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIChargeCharacterGiftView319: UIBaseView
    {
        /// <summary>
        /// Buttons whose listeners this view owns; RegisterButton fills it from the
        /// UIRuntimeComponents on this object and UnRegisterButton empties it.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();
        /// <summary>
        /// Integer IDs compared against MButton.eventID in OnButtonClick; each button's eventID
        /// must match one of these values to get behaviour.
        /// </summary>
        private enum MButtonEventID
        {
            bg = 1,
            _backBtn = 2,
            _closeBtn = 3,
            _infoBtn = 4,
            btnBuy = 5,
            _detailBtn = 6,
        }
        #region Ui
        public Text m_txtDate_Text;
        public Slider m_ui_Slider_Progress_Slider;
        public Text m_ui_lab_gift_tip_Text;
        public Text m_ui_lab_progross_Text;
        public Text m_claimTxt_Text;
        public RectTransform m_ProductRoot_RectTransform;
        public GameObject m_btnBuy_GameObject;
        public GameObject m_ui_image_gotrole_GameObject;
        public RectTransform m_ui_node_role_RectTransform;
        public GameObject m_RoleArea_GameObject;
        public CanvasGroup m_ContentRoot_CanvasGroup;
        public CanvasGroup m_BgRoot_CanvasGroup;
        public Image m_tips_img_reward_Image;
        public Text m_bubbleTips_text_name_Text;
        public Text m_bubbleTips_text_des_Text;
        public GameObject m_BubbleTips_GameObject;
        public GameObject m_closeBtn_GameObject;
        #endregion

        /// <summary>
        /// Countdown coroutine started by InitView and stopped in OnDestroy.
        /// </summary>
        private Coroutine m_coroutine;
        public override void initView()
        {
            base.initView();
            InitUi();
        }

        /// <summary>
        /// Reset rewinds the component's cursor, and each CurrentObject call returns the next
        /// stored reference, so assignment order must match the order the objects were stored in.
        /// Inserting or reordering a line here shifts every later field onto the wrong object, and
        /// the `as` casts then yield null.
        /// </summary>
        public void InitUi()
        {
            var uiObj = this.gameObject.GetComponent<UIRuntimeComponents>();
            uiObj.Reset();
            this.m_txtDate_Text                  = uiObj.CurrentObject() as Text;
            this.m_ui_Slider_Progress_Slider     = uiObj.CurrentObject() as Slider;
            this.m_ui_lab_gift_tip_Text          = uiObj.CurrentObject() as Text;
            this.m_ui_lab_progross_Text          = uiObj.CurrentObject() as Text;
            this.m_claimTxt_Text                 = uiObj.CurrentObject() as Text;
            this.m_ProductRoot_RectTransform     = uiObj.CurrentObject() as RectTransform;
            this.m_btnBuy_GameObject             = uiObj.CurrentObject() as GameObject;
            this.m_ui_image_gotrole_GameObject   = uiObj.CurrentObject() as GameObject;
            this.m_ui_node_role_RectTransform    = uiObj.CurrentObject() as RectTransform;
            this.m_RoleArea_GameObject           = uiObj.CurrentObject() as GameObject;
            this.m_ContentRoot_CanvasGroup       = uiObj.CurrentObject() as CanvasGroup;
            this.m_BgRoot_CanvasGroup            = uiObj.CurrentObject() as CanvasGroup;
            this.m_tips_img_reward_Image         = uiObj.CurrentObject() as Image;
            this.m_bubbleTips_text_name_Text     = uiObj.CurrentObject() as Text;
            this.m_bubbleTips_text_des_Text      = uiObj.CurrentObject() as Text;
            this.m_BubbleTips_GameObject         = uiObj.CurrentObject() as GameObject;
            this.m_closeBtn_GameObject           = uiObj.CurrentObject() as GameObject;
        }

        /// <summary>
        /// The list is taken from the component, so the Contains check in AddButtonListener finds
        /// every button already present; the loop only rebinds each click to OnButtonClick.
        /// </summary>
        void RegisterButton()
        {
            var uiObj = this.gameObject.GetComponent<UIRuntimeComponents>();
            this.ButtonList = uiObj.ButtonList;
            for (var i = ButtonList.Count - 1; i >= 0; i--)
            {
                var btn = ButtonList[i];
                AddButtonListener(btn);
            }
        }

        /// <summary>
        /// Iterates backwards because RemoveButtonListener removes the current element; a forward
        /// loop would skip every other button.
        /// </summary>
        void UnRegisterButton()
        {
            for (var i = ButtonList.Count - 1; i >= 0; i--)
            {
                var btn = ButtonList[i];
                RemoveButtonListener(btn);
            }

            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        /// <summary>
        /// Clears existing listeners first so that calling this twice for the same button still
        /// leaves a single OnButtonClick handler.
        /// </summary>
        public void AddButtonListener(MButton mButton)
        {
            if (mButton == null)return;
            if (!ButtonList.Contains(mButton))
            {
                ButtonList.Add(mButton);
            }
            mButton.RemoveAllListeners();
            mButton.AddListener(OnButtonClick);
        }

        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton == null)return;
            mButton.onClick.RemoveAllListeners();
            ButtonList.Remove(mButton);
        }

        /// <summary>
        /// The scene-name event is sent before base.Awake, and the fields are filled before
        /// InitView runs, because InitView dereferences them.
        /// </summary>
        protected override void Awake()
        {
            EventCenter.Instance.SendEvent(UIEventType.SCENE_NAME_CHANGE,"huodong_chongzhisongjuese");
            base.Awake();
            
            InitView();
            RegisterButton();
            // From() makes both groups fade in from alpha 0 to their current alpha over 0.15
            // seconds.
            m_ContentRoot_CanvasGroup.DOFade(0f, 0.15f).From();
            m_BgRoot_CanvasGroup.DOFade(0f, 0.15f).From();
            SoundMgr.Instance.StopAllVoice();
            // Background music is chosen by the current period ID in infoResult, so that result
            // must already be loaded when the view wakes.
            SoundMgr.Instance.PlayBGAudio(ActivityConfig.BgmDic[MonoSingleton<ChargeCharacterGiftMgr>.Instance.infoResult.periodId], true, true);
        }

        protected override void OnDestroy()
        {
            // Reports the scene name back to the hall, mirroring the event sent in Awake.
            EventCenter.Instance.SendEvent(UIEventType.SCENE_NAME_CHANGE,"hall");
            base.OnDestroy();
            UnRegisterButton();
            StopCoroutine(m_coroutine);
            SoundMgr.Instance.StopRoleVoice();
        }

        public override void OnAddListener()
        {
            // The refresh event reruns InitView in full. A successful store payment only asks the
            // manager for fresh data through RefreshView.
            EventCenter.Instance.Register(UIEventType.UI_DUALDANCHARGECHARACYER_REFRESH, InitView);
            EventCenter.Instance.Register(UIEventType.UI_STORE_PAY_SUCCESS, RefreshView);
            EventCenter.Instance.Register(UIEventType.UI_VIPSTATE_REFRESH, RechargeVipState);
            EventCenter.Instance.Register(UIEventType.UI_FIREPASS_CLICKITEM, ResetBubble);
        }

        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_DUALDANCHARGECHARACYER_REFRESH, InitView);
            EventCenter.Instance.Unregister(UIEventType.UI_STORE_PAY_SUCCESS, RefreshView);
            EventCenter.Instance.Unregister(UIEventType.UI_VIPSTATE_REFRESH, RechargeVipState);
            EventCenter.Instance.Unregister(UIEventType.UI_FIREPASS_CLICKITEM, ResetBubble);
        }

        public void InitView()
        {
            
            // 数据初始化
            var data = MonoSingleton<ChargeCharacterGiftMgr>.Instance.infoResult;
            
            // Both labels embed chargeTarget with rich-text size and colour tags.
            m_claimTxt_Text.text = $"{data.chargeTarget}元<size=30>购买所有礼包</size>";
            m_ui_lab_gift_tip_Text.text = $"购买礼包达到{data.chargeTarget}元<color=#FFF226>获得永久角色</color>";
            // A new countdown coroutine is started on every InitView call, and the field keeps
            // only the latest one.
            m_coroutine = StartCoroutine(GameCommon.IELeftTimeCountdown(m_txtDate_Text,data.leftTime,"剩余时间：",""));
            // The cast to float avoids integer division; for example, chargeCount 300 and
            // chargeTarget 648 give a slider value of about 0.463.
            m_ui_Slider_Progress_Slider.value = (float)data.chargeCount / data.chargeTarget;
            m_ui_lab_progross_Text.text = $"{data.chargeCount}/{data.chargeTarget}";
            // The buy-all button shows only when discountProduct exists and remain is exactly 1. A
            // null discountProduct makes the comparison false, which hides the button.
            m_btnBuy_GameObject.SetActiveEx(data.discountProduct?.remain == 1);//礼包全部购买的按钮
            m_ui_image_gotrole_GameObject.SetActiveEx(data.roleReceived == 1);
            // The progress bar hides once the role is received, and the received badge takes its
            // place.
            m_ui_Slider_Progress_Slider.gameObject.SetActiveEx(data.roleReceived == 0);
            
            UpdateProductList();
            RechargeVipState();

            // The model is loaded only while the node is empty, so repeated InitView calls from
            // refresh events do not stack duplicate role models.
            if (m_ui_node_role_RectTransform.childCount == 0)
            {
                var roleId = MonoSingleton<ChargeCharacterGiftMgr>.Instance.infoResult.role.itemId;
                GameCommon.LoadRole3D(m_ui_node_role_RectTransform, roleId, go =>
                {
                    GameCommon.SetGameObjectLayer(go, "3DRoles");
                    var controller = go.GetComponent<RoleController>();
                    // Each load adds another ParentEventDispatcher to the role area.
                    m_RoleArea_GameObject.AddComponent<ParentEventDispatcher>();
                    
                    GameCommon.DelayExecute(2f, _ =>
                    {
                        // The Unity null check skips the animation if the model was destroyed
                        // during the 2-second delay.
                        if (controller)
                        {
                            controller.PlayRelax(3f);
                            controller.SetCurrentActionDataToBase();
                        }
                    });
                });
            }
            
            CheckPopMode();
        }
        
        
        private void RefreshView()
        {
            MonoSingleton<ChargeCharacterGiftMgr>.Instance.SendBaseReqInfo();
        }
        
        
        private void RechargeVipState() { }

        /// <summary>
        /// Each child of ProductRoot is one product slot, matched by index to
        /// infoResult.productList. Slots without UIRuntimeComponents are left untouched, and slots
        /// past the end of the list are hidden.
        /// </summary>
        private void UpdateProductList()
        {
            for (int i = 0; i < m_ProductRoot_RectTransform.childCount; i++)
            {
                //奖励的物品
                var reward = m_ProductRoot_RectTransform.GetChild(i).gameObject;
                if (reward.transform.gameObject.TryGetComponent(out UIRuntimeComponents uiObj))
                {
                    // Components are read in stored order as in InitUi. The UIParticle is read
                    // only to advance the cursor.
                    uiObj.Reset();
                    var ui_lab_tips_Text =  uiObj.CurrentObject() as Text;
                    var ui_lab_price_Text =  uiObj.CurrentObject() as MText;
                    //奖励盒子
                    var ui_node_gift_RectTransform = uiObj.CurrentObject() as RectTransform;
                    var ui_btn_buy_Image = uiObj.CurrentObject() as Image;
                    var ui_btn_Buy_btn_MButton = uiObj.CurrentObject() as MButton;
                    var uiShiny = uiObj.CurrentObject() as UIShiny;
                    var _ = uiObj.CurrentObject() as UIParticle;

                    if (i < MonoSingleton<ChargeCharacterGiftMgr>.Instance.infoResult.productList.Count)
                    {
                        var item = MonoSingleton<ChargeCharacterGiftMgr>.Instance.infoResult.productList[i];

                        ui_lab_tips_Text.text = $"{item.price}元购买";
                        ui_lab_price_Text.text = "原价:" + item.clientParams.originalPrice + "元";
                        
                        ui_node_gift_RectTransform.gameObject.SetActiveEx(item.items.Count>0);
                        // A sold-out product (remain 0) gets a non-interactable button, no shine,
                        // a greyed image and dark-grey tip text.
                        ui_btn_Buy_btn_MButton.interactable = item.remain > 0;
                        uiShiny.enabled = item.remain > 0;
                        ui_btn_buy_Image.SetGray(item.remain < 1);
                        
                        if (item.remain < 1)
                        {
                            ui_lab_tips_Text.color = new Color(0.125f, 0.125f, 0.125f);
                        }

                        //购买按钮
                        ui_btn_Buy_btn_MButton.RemoveAllListeners();
                        // The lambda captures this iteration's item, so each slot buys its own
                        // product.
                        ui_btn_Buy_btn_MButton.onClick.AddListener(() =>
                        {
                            ResetBubble(0);
                            if (MonoSingleton<ChargeCharacterGiftMgr>.Instance.infoResult!=null)
                            {
                                // While the discount bundle still has remain above 0, the player
                                // is warned that buying one pack forfeits the bundle price and may
                                // pick either purchase. Otherwise the single pack is bought
                                // directly.
                                if (MonoSingleton<ChargeCharacterGiftMgr>.Instance.infoResult.discountProduct?.remain > 0)
                                {
                                    MonoSingleton<UINoticeTip>.Instance.ShowTwoButtonTip("提示",
                                        $"一次性购买所有礼包，仅需{MonoSingleton<ChargeCharacterGiftMgr>.Instance.infoResult?.discountProduct?.price}元，购买单个礼包之后无法享受此优惠", 
                                        "购买此礼包","购买所有礼包", 
                                        () =>
                                        {
                                            MonoSingleton<StoreMgr>.Instance.BuyProduct(item.buyType, item.productId,
                                                item.price.ToString(), item.name, "1");
                                        }, 
                                        BuyAllGift, 
                                        () => { }, 
                                        true);
                                }
                                else
                                {
                                    MonoSingleton<StoreMgr>.Instance.BuyProduct(item.buyType, item.productId,
                                        item.price.ToString(), item.name, "1");
                                }

                            }
                        });

                        //奖励预览
                        for (int j = 0; j < ui_node_gift_RectTransform.childCount; j++)
                        {
                            // A reward cell is filled only if it has an icon Image at child 0, a
                            // count Text at child 1, a background Image on itself, and a matching
                            // entry in item.items. Otherwise it keeps whatever it showed before.
                            var rewardGo = ui_node_gift_RectTransform.GetChild(j).gameObject;
                            var rewardBg = rewardGo.GetComponent<Image>();

                            //图标 / item_count
                            if (rewardGo.transform.childCount > 1
                                && rewardGo.transform.GetChild(0).TryGetComponent(out Image itemImage)
                                && rewardGo.transform.GetChild(1).TryGetComponent(out Text itemCount)
                                && rewardBg != null && j < item.items.Count)
                            {
                                var rewardItem = item.items[j];
                                GameCommon.LoadImageByItemId(itemImage,"item",rewardItem.itemId);
                                GameCommon.LoadItemQualityBgByItemId(rewardBg,rewardItem.itemId,rewardItem.count);
                                GameCommon.SetItemCountByItemId(itemCount,rewardItem.itemId,rewardItem.count);
                                
                                // 点击物品查看详情
                                var rewardBgBtn = rewardGo.GetComponent<Button>();
                                rewardBgBtn.onClick.RemoveAllListeners();
                                rewardBgBtn.onClick.AddListener(() =>
                                {
                                    // The item and its world position are stored on the manager
                                    // first, because ResetBubble(1) reads both back from there.
                                    MonoSingleton<ChargeCharacterGiftMgr>.Instance.TipsItemIdInfo = rewardItem;
                                    MonoSingleton<ChargeCharacterGiftMgr>.Instance.tipsPos = rewardGo.transform.position;
                                    ResetBubble(1);
                                });
                            }
                        }
                    }
                    else
                    {
                        reward.SetActiveEx(false);
                    }
                }
            }
        }

        public override void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
                return;
            // The base handler runs before the HasBeenClicked guard, so it still sees every click,
            // including ones filtered out below.
            base.OnButtonClick(mButton);
            if (mButton.HasBeenClicked())
                return;

            // Any handled button press closes an open reward bubble.
            ResetBubble(0);
            int eventID = mButton.eventID;

            switch (eventID)
            {
                case (int)MButtonEventID.bg:
                    break;
                // The back button refreshes activity-collection info before closing. The close
                // button instead closes and sends the push-window-closed event.
                case (int)MButtonEventID._backBtn:
                    CloseView();
                    break;
                case (int)MButtonEventID._closeBtn:
                    DDZUIMgr.Instance.CloseWindow<UIChargeCharacterGiftView319>();
                    EventCenter.Instance.SendEvent(UIEventType.UI_PUSH_WINDOW_CLOSED);

                    break;
                case (int)MButtonEventID._infoBtn:
                    var ruleKey = "chargeCharacterZuQiu";

                    // Title and content are set only when present in the rule config. The rule
                    // window and the analytics event are skipped entirely if the rule key is not
                    // found.
                    if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("rule", out var ruleConfig, ruleKey))
                    {
                        CommonRuleViewData commonRuleViewData = new CommonRuleViewData();
                        // title
                        if (ruleConfig.TryGetString(out string title, "title"))
                        {
                            commonRuleViewData.title = title;
                        }

                        // content
                        if (ruleConfig.TryGetString(out string content, "content"))
                        {
                            commonRuleViewData.content = content;
                        }

                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICommonRule>(curData: commonRuleViewData);
                        var label2 = new string[] { "card1", "rule" };
                        GAManager.Instance.track(GAManager.EventType.game, "charge_character", label2);
                    }

                    break;
                case (int)MButtonEventID.btnBuy:
                    BuyAllGift();
                    break;
                case (int)MButtonEventID._detailBtn:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Buys the discount bundle using its buyType, productId, price and name, with the same
        /// trailing argument as single-pack purchases.
        /// </summary>
        private void BuyAllGift()
        {
            if (MonoSingleton<ChargeCharacterGiftMgr>.Instance.infoResult != null)
            {
                MonoSingleton<StoreMgr>.Instance.BuyProduct(
                    MonoSingleton<ChargeCharacterGiftMgr>.Instance.infoResult.discountProduct.buyType,
                    MonoSingleton<ChargeCharacterGiftMgr>.Instance.infoResult.discountProduct.productId,
                    MonoSingleton<ChargeCharacterGiftMgr>.Instance.infoResult.discountProduct.price.ToString(),
                    MonoSingleton<ChargeCharacterGiftMgr>.Instance.infoResult.discountProduct.name, "1");
            }
        }

        /// <summary>
        /// 物品提示气泡
        /// </summary>
        /// <param name="isOpen"></param>
        private void ResetBubble(int isOpen)
        {
            //可领取状态显示
            if (isOpen == 1)
            {
                // Positions the bubble at the stored world position of the clicked reward, which
                // is in world space, like the value saved from rewardGo.transform.position.
                m_BubbleTips_GameObject.SetActiveEx(true);
                m_BubbleTips_GameObject.GetComponent<RectTransform>().position = MonoSingleton<ChargeCharacterGiftMgr>.Instance.tipsPos;
                var ChargeCharacterRewardItem = MonoSingleton<ChargeCharacterGiftMgr>.Instance.TipsItemIdInfo;
                // With no stored item, the bubble still opens but keeps the icon and texts from
                // the previous item.
                if (ChargeCharacterRewardItem != null)
                {
                    GameCommon.LoadImageByItemId(this.m_tips_img_reward_Image,"item",ChargeCharacterRewardItem.itemId);
                    if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("item", out var itemConfig,ChargeCharacterRewardItem.itemId))
                    {
                        // title
                        if (itemConfig.TryGetString(out string nameContent, "name"))
                        {
                            // Name and description are replaced only when the item config has
                            // those keys; otherwise the previous text stays.
                            m_bubbleTips_text_name_Text.text = nameContent;
                        }
                        if (itemConfig.TryGetString(out string desContent, "desc"))
                        {
                            m_bubbleTips_text_des_Text.text = desContent;
                        }
                    }
                }
            }
            else
            {
                // Any isOpen value other than 1 hides the bubble, which is why callers pass 0 to
                // close it.
                m_BubbleTips_GameObject.SetActiveEx(false);
            }
        }

        private void CloseView()
        {
            Singleton<ActivityCollectionMgr>.Instance.ReqActivityCollectionInfo();
            DDZUIMgr.Instance.CloseWindow<UIChargeCharacterGiftView319>();
        }

        /// <summary>
        /// 检查弹出模式
        /// </summary>
        private void CheckPopMode()
        {
            // Popup mode applies only when the activity collection window is not open. In that
            // case the full-screen activity layout is turned into a dimmed popup.
            if (DDZUIMgr.Instance.GetWindowView<UIActivityCollectionView>() == null)
            {
                // 背景控制
                
                // 1. 隐藏原有背景图片
                var image1 = m_BgRoot_CanvasGroup.transform.GetChild(0).GetComponent<Image>();
                if (image1 != null)
                {
                    // Clearing the sprite and setting 95%-opaque black turns the first background
                    // child into a dark overlay.
                    image1.sprite = null;
                    image1.color = new Color(0f, 0, 0, 0.95f);
                }
                
                // 2. 隐藏背景2，保持弹窗效果
                var bg2 = m_BgRoot_CanvasGroup.transform.GetChild(1);
                if (bg2 != null)
                {
                    bg2.gameObject.SetActive(false);
                }
                
                //隐藏其他节点 内容控制
                for (var i = 0; i <= 5; i++)
                {
                    var child = m_ContentRoot_CanvasGroup.transform.GetChild(i);
                    if (child != null) child.gameObject.SetActive(false);
                }
                m_closeBtn_GameObject.SetActive(true);

                var data = MonoSingleton<ChargeCharacterGiftMgr>.Instance.infoResult;
                
                if (data!=null)
                {
                    // Collects each product's price in list order; prices 6, 30 and 68 would give
                    // [6, 30, 68] for the gift recommendation.
                    List<int> recommendList = new List<int>();
                    for (int i = 0; i < data.productList.Count; ++i)
                    {
                        recommendList.Add(data.productList[i].price);
                    }
                    
                    Singleton<GiftRecommendMgr>.Instance.ShowGiftTip(m_ContentRoot_CanvasGroup.transform, recommendList, GiftType.ChargeRole);
                }
            }
            
        }
    }
}
