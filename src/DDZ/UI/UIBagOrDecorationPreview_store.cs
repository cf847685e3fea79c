/*
 * Drives a store or bag preview panel for one decoration item: its picture or effect, its
 * ownership or price buttons, and its preview audio. Awake fills the widget fields from
 * UIRuntimeComponents and collects the buttons. The first SetDate call runs Init, which builds the
 * effect camera's render texture and only then subscribes to the show, hide, role-position and
 * hide-common events. After that, a UI_STORE_DECORATION_DETAIL_SHOW event reaches ShowView, which
 * calls SetDate; SetDate lays out the buttons, loads the preview, and restarts the effect loop and
 * the voice preview. Clicking a price runs CheckGAType and then OnClickBuy, which either opens a
 * store window when the balance is short or asks DecorationMgr to buy.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using FMODUnity;
using QFramework;
using EvmeTia;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;
using Random = System.Random;

namespace DDZ.UI
{
    public class UIBagOrDecorationPreview_store : DDZMonoBehaviour
    {
        /// <summary>
        /// Every widget field below is reassigned by InitUi during Awake, so whatever the Inspector
        /// holds for them is replaced at runtime.
        /// </summary>
        public GameObject m_commonGObj_GameObject;
        public URLRawImage m_headPic_URLRawImage;
        public URLRawImage m_pic_URLRawImage;
        public GameObject m_touse_GameObject;
        public Text m_Text;
        public URLRawImage m_onePic_URLRawImage;
        public GameObject m_clolcOrBubble_GameObject;
        public GameObject m_voiceNode_GameObject;
        public GameObject m_effectGObj_GameObject;
        public GameObject m_effect_GameObject;
        public GameObject m_effectShowNode_GameObject;
        public GameObject m_effectShow_GameObject;
        public MButton m_btn_goto_MButton;
        public Text m_txt_inPic_Text;
        public Text m_voice_text_Text;
        public Button m_voice_btn_Button;
        public GameObject m_haveGObj_GameObject;
        public GameObject m_twoBtnGObj_GameObject;
        public MButton m_MButton1_MButton;
        public Text m_TextCost1_Text;
        public URLRawImage m_RawImage1_URLRawImage;
        public MButton m_MButton2_MButton;
        public Text m_TextCost2_Text;
        public URLRawImage m_RawImage2_URLRawImage;
        public Text m_Text1_Text;
        public Text m_Text2_Text;
        public GameObject m_mask_GameObject;
        public MButton m_btn_role_goto_MButton;
        public Text m_Text_role_Text;
        public Text m_TextName_Text;
        public GameObject m_Image_GameObject;
        public MButton m_checkBtn_MButton;
        public MButton m_xiangQingBtn_MButton;
        public GameObject m_suiPianGObj_GameObject;
        public Text m_suiPianText_Text;
        public Text m_jiNengText_Text;
        public GameObject m_jiJiaGObj_GameObject;
        public Image m_xiangQingIcon_Image;
        public GameObject m_xangQingRed_GameObject;

// generated codes above ...

        private enum MButtonEventID
        {
            btn_role_goto = 1,

            btn_goto = 2,

            MButton1 = 3,

            MButton2 = 4,

            checkBtn = 5,

            xiangQingBtn = 6,
        }

        /// <summary>
        /// The item whose buttons were last laid out; showButtonState stores it and SetCommonObjPos
        /// reads its tabId, including when the role-position event calls SetCommonObjPos later.
        /// </summary>
        private DecorationShowItem curItem;

        /// <summary>
        /// RegisterButton replaces this with the list that UIRuntimeComponents exposes;
        /// UnRegisterButton empties it on destroy.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();

        /// <summary>
        /// After Reset, the same CurrentObject() call fills every field one after another, so the
        /// order of these assignments is tied to the order in which the component stores its
        /// objects. Moving, adding or removing a line shifts every field after it. Each as-cast
        /// yields null instead of throwing when an entry has a different type, so a mismatch only
        /// shows up later as a null widget.
        /// </summary>
        public void InitUi()
        {
            var components = gameObject.GetComponent<UIRuntimeComponents>();
            components.Reset();
            m_commonGObj_GameObject = components.CurrentObject() as GameObject;
            m_headPic_URLRawImage = components.CurrentObject() as URLRawImage;
            m_pic_URLRawImage = components.CurrentObject() as URLRawImage;
            m_touse_GameObject = components.CurrentObject() as GameObject;
            m_Text = components.CurrentObject() as Text;
            m_onePic_URLRawImage = components.CurrentObject() as URLRawImage;
            m_clolcOrBubble_GameObject = components.CurrentObject() as GameObject;
            m_voiceNode_GameObject = components.CurrentObject() as GameObject;
            m_effectGObj_GameObject = components.CurrentObject() as GameObject;
            m_effect_GameObject = components.CurrentObject() as GameObject;
            m_effectShowNode_GameObject = components.CurrentObject() as GameObject;
            m_effectShow_GameObject = components.CurrentObject() as GameObject;
            m_btn_goto_MButton = (components.CurrentObject() as MButton);
            m_txt_inPic_Text = components.CurrentObject() as Text;
            m_voice_text_Text = components.CurrentObject() as Text;
            m_voice_btn_Button = components.CurrentObject() as Button;
            m_haveGObj_GameObject = components.CurrentObject() as GameObject;
            m_twoBtnGObj_GameObject = components.CurrentObject() as GameObject;
            m_MButton1_MButton = (components.CurrentObject() as MButton);
            m_TextCost1_Text = components.CurrentObject() as Text;
            m_RawImage1_URLRawImage = components.CurrentObject() as URLRawImage;
            m_MButton2_MButton = (components.CurrentObject() as MButton);
            m_TextCost2_Text = components.CurrentObject() as Text;
            m_RawImage2_URLRawImage = components.CurrentObject() as URLRawImage;
            m_Text1_Text = components.CurrentObject() as Text;
            m_Text2_Text = components.CurrentObject() as Text;
            m_mask_GameObject = components.CurrentObject() as GameObject;
            m_btn_role_goto_MButton = (components.CurrentObject() as MButton);
            m_Text_role_Text = components.CurrentObject() as Text;
            m_TextName_Text = components.CurrentObject() as Text;
            m_Image_GameObject = components.CurrentObject() as GameObject;
            m_checkBtn_MButton = (components.CurrentObject() as MButton);
            m_xiangQingBtn_MButton = (components.CurrentObject() as MButton);
            m_suiPianGObj_GameObject = components.CurrentObject() as GameObject;
            m_suiPianText_Text = components.CurrentObject() as Text;
            m_jiNengText_Text = components.CurrentObject() as Text;
            m_jiJiaGObj_GameObject = components.CurrentObject() as GameObject;
            m_xiangQingIcon_Image = components.CurrentObject() as Image;
            m_xangQingRed_GameObject = components.CurrentObject() as GameObject;
        }

        /// <summary>
        /// 注册界面上所有需要监听的按钮
        /// </summary>
        private void RegisterButton()
        {
            UIRuntimeComponents components = gameObject.GetComponent<UIRuntimeComponents>();
            this.ButtonList = components.ButtonList;
            // Each button already comes from ButtonList, so AddButtonListener's Contains check
            // passes and nothing is appended during the loop; the call only strips the listeners
            // the button already had.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mB = ButtonList[i];
                AddButtonListener(mB);
            }
        }

        private void UnRegisterButton()
        {
            // Walks backwards because RemoveButtonListener removes the current element from
            // ButtonList; going from the end keeps the lower indices valid while the list shrinks.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mB = ButtonList[i];
                RemoveButtonListener(mB);
            }

            ButtonList.Clear();
            // After Clear the list is empty, so TrimExcess drops its spare capacity as well.
            ButtonList.TrimExcess();
        }

        /// <summary>
        /// A null button is ignored and a button already in ButtonList is not added twice; the
        /// button then loses all its listeners, and click handlers are attached later through
        /// MButton.AddListener.
        /// </summary>
        public void AddButtonListener(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }

            if (!ButtonList.Contains(mButton))
            {
                ButtonList.Add(mButton);
            }

            mButton.RemoveAllListeners();
        }

        /// <summary>
        /// Clears the onClick event itself rather than calling MButton.RemoveAllListeners.
        /// List.Remove returns false without throwing when the button is not in the list.
        /// </summary>
        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton == null) return;
            mButton.onClick.RemoveAllListeners();
            ButtonList.Remove(mButton);
        }

        /// <summary>
        /// Only resolves widgets and collects buttons; event subscriptions and the render texture
        /// wait for Init on the first SetDate.
        /// </summary>
        protected void Awake()
        {
            InitUi();
            RegisterButton();
        }

        /// <summary>
        /// The analytics label chosen by CheckGAType and passed to TrackExchangeSuccess in
        /// OnClickBuy. When bagOrStoreCurType matches no case, the label from the previous purchase
        /// stays.
        /// </summary>
        private string type;
        private GAHelper.GAEventName enumType;

        /// <summary>
        /// Picks one of three layouts. An owned item (own == 1) shows the owned marker and hides
        /// every buy button. An unowned item with an empty buyType shows the goto button only when
        /// activity_link is set. An unowned item with buyType "exchange" shows one or two price
        /// buttons. With an empty buyType and no activity_link, or any other buyType, the goto and
        /// price buttons are left as they were. The "to use" node is hidden only when isWore == 1.
        /// </summary>
        private void showButtonState(DecorationShowItem item)
        {
            GameObjectEx.SetActiveEx(m_btn_role_goto_MButton.gameObject, false);
            GameObjectEx.SetActiveEx(m_touse_GameObject, !(item.isWore == 1));
            curItem = item;
            // Passing 0 gives the slower 0.15 s delay for the Role tab's deferred repositioning.
            SetCommonObjPos(0);
            if (item.own == 1)
            {
                GameObjectEx.SetActiveEx(m_twoBtnGObj_GameObject, false);
                GameObjectEx.SetActiveEx(m_haveGObj_GameObject, true);
                GameObjectEx.SetActiveEx(m_btn_goto_MButton.gameObject, false);
            }
            else
            {
                GameObjectEx.SetActiveEx(m_haveGObj_GameObject.gameObject, false);

                if (string.IsNullOrEmpty(item.buyType))
                {
                    if (item.activity_link != null)
                    {
                        GameObjectEx.SetActiveEx(m_btn_goto_MButton.gameObject, true);
                        GameObjectEx.SetActiveEx(m_twoBtnGObj_GameObject, false);
                        m_Text.text = item.activity_link.param.title;
                        m_Text.color = new Color(0.5647059f, 0.047058824f, 0.047058824f);
                        // The goto handler is cleared before it is added, so showing item after
                        // item keeps a single GoToOther callback, bound to the item captured here.
                        m_btn_goto_MButton.onClick.RemoveAllListeners();
                        m_btn_goto_MButton.onClick.AddListener(() => { GoToOther(item); });
                    }
                }
                else if (item.buyType.Equals("exchange"))
                {
                    GameObjectEx.SetActiveEx(m_btn_goto_MButton.gameObject, false);
                    GameObjectEx.SetActiveEx(m_twoBtnGObj_GameObject, true);
                    // Without an alternative product, only the first price button is used: it
                    // shows the cost count, the units text and the cost item's icon, and it buys
                    // productId.
                    if (item.otherProduct == null)
                    {
                        GameObjectEx.SetActiveEx(m_MButton2_MButton.gameObject, false);
                        m_TextCost1_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(item.cost.count);
                        m_Text1_Text.text = item.units;
                        GameCommon.LoadRawImageByItemId(
                            m_RawImage1_URLRawImage.GetComponent<RawImage>(), "item",
                            item.cost.itemId, "imagePath");
                        this.m_MButton1_MButton.AddListener(m_MButton1_MButton => { OnClickBuy(item.cost, item.productId); });
                    }
                    else
                    {
                        GameObjectEx.SetActiveEx(m_MButton2_MButton.gameObject, true);
                        // The units string decides the slot order. When otherProduct.units equals
                        // "永久", the alternative product goes in slot 2 and the main product in
                        // slot 1. Otherwise the alternative goes in slot 1 and the main product in
                        // slot 2. Either way, each button buys the product whose cost it shows.
                        if (item.otherProduct.units.Equals("永久"))
                        {
                            m_TextCost2_Text.text =
                                GameCommon.ConvertLongNum2DisplayStrNew(item.otherProduct.cost.count);
                            m_Text2_Text.text = item.otherProduct.units;
                            GameCommon.LoadRawImageByItemId(
                                m_RawImage2_URLRawImage.GetComponent<RawImage>(), "item",
                                item.otherProduct.cost.itemId, "imagePath");
                            this.m_MButton2_MButton.AddListener(m_MButton2_MButton =>
                            {
                                OnClickBuy(item.otherProduct.cost, item.otherProduct.productId);
                            });

                            m_TextCost1_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(item.cost.count);
                            m_Text1_Text.text = item.units;
                            GameCommon.LoadRawImageByItemId(
                                m_RawImage1_URLRawImage.GetComponent<RawImage>(), "item",
                                item.cost.itemId, "imagePath");
                            this.m_MButton1_MButton.AddListener(m_MButton1_MButton => { OnClickBuy(item.cost, item.productId); });
                        }
                        else
                        {
                            m_TextCost1_Text.text =
                                GameCommon.ConvertLongNum2DisplayStrNew(item.otherProduct.cost.count);
                            m_Text1_Text.text = item.otherProduct.units;
                            GameCommon.LoadRawImageByItemId(
                                m_RawImage1_URLRawImage.GetComponent<RawImage>(), "item",
                                item.otherProduct.cost.itemId, "imagePath");
                            this.m_MButton1_MButton.AddListener(m_MButton1_MButton =>
                            {
                                OnClickBuy(item.otherProduct.cost, item.otherProduct.productId);
                            });

                            m_TextCost2_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(item.cost.count);
                            m_Text2_Text.text = item.units;
                            GameCommon.LoadRawImageByItemId(
                                m_RawImage2_URLRawImage.GetComponent<RawImage>(), "item",
                                item.cost.itemId, "imagePath");
                            this.m_MButton2_MButton.AddListener(m_MButton2_MButton => { OnClickBuy(item.cost, item.productId); });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Positions the shared info panel. For a non-Role tab it sits at local (420, 0, 0). For
        /// the Role tab, the 3D role's world position is projected to the screen by the 3D camera
        /// and then back into the UI camera's world space. Only the x of that point is applied; y
        /// and z keep their current values. The role-position event calls this too, with isDoTween
        /// == 1 meaning no delay and any other value a 0.15 s delay.
        /// </summary>
        private void SetCommonObjPos(int isDoTween)
        {
            Vector3 pos = new Vector3(420f, 0, 0);
            if (curItem.tabId == (int) DecorationType.Role) {
                pos = Singleton<DDZ3DMgr>.Instance.Get3dCamera()
                        .WorldToScreenPoint(Singleton<DDZ3DMgr>.Instance.GetRolePosition());
                pos = MonoSingleton<DDZUIMgr>.Instance.uicamera.ScreenToWorldPoint(pos);
                // pos is captured by the closure, so the delayed callback applies the point
                // computed now, not the role's position when the delay ends.
                GameCommon.DelayExecute(isDoTween == 1 ? 0f : 0.15f, o =>
                {
                    Vector3 localPos = m_commonGObj_GameObject.transform.position;
                    m_commonGObj_GameObject.transform.position = new Vector3(pos.x, localPos.y, localPos.z);
                });
            }
            else
            {
                m_commonGObj_GameObject.transform.localPosition = pos;
            }
            
            // The panel is activated right away, even on the Role tab, where the new x is applied
            // only after the delay.
            GameObjectEx.SetActiveEx(m_commonGObj_GameObject, true);
        }
        
        /// <summary>
        /// Handler for UI_JIJIACHOUJIANG_HIDE_COMMONGOBJ; the next SetCommonObjPos call activates
        /// the panel again.
        /// </summary>
        private void HideCommonGObj()
        {
            GameObjectEx.SetActiveEx(m_commonGObj_GameObject, false);
        }

        /// <summary>
        /// CheckGAType runs first so that type holds the right label when TrackExchangeSuccess
        /// fires. A null cost ends here after that click tracking. When count &gt; 0, three
        /// currencies are checked against the local balance: "user:chip" against chip, "item:1311"
        /// against diamond and "item:6666" against glory; any other cost item goes straight to the
        /// purchase. Example: a 500 chip cost with 300 chips opens the in-game store on its "item"
        /// tab and returns, while with 800 chips it tracks success and calls BuyDecorationItem.
        /// </summary>
        private void OnClickBuy(DecorationCost costEpty,string _productId)
        {
            CheckGAType();
            if (costEpty != null)
            {
                // The cast to long is only for the balance comparisons; BuyDecorationItem still
                // receives the original costEpty.count.
                var count = (long) costEpty.count;
                if (count > 0)
                {
                    if (costEpty.itemId.Equals("user:chip"))
                    {
                        if (count > UserData.Instance.chip)
                        {
                            // The two events are sent from the window-opened callback, so the
                            // store view exists when it is told which tab to show first.
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIStoreViewInGame>((view) =>
                            {
                                EventCenter.Instance.SendEvent(1100);
                                EventCenter.Instance.SendEvent(UIEventType.UI_STORE_IN_GAME_TAB_FIRST_SHOW, "item");
                            });
                            return;
                        }
                    }
                    else if (costEpty.itemId.Equals("item:1311"))
                    {
                        if (count > UserData.Instance.diamond)
                        {
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIStoreViewInGame>((view) =>
                            {
                                EventCenter.Instance.SendEvent(1100);
                                EventCenter.Instance.SendEvent(UIEventType.UI_STORE_IN_GAME_TAB_FIRST_SHOW, "diamond");
                            });
                            return;
                        }
                    }
                    else
                    {
                        if (costEpty.itemId.Equals("item:6666"))
                        {
                            if (count > UserData.Instance.glory)
                            {
                                // A short glory balance opens a different window, with no tab
                                // event.
                                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIStoreToolsJump>();
                                return;
                            }
                        }
                    }
                }

                // Success is tracked before the purchase request is made; the result of
                // BuyDecorationItem is not awaited here.
                MonoSingleton<GAHelper>.Instance.TrackExchangeSuccess(type, _productId);
                Singleton<DecorationMgr>.Instance.BuyDecorationItem(_productId, costEpty.count, costEpty.itemId);
            }
        }

        /// <summary>
        /// Chooses the analytics label from BagMgr's current store tab, not from the item's own
        /// tabId, and tracks the matching tab-buy event. Scene and Scene3d share one label. The
        /// closing click event uses itemData.productId, the main product of the shown item, even
        /// when the alternative product is the one being bought.
        /// </summary>
        private void CheckGAType()
        {
            switch ((DecorationType) MonoSingleton<BagMgr>.Instance.bagOrStoreCurType)
            {
                case DecorationType.Role:
                    type = "zbRolebuy";
                    enumType = GAHelper.GAEventName.zbclockget;
                    MonoSingleton<GAManager>.Instance.track("DecorationClockTabBuy");
                    break;
                case DecorationType.Clock:
                    type = "zbclockbuy";
                    enumType = GAHelper.GAEventName.zbclockget;
                    MonoSingleton<GAManager>.Instance.track("DecorationClockTabBuy");
                    break;
                case DecorationType.HeadFrame:
                    enumType = GAHelper.GAEventName.zbframeget;
                    type = "zbframebuy";
                    MonoSingleton<GAManager>.Instance.track("DecorationAvatarBoxTabBuy");
                    break;
                case DecorationType.Bubble:
                    enumType = GAHelper.GAEventName.zbdialogboxget;
                    type = "zbdialogboxbuy";
                    MonoSingleton<GAManager>.Instance.track("DecorationBubbleTabBuy");
                    break;
                case DecorationType.Emoji:
                    enumType = GAHelper.GAEventName.zbemojiget;
                    type = "zbemojibuy";
                    MonoSingleton<GAManager>.Instance.track("DecorationMagicTabBuy");
                    break;
                case DecorationType.Pendant:
                    enumType = GAHelper.GAEventName.zbaccessoryget;
                    type = "zbaccessorybuy";
                    MonoSingleton<GAManager>.Instance.track("DecorationMagicTabBuy");
                    break;
                case DecorationType.UserHead:
                    enumType = GAHelper.GAEventName.zbheadget;
                    type = "zbheadbuy";
                    MonoSingleton<GAManager>.Instance.track("DecorationHeadTabBuy");
                    break;
                case DecorationType.Effect:
                    enumType = GAHelper.GAEventName.zbheadget;
                    type = "zbeffectbuy";
                    MonoSingleton<GAManager>.Instance.track("DecorationEffectTabBuy");
                    break;
                case DecorationType.Voice:
                    enumType = GAHelper.GAEventName.zbheadget;
                    type = "zbvoicebuy";
                    MonoSingleton<GAManager>.Instance.track("DecorationVoiceTabBuy");
                    break;
                case DecorationType.Scene:
                    enumType = GAHelper.GAEventName.zbheadget;
                    type = "zbscenebuy";
                    MonoSingleton<GAManager>.Instance.track("DecorationSceneTabBuy");
                    break;
                case DecorationType.Scene3d:
                    enumType = GAHelper.GAEventName.zbheadget;
                    type = "zbscenebuy";
                    MonoSingleton<GAManager>.Instance.track("DecorationSceneTabBuy");
                    break;
            }

            MonoSingleton<GAHelper>.Instance.TrackExchangeClick(itemData.productId);
        }

        /// <summary>
        /// Runs when the activity goto button is clicked. A disabled link only shows its tips text.
        /// An enabled link is dispatched on the exact action string, and an action not listed here
        /// does nothing. The three store-tab actions set bagOrStoreCurType before sending the GOTO
        /// and UPDATEDATA events, so listeners that read BagMgr already see the new tab.
        /// </summary>
        private void GoToOther(DecorationShowItem itemData)
        {
            if (!itemData.activity_link.enabled)
            {
                GameCommon.ShowTips(itemData.activity_link.param.tips);
                return;
            }

            var action = itemData.activity_link.action;
            if (action.Equals("hall.goto.dianfengzhilu"))
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIGloryRoadMainView>();
            }
            else if (action.Equals("hall.goto.chuanshuoManghe"))
            {
                MonoSingleton<BagMgr>.Instance.bagOrStoreCurType = (int) DecorationType.Medal;
                EventCenter.Instance.SendEvent(UIEventType.UI_STORE_DECORATION_GOTO, (int) DecorationType.Medal);
                EventCenter.Instance.SendEvent(UIEventType.UI_STORE_DECORATION_UPDATEDATA, (int) DecorationType.Medal);
            }
            else if (action.Equals("hall.goto.zhizunManghe"))
            {
                MonoSingleton<BagMgr>.Instance.bagOrStoreCurType = (int) DecorationType.HonourMedal;
                EventCenter.Instance.SendEvent(UIEventType.UI_STORE_DECORATION_GOTO, (int) DecorationType.HonourMedal);
                EventCenter.Instance.SendEvent(UIEventType.UI_STORE_DECORATION_UPDATEDATA, (int) DecorationType.HonourMedal);
            }
            else if (action.Equals("hall.goto.leichong"))
            {
                // The activity manager is given the item id in the same "item:{kindId}" form used
                // for config lookups, for example kindId 1234 becomes "item:1234".
                var kindId = $"item:{itemData.kindId}";
                Singleton<ActivityLeiChongMgr>.Instance.OpenView(kindId);

                string[] gaParamEnd = {"card1", "role_shop"};
                MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "sum_pay", gaParamEnd);
            }
            else if (action.Equals("hall.goto.samllTarget"))
            {
                // Opens the mode view, resets the 3D scene to the lobby stage and puts the
                // player's current role back on it.
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIModeView>();
                Singleton<DDZ3DMgr>.Instance.SetLobbyStage();
                Singleton<DDZ3DMgr>.Instance.ChangeRole(UserData.Instance.roleId, null);
            }
            else if (action.Equals("hall.goto.firstCharge"))
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIFirstChargeView>();
            }
            else if (action.Equals("hall.goto.dualDan"))
            {
                Singleton<DualDanMainMgr>.Instance.SendDualDanInfoVo();
            }
            else if (action.Equals("hall.goto.buchang"))
            {
                // For this action, the tips text is shown even though the link is enabled.
                GameCommon.ShowTips(itemData.activity_link.param.tips);
            }
            else if (action.Equals("hall.goto.weeklyPay"))
            {
                // The default tab is set before the bulletin window opens.
                Singleton<UIBulletinActivityMgr>.Instance.defaultTabId = "activity_weeklyPay";
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIBulletinActivityView>((view) => { });
            }
            else if (action.Equals("hall.goto.rolePieceInfo"))
            {
                MonoSingleton<BagMgr>.Instance.bagOrStoreCurType = (int) DecorationType.WeiChip;
                EventCenter.Instance.SendEvent(UIEventType.UI_STORE_DECORATION_GOTO, (int) DecorationType.WeiChip);
                EventCenter.Instance.SendEvent(UIEventType.UI_STORE_DECORATION_UPDATEDATA, (int) DecorationType.WeiChip);
            }
        }

        /// <summary>
        /// Runs once, from the first SetDate. effectCamera has to be fetched before
        /// SetEffectCamera, which targets it. LoadHeadMetarial starts the avatar material loading
        /// early so that SetHeadMetarial can use the cached copy.
        /// </summary>
        public void Init()
        {
            effectCamera = m_effect_GameObject.GetComponent<Camera>();
            RegisterButtonsEvent();
            RegisterEventHandler();
            LoadHeadMetarial();
            SetEffectCamera();
        }

        private void RegisterButtonsEvent()
        {
            // Listener for the voice preview button; UnRegisterButtonsEvent removes it on destroy.
            m_voice_btn_Button.onClick.AddListener(PlayVoiceText);
        }

        private void UnRegisterButtonsEvent()
        {
            m_voice_btn_Button.onClick.RemoveAllListeners();
        }

        /// <summary>
        /// These subscriptions exist only after the first SetDate has run Init. A detail-show event
        /// sent before that point does not reach ShowView.
        /// </summary>
        private void RegisterEventHandler()
        {
            EventCenter.Instance.Register(UIEventType.UI_STORE_DECORATION_DETAIL_SHOW, ShowView);
            EventCenter.Instance.Register(UIEventType.UI_STORE_DECORATION_DETAIL_HIDE, HideView);
            EventCenter.Instance.Register(UIEventType.LOBBY_ROLE_POS_UPDATE, SetCommonObjPos);
            EventCenter.Instance.Register(UIEventType.UI_JIJIACHOUJIANG_HIDE_COMMONGOBJ, HideCommonGObj);
        }

        private void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_STORE_DECORATION_DETAIL_SHOW, ShowView);
            EventCenter.Instance.Unregister(UIEventType.UI_STORE_DECORATION_DETAIL_HIDE, HideView);
            EventCenter.Instance.Unregister(UIEventType.LOBBY_ROLE_POS_UPDATE, SetCommonObjPos);
            EventCenter.Instance.Unregister(UIEventType.UI_JIJIACHOUJIANG_HIDE_COMMONGOBJ, HideCommonGObj);
        }

        /// <summary>
        /// Set to true by SetEffectShow while the Effect tab is previewed, and false otherwise.
        /// </summary>
        public bool loopPlayEffect; //预设特效
        public int selectProduct;

        public DecorationShowItem itemData;
        /// <summary>
        /// Instantiated effect previews keyed by kindId. SetEffectShow creates the dictionary and
        /// hides every entry; the instances stay parented under the effect node and are reused, not
        /// destroyed.
        /// </summary>
        private Dictionary<int, GameObject> bbEffectDict;
        private Random rd = new Random();
        /// <summary>
        /// Set by UpdateFontTexture to rd.Next(1, 3), which returns 1 or 2, and used as the index
        /// into fontImgs.
        /// </summary>
        int rdIndex = 1;
        private string effectPath;
        public RenderTexture renderTexture;
        /// <summary>
        /// The scales and positions below are applied to the preview picture in the tween callback
        /// inside SetDate: pendant for Pendant, scene and head for Scene and UserHead, normal for
        /// the rest.
        /// </summary>
        private Vector3 normalScale = Vector3.one;
        private Vector3 pandantScale = new Vector3(0.4f, 0.4f, 1f);
        private Vector3 sceneScale = new Vector3(0.16f, 0.16f, 1);
        private Vector3 headScale = new Vector3(1.30f, 1.30f, 1);
        private Vector3 normalPosition = new Vector3(0f, 30f, 0f);
        private Vector3 pandantPosition = new Vector3(50f, 80f, 0f);
        public string[] fontImgs = new string[]
        {
            "EffPref/hupai/DDZ_paizhuo_effect_2023_newyear_hupai/xinnian_hupai_zi256_2.png",
            "EffPref/hupai/DDZ_paizhuo_effect_2023_newyear_hupai/xinnian_hupai_zi256_3.png",
            "EffPref/hupai/DDZ_paizhuo_effect_2023_newyear_hupai/xinnian_hupai_zi257.png"
        };
        /// <summary>
        /// Guards the one-time Init call inside SetDate.
        /// </summary>
        public bool initFinish;

        /// <summary>
        /// The kindId of the last effect prefab load started. It stops a second load of the same id
        /// while the first is pending. If a load returns null, the id stays recorded, so asking for
        /// the same id returns early until a different id has been loaded.
        /// </summary>
        public int lastLoadId = 0;

        /// <summary>
        /// Holds the latest LoopPlayEffect coroutine; stopping is done with StopAllCoroutines,
        /// which also covers the nested loops.
        /// </summary>
        private Coroutine _coroutine;

        /// <summary>
        /// Refreshes the whole panel for one item. showButtonState runs before itemData is assigned
        /// and records the item in curItem; everything after it reads itemData or item. The calls
        /// at the end depend on itemData already pointing at this item.
        /// </summary>
        public void SetDate(DecorationShowItem item)
        {
            if (!initFinish)
            {
                initFinish = true;
                Init();
            }

            showButtonState(item);
            itemData = item;
            // The role info block appears only when roleInfo exists and has non-empty skillTips;
            // otherwise the block and its detail button are hidden.
            if (itemData.roleInfo == null || string.IsNullOrEmpty(itemData.roleInfo.skillTips))
            {
                GameObjectEx.SetActiveEx(m_xiangQingBtn_MButton.gameObject, false);
                GameObjectEx.SetActiveEx(m_jiJiaGObj_GameObject, false);
            }
            else
            {
                GameObjectEx.SetActiveEx(m_jiJiaGObj_GameObject, true);
                // The block is 130 units tall when the piece row is shown and 80 without it; only
                // the height changes and the width is kept.
                var addHeight = itemData.roleInfo.showPiece ? 130 : 80;
                m_jiJiaGObj_GameObject.GetComponent<RectTransform>().sizeDelta =
                    new Vector2(m_jiJiaGObj_GameObject.GetComponent<RectTransform>().sizeDelta.x, addHeight);
                GameObjectEx.SetActiveEx(m_suiPianGObj_GameObject, itemData.roleInfo.showPiece);
                m_jiNengText_Text.text = itemData.roleInfo.skillTips;
                // Rich text that colours only the owned count, for example pieceCount 3 and
                // pieceNeed 10 give "<color=#FFEF1F>3</color>/10".
                m_suiPianText_Text.text = "<color=#FFEF1F>" + itemData.roleInfo.pieceCount + "</color>" + "/" +
                                          itemData.roleInfo.pieceNeed;
                // Handlers are cleared before the new one is added. The lambda reads the itemData
                // field when clicked, so it always opens the role of the item shown at that
                // moment.
                m_xiangQingBtn_MButton.RemoveAllListeners();
                GameCommon.LoadImageByItemId(m_xiangQingIcon_Image, "role", itemData.roleInfo.roleItemId, "headIcon");
                GameObjectEx.SetActiveEx(m_xangQingRed_GameObject, itemData.roleInfo.detailRedPoint);
                GameObjectEx.SetActiveEx(m_xiangQingBtn_MButton.gameObject, itemData.roleInfo.showDetail);
                m_xiangQingBtn_MButton.AddListener(btn =>
                {
                    GameCommon.ShowRoleDetailView(itemData.roleInfo.roleItemId);
                    string[] gaParamEnd =
                        {"card1", "enter", "card2", "zhuangban_juese", "card3", itemData.roleInfo.roleItemId};
                    MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "jijia_xiangqing", gaParamEnd);
                });
            }

            // A zero scale hides the picture until the tween callback about 0.05 s later sets the
            // scale for the tab.
            m_pic_URLRawImage.transform.localScale = Vector3.zero;
            GameObjectEx.SetActiveEx(m_mask_GameObject, itemData.tabId == (int) DecorationType.Effect);
            GameObjectEx.SetActiveEx(m_checkBtn_MButton.gameObject,
                itemData.tabId == (int) DecorationType.Table);
            GameObjectEx.SetActiveEx(m_TextName_Text.gameObject, !(item.tabId == (int)DecorationType.Role));
            m_TextName_Text.text = item.displayName;
            var parent = m_pic_URLRawImage.transform;
            // Removes any effect that DecorationEffectManager placed under the picture for the
            // previous item before a new one may be added.
            MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(parent);
            // Scene, UserHead and Medal pictures keep their native size; every other tab is forced
            // to 200 x 200.
            if (itemData.tabId == (int) DecorationType.Scene
                || itemData.tabId == (int) DecorationType.UserHead
                || itemData.tabId == (int) DecorationType.Medal)
            {
                m_pic_URLRawImage.imgSizeType = ImageSizeType.NativeSize;
            }
            else
            {
                m_pic_URLRawImage.imgSizeType = ImageSizeType.None;
                m_pic_URLRawImage.GetComponent<RectTransform>().sizeDelta = new Vector2(200f, 200f);
            }

            // The old URL is cleared and the picture hidden, so a lookup that finds nothing leaves
            // no image from the previous item; each branch below that finds a source activates the
            // picture again.
            m_pic_URLRawImage.ClearImgUrl();
            GameObjectEx.SetActiveEx(m_pic_URLRawImage.gameObject, false);
            // The frame image is hidden for the Role, Scene3d, Effect, HonourMedal and WeiChip
            // tabs.
            GameObjectEx.SetActiveEx(m_Image_GameObject, item.tabId != (int) DecorationType.Role
                                                         && item.tabId != (int) DecorationType.Scene3d
                                                         && item.tabId != (int) DecorationType.Effect
                                                         && item.tabId != (int) DecorationType.HonourMedal
                                                         && item.tabId != (int) DecorationType.WeiChip);
            var itemId = $"item:{item.kindId}";

            // The Role tab loads no picture, so the preview picture stays hidden.
            if (item.tabId != (int) DecorationType.Role)
            {
                // Picture sources are tried in order: the config prefabPath as a managed effect
                // (not for Effect or Table), then the config imagePath, then the local picture
                // path, then a URL. Example: a Table item with both prefabPath and imagePath skips
                // the effect branch and loads imagePath. When the item has no config entry, only
                // the local path and the URL are tried.
                if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("item", out var configItem, itemId))
                {
                    if (configItem.TryGetString(out var prefabPath, "prefabPath") &&
                        item.tabId != (int) DecorationType.Effect && item.tabId != (int) DecorationType.Table)
                    {
                        GameObjectEx.SetActiveEx(m_pic_URLRawImage.gameObject, true);
                        // The effect is given the sorting order of the enclosing UICanvasLayer's
                        // Canvas so it draws at the same level as this window.
                        var sortOrder = gameObject.GetComponentInParent(typeof(UICanvasLayer))
                            .GetComponent<Canvas>().sortingOrder;
                        MonoSingleton<DecorationEffectManager>.Instance.SetEffectShow(sortOrder, parent, item.kindId,
                            prefabPath);
                    }
                    else if (item.tabId != (int) DecorationType.Effect)
                    {
                        if (configItem.TryGetString(out var imagePath, "imagePath"))
                        {
                            GameObjectEx.SetActiveEx(m_pic_URLRawImage.gameObject, true);
                            GameCommon.LoadRawImage(
                                m_pic_URLRawImage.transform.GetComponent<RawImage>(), imagePath, ImageSizeType.NativeSize
                            );
                        }
                        else
                        {   
                            GameObjectEx.SetActiveEx(m_pic_URLRawImage.gameObject, true);
                            var path = MonoSingleton<PlayerConfigDataMgr>.Instance.GetLocalPicPath(
                                item.kindId.ToString(),
                                1);
                            if (!string.IsNullOrEmpty(path))
                            {
                                GameCommon.LoadRawImage(m_pic_URLRawImage.transform.GetComponent<RawImage>(), path,
                                    ImageSizeType.None);
                            }
                            else
                            {
                                // pic_yuan is preferred, and pic is used when pic_yuan is null or
                                // empty.
                                m_pic_URLRawImage.ImgUrl = string.IsNullOrEmpty(item.pic_yuan)?item.pic: item.pic_yuan;
                            }
                        }
                    }
                }
                else
                {
                    GameObjectEx.SetActiveEx(m_pic_URLRawImage.gameObject, true);
                    var path = MonoSingleton<PlayerConfigDataMgr>.Instance.GetLocalPicPath(
                        item.kindId.ToString(),
                        1);
                    if (!string.IsNullOrEmpty(path))
                    {
                        GameCommon.LoadRawImage(
                            m_pic_URLRawImage.transform.GetComponent<RawImage>(), 
                            path,
                            ImageSizeType.None);
                    }
                    else
                    {
                        m_pic_URLRawImage.ImgUrl = string.IsNullOrEmpty(item.pic_yuan)?item.pic: item.pic_yuan;
                    }
                }
            }

            // For head frames and pendants, the player's own avatar (purl) is shown behind the
            // item.
            GameObjectEx.SetActiveEx(m_headPic_URLRawImage.gameObject,
                itemData.tabId == (int) DecorationType.HeadFrame ||
                itemData.tabId == (int) DecorationType.Pendant);
            m_headPic_URLRawImage.ImgUrl = UserData.Instance.purl;
            var startValue = 0f;
            // Tweens a local float from 0 to 10 over 0.05 s only to get a delayed callback. The
            // callback reads itemData when it runs, so if SetDate is called twice within that
            // time, both callbacks apply the later item's layout.
            DOTween.To(() => startValue, x => startValue = x, 10f, .05f).OnComplete(() =>
            {
                if (itemData.tabId == (int) DecorationType.Pendant)
                {
                    m_pic_URLRawImage.transform.localScale = pandantScale;
                    m_pic_URLRawImage.transform.localPosition = pandantPosition;
                }
                else
                {
                    if (itemData.tabId == (int) DecorationType.Scene)
                    {
                        m_pic_URLRawImage.transform.localScale = sceneScale;
                    }
                    else if (itemData.tabId == (int) DecorationType.UserHead)
                    {
                        m_pic_URLRawImage.transform.localScale = headScale;
                    }
                    else
                    {
                        m_pic_URLRawImage.transform.localScale = normalScale;
                    }

                    m_pic_URLRawImage.transform.localPosition = normalPosition;
                }
            });

            // The clock and bubble preview share one container, which gets sample text.
            GameObjectEx.SetActiveEx(m_clolcOrBubble_GameObject, itemData.tabId == (int) DecorationType.Clock ||
                                                                 itemData.tabId == (int) DecorationType
                                                                     .Bubble);
            if (itemData.tabId == (int) DecorationType.Clock)
            {
                m_txt_inPic_Text.text = "哈喽";
                // The sample text is set first, then DecorationMgr styles it from the item's
                // textColor and kindId.
                Singleton<DecorationMgr>.Instance.DealWithSpecifyBubbleAndClockText(m_txt_inPic_Text, item.textColor, item.kindId);
                m_txt_inPic_Text.transform.localPosition =
                    new Vector2(0f,  string.IsNullOrEmpty(item?.pic_dynamic_v2)? 28 : 32);
                m_txt_inPic_Text.fontSize = 40;
            }
            else if (itemData.tabId == (int) DecorationType.Bubble)
            {
                m_txt_inPic_Text.text = "08";
                Singleton<DecorationMgr>.Instance.DealWithSpecifyBubbleAndClockText(m_txt_inPic_Text, item.textColor,
                    item.kindId);
                m_txt_inPic_Text.transform.localPosition = new Vector2(0f, 28f);
                m_txt_inPic_Text.fontSize = 46;
            }

            // SetEffectShow and SetVoiceShow set these nodes again at the end of SetDate.
            GameObjectEx.SetActiveEx(m_effect_GameObject, itemData.tabId == (int) DecorationType.Effect);
            GameObjectEx.SetActiveEx(m_effectShowNode_GameObject, itemData.tabId == (int) DecorationType.Effect);
            GameObjectEx.SetActiveEx(m_voiceNode_GameObject, itemData.tabId == (int) DecorationType.Voice);

            // The handler is replaced on every SetDate. It opens the table animation window only
            // when the item's config entry has a prefabPath. The button itself is shown only for
            // the Table tab.
            m_checkBtn_MButton.onClick.RemoveAllListeners();
            m_checkBtn_MButton.onClick.AddListener(() =>
            {
                if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("item", out var configItem, itemId) &&
                    configItem.TryGetString(out var prefabPath, "prefabPath"))
                {
                    UIStoreDecorationTableAniData data = new UIStoreDecorationTableAniData();
                    data.kindId = item.kindId;
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIStoreDecorationTableAni>((view) => { }, data);
                }
            });
            // The effect loop, the voice preview and the avatar material are refreshed last, once
            // itemData points at this item.
            SetEffectShow();
            SetVoiceShow();
            SetHeadMetarial();
        }

        public Material headMaterial;

        /// <summary>
        /// Only the UserHead tab gets the avatar material: the cached one if loaded, otherwise it
        /// is loaded and applied when it arrives. Every other tab clears the material, so a
        /// previous head's material does not carry over.
        /// </summary>
        public void SetHeadMetarial()
        {
            if (itemData.tabId == (int) DecorationType.UserHead)
            {
                if (headMaterial != null)
                {
                    m_pic_URLRawImage.GetComponent<RawImage>().material = headMaterial;
                    return;
                }

                MonoSingleton<ResourceMgr>.Instance.LoadAsync("UI/Prefabs/View/uiavatar/lobbyavatar.mat",
                    typeof(Material), (material) =>
                    {
                        if (material != null)
                        {
                            headMaterial = material as Material;
                            m_pic_URLRawImage.GetComponent<RawImage>().material = headMaterial;
                        }
                    }, true);
            }
            else
            {
                m_pic_URLRawImage.GetComponent<RawImage>().material = null;
            }
        }

        /// <summary>
        /// Creates a 330 x 330 temporary RenderTexture with a 24-bit depth buffer and makes
        /// effectCamera draw into it. The RawImage shows that texture, and SetNativeSize sizes the
        /// image to 330 x 330. It runs once from Init, and OnDestroy returns the texture with
        /// ReleaseTemporary.
        /// </summary>
        public void SetEffectCamera()
        {
            int screenwith = 330;
            int screenhigh = 330;
            renderTexture = RenderTexture.GetTemporary(screenwith, screenhigh, 24);
            effectCamera.targetTexture = renderTexture;
            effectCamera.Render();
            m_effectShow_GameObject.GetComponent<RawImage>().texture = renderTexture;
            m_effectShow_GameObject.GetComponent<RawImage>().SetNativeSize();
            RenderTexture.active = renderTexture;
        }

        /// <summary>
        /// StopAllCoroutines ends the previous effect loop, along with any other coroutine on this
        /// component, and every cached effect is hidden. Only the Effect tab then loads or reuses
        /// its prefab and starts a new loop. bbEffectDict is created here, before
        /// LoadEffectFromPool needs it.
        /// </summary>
        public void SetEffectShow()
        {
            StopAllCoroutines();
            if (bbEffectDict == null)
            {
                bbEffectDict = new Dictionary<int, GameObject>();
            }

            foreach (var gO in bbEffectDict)
            {
                GameObjectEx.SetActiveEx(gO.Value, false);
            }

            if (itemData.tabId == (int) DecorationType.Effect)
            {
                loopPlayEffect = true;
                var id = itemData.kindId;
                LoadEffectFromPool(id);
                GameObjectEx.SetActiveEx(m_effect_GameObject, true);
                GameObjectEx.SetActiveEx(m_effectShowNode_GameObject, true);
            }
            else
            {
                loopPlayEffect = false;
                GameObjectEx.SetActiveEx(m_effect_GameObject, false);
                GameObjectEx.SetActiveEx(m_effectShowNode_GameObject, false);
            }
        }

        /// <summary>
        /// A cached instance starts looping at once. Otherwise the prefab path comes from the
        /// "item:{id}" config entry and the prefab is loaded asynchronously. When the config has no
        /// prefabPath, nothing is loaded, but lastLoadId is still set to this id. The loaded
        /// instance is parented under the effect node, moved to the UI2 layer, scaled by 1.5,
        /// placed at (0, -50, 500), cached and then looped.
        /// </summary>
        public void LoadEffectFromPool(int id)
        {
            if (bbEffectDict.ContainsKey(id))
            {
                _coroutine = StartCoroutine(LoopPlayEffect(bbEffectDict[id]));
            }
            else
            {
                if (lastLoadId == id)
                {
                    return;
                }

                lastLoadId = id;
                var itemId = $"item:{id}";
                if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var prefabPath, itemId, "prefabPath"))
                {
                    MonoSingleton<ResourceMgr>.Instance.LoadItem<GameObject>(prefabPath, (go) =>
                    {
                        if (go != null)
                        {
                            if (m_effect_GameObject != null)
                            {
                                GameObject load = Instantiate(go, m_effect_GameObject.transform);

                                if (load != null)
                                {
                                    // With includeInactive set to true, the array also holds the
                                    // root and inactive children, so every object of the effect
                                    // ends up on the UI2 layer.
                                    Transform[] trans = load.GetComponentsInChildren<Transform>(true);
                                    if (trans != null)
                                    {
                                        for (int i = 0; i < trans.Length; i++)
                                        {
                                            trans[i].gameObject.layer = LayerMask.NameToLayer("UI2");
                                        }
                                    }

                                    load.transform.localScale = Vector3.one * 1.5f;
                                    load.transform.localPosition = new Vector3(0, -50, 500f);
                                    load.layer = LayerMask.NameToLayer("UI2");
                                    if (bbEffectDict != null)
                                    {
                                        // The ContainsKey check keeps a second instance of the
                                        // same id from being added to the cache.
                                        if (!bbEffectDict.ContainsKey(id))
                                        {
                                            bbEffectDict.Add(id, load);
                                        }
                                    }

                                    _coroutine = StartCoroutine(LoopPlayEffect(load));
                                }
                            }
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Each cycle swaps the font texture, shows the effect for 2 s, hides it, and then starts a
        /// fresh coroutine for the next cycle while this one ends. The loop runs until
        /// StopAllCoroutines is called, from SetEffectShow or OnDisable.
        /// </summary>
        private IEnumerator LoopPlayEffect(GameObject effect)
        {
            yield return StartCoroutine(UpdateFontTexture(effect));
            GameObjectEx.SetActiveEx(effect, true);
            yield return new WaitForSeconds(2f);
            GameObjectEx.SetActiveEx(effect, false);
            _coroutine = StartCoroutine(LoopPlayEffect(effect));
        }

        private Dictionary<int, Texture> fontTextureDict; // 字体图片缓存
        private Material fontSharedMaterial; // 字体共享材质

        /// <summary>
        /// 更新字体图片
        /// </summary>
        /// <returns></returns>
        public IEnumerator UpdateFontTexture(GameObject effect)
        {
            rdIndex = rd.Next(1, 3);
            if (effect.transform.name.Contains("2023_newyear"))
            {
                if (fontSharedMaterial == null)
                {
                    fontSharedMaterial = effect.transform.Find("juanzhou_Ani/juanzhou_zi/zi")
                        .GetComponent<MeshRenderer>().sharedMaterial;
                }

                if (fontTextureDict == null)
                {
                    fontTextureDict = new Dictionary<int, Texture>();
                }

                // 字体shader的_MainTex属性
                var id1 = Shader.PropertyToID("_MainTex");
                if (fontTextureDict.ContainsKey(rdIndex))
                {
                    fontSharedMaterial.SetTexture(id1, fontTextureDict[rdIndex]);
                }
                else
                {
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(fontImgs[rdIndex],
                        typeof(Texture), loadImage =>
                        {
                            if (loadImage != null)
                            {
                                fontSharedMaterial.SetTexture(id1, loadImage as Texture);
                            }
                        }, true);
                }
            }

            yield return null;
        }

        /// <summary>
        /// Loads the same avatar material asset as SetHeadMetarial and caches it in headMaterial;
        /// it does not apply the material.
        /// </summary>
        public void LoadHeadMetarial()
        {
            MonoSingleton<ResourceMgr>.Instance.LoadAsync("UI/Prefabs/View/uiavatar/lobbyavatar.mat", typeof(Material),
                material =>
                {
                    if (material != null)
                    {
                        headMaterial = material as Material;
                    }
                }, true);
        }

        public bool isPlayVoice;
        public float voice_text_lenth = 0f;
        public Tweener voiceTwenner;

        /// <summary>
        /// Kills any running scroll tween, stops the last voice, and hides the voice node. For the
        /// Voice tab it then shows the play button and puts ledMsg into the hidden text. That
        /// branch needs voiceInfo to be non-null.
        /// </summary>
        public void SetVoiceShow()
        {
            if (voiceTwenner != null)
            {
                voiceTwenner.Kill();
                voiceTwenner = null;
            }

            if (!string.IsNullOrEmpty(lastVoiceName))
            {
                SoundMgr.Instance.StopVoice(lastVoiceName);
                lastVoiceName = "";
            }

            GameObjectEx.SetActiveEx(m_voiceNode_GameObject, false);
            if (itemData.tabId == (int) DecorationType.Voice)
            {
                GameObjectEx.SetActiveEx(m_voiceNode_GameObject, true);
                GameObjectEx.SetActiveEx(m_voice_btn_Button.gameObject, true);
                GameObjectEx.SetActiveEx(m_voice_text_Text.gameObject, false);
                m_voice_text_Text.text = itemData.voiceInfo.ledMsg;
            }
        }

        public string lastVoiceName;
        public bool IsPlayToggleVoice;

        /// <summary>
        /// The button is hidden and the text shown at the right edge of the voice node (x equal to
        /// the node width, y 200). After 0.1 s the voice key "table_voice_all_0_chat_N" is built,
        /// with N the integer that GetIntFromStringEnding returns for voiceIdx, and the voice
        /// plays. The text width is then read after layout, and the text scrolls linearly from the
        /// node width to minus its own width in 1.5 s. Example: a node 600 wide and text 400 wide
        /// scroll from x 600 to x -400. When the scroll ends, the text is hidden and the button
        /// shown again.
        /// </summary>
        public void PlayVoiceText()
        {
            GameObjectEx.SetActiveEx(m_voice_btn_Button.gameObject, false);
            GameObjectEx.SetActiveEx(m_voice_text_Text.gameObject, true);
            // Forces the ContentSizeFitter to resize the text's width to its content now, so the
            // width read in the delayed callback matches the new message.
            m_voice_text_Text.GetComponent<ContentSizeFitter>().SetLayoutHorizontal();
            m_voice_text_Text.GetComponent<RectTransform>().anchoredPosition =
                new Vector2(m_voiceNode_GameObject.GetComponent<RectTransform>().rect.width, 200);
            GameCommon.DelayExecute(0.1f, (obj) =>
            {
                var voiceIdx = CommonTools.GetIntFromStringEnding(itemData.voiceInfo.voiceIdx);
                string key = $"table_voice_all_0_chat_{voiceIdx}";
                if (!string.IsNullOrEmpty(key))
                {
                    SoundMgr.Instance.PlayVoice(key);
                    // The key is stored so that SetVoiceShow can stop this voice when another item
                    // is shown.
                    lastVoiceName = key;
                }

                GameObjectEx.SetActiveEx(m_voice_text_Text.gameObject, true);
                voice_text_lenth = m_voice_text_Text.GetComponent<RectTransform>().rect.width;
                m_voice_text_Text.GetComponent<RectTransform>().anchoredPosition =
                    new Vector2(m_voiceNode_GameObject.GetComponent<RectTransform>().rect.width, 200);
                voiceTwenner = m_voice_text_Text.GetComponent<RectTransform>()
                    .DOAnchorPosX(-voice_text_lenth, 1.5f)
                    .SetEase(DG.Tweening.Ease.Linear);
                voiceTwenner.onComplete += () =>
                {
                    GameObjectEx.SetActiveEx(m_voice_text_Text.gameObject, false);
                    GameObjectEx.SetActiveEx(m_voice_btn_Button.gameObject, true);
                };
            });
        }

        public Camera effectCamera;

        /// <summary>
        /// The event parameter is cast directly, so a non-null object of another type throws
        /// InvalidCastException. A null parameter hides the panel. The GameObject is activated
        /// before SetDate because coroutines cannot start on an inactive GameObject.
        /// </summary>
        public void ShowView(object param)
        {
            var decoration1 = (DecorationShowItem) param;
            if (decoration1 == null)
            {
                HideView();
                return;
            }

            GameObjectEx.SetActiveEx(gameObject, true);
            SetDate(decoration1);
        }

        /// <summary>
        /// Deactivation triggers OnDisable, which stops the effect loop and kills the voice scroll
        /// tween.
        /// </summary>
        public void HideView()
        {
            GameObjectEx.SetActiveEx(gameObject, false);
        }

        /// <summary>
        /// Stops the effect loop and kills the voice scroll tween; a tween killed this way never
        /// runs its onComplete, so the voice button is not restored here.
        /// </summary>
        private void OnDisable()
        {
            StopAllCoroutines();
            if (voiceTwenner != null)
            {
                voiceTwenner.Kill();
                voiceTwenner = null;
            }
        }

        /// <summary>
        /// Unsubscribes everything subscribed in Awake and Init. The render texture is detached
        /// from the camera before ReleaseTemporary returns it to Unity's pool, and the voice tween
        /// is killed.
        /// </summary>
        protected void OnDestroy()
        {
            UnRegisterButton();
            UnRegisterButtonsEvent();
            UnRegisterEventHandler();
            if (effectCamera != null)
            {
                effectCamera.targetTexture = null;
            }

            if (renderTexture != null)
            {
                RenderTexture.ReleaseTemporary(renderTexture);
                renderTexture = null;
            }

            if (voiceTwenner != null)
            {
                voiceTwenner.Kill();
                voiceTwenner = null;
            }
        }
    }
}
