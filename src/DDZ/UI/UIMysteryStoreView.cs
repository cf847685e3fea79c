/*
 * Shows a shop window whose product cards, bonus-tier progress bar and countdown are all driven by
 * the shared MysteryShopInfo held by MysteryShopInfoMgr. Awake wires the close and rule buttons,
 * then InitView caches the tier label components and calls Refresh. Refresh restarts the countdown
 * coroutine, picks the layout by isZhounian, and draws the tiers, animating the slider when
 * preLevel differs from currentBonus. It then hands off to InitStoreList, which builds or reuses
 * one card per product through InitItem. A card's buy button calls BuyHandle to start a purchase.
 * PaySuccess and the later eRefreshMysteryStore event (UpdateView) redraw the view and send
 * analytics.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;
using EvmeTia;
using QFramework;
using System;
using DG.Tweening;
using LitJson;
using Coffee.UIExtensions;
using System.Linq;

namespace DDZ.UI
{
    /// <summary>
    /// Window for the mystery shop; all product and tier data is read live from MysteryShopInfoMgr
    /// rather than copied into this view.
    /// </summary>
    public class UIMysteryStoreView : UIBaseView
    {
        #region 控件申明

        /// <summary>
        /// Control references filled by InitUi in a fixed order from the UIRuntimeComponents list
        /// on this object.
        /// </summary>
        public UnityEngine.UI.GridLayoutGroup m_Content_GridLayoutGroup;
        public UnityEngine.GameObject m_ItemMysteryStore_GameObject;
        public UnityEngine.UI.Text m_openTimeTxt_Text;
        public UnityEngine.RectTransform m_Content_RectTransform;
        public UnityEngine.GameObject m_Normal_GameObject;
        public UnityEngine.GameObject m_ZhouNian_GameObject;
        public UnityEngine.RectTransform m_BiliBgNode_RectTransform;
        public UnityEngine.UI.Slider m_ProgressSlider_Slider;
        public UnityEngine.RectTransform m_BiliTxtNode_RectTransform;
        public UnityEngine.UI.Text m_timeTip_Text;
        public UnityEngine.UI.Text m_bottomTip_Text;
        public UnityEngine.GameObject m_expSliderEffect_GameObject;
        public UnityEngine.GameObject m_upgradeEff_GameObject;
        public UnityEngine.RectTransform m_Viewport_RectTransform;
        public UnityEngine.UI.Text m_buyTipTxt_Text;

        /// <summary>
        /// One-second wait created once in InitView and yielded by every tick of CountDownFunction.
        /// </summary>
        private WaitForSeconds _forSeconds;
        /// <summary>
        /// Handle of the running countdown. It is stopped before each restart so two coroutines
        /// never decrement the shared seconds at once.
        /// </summary>
        private Coroutine _tCoroutine;
        /// <summary>
        /// Set by PaySuccess and cleared by UpdateView, so the charge-success analytics event is
        /// sent once per payment, on the first view update after it.
        /// </summary>
        private bool payGa = false;
        /// <summary>
        /// Filled from the children of m_BiliTxtNode. Refresh indexes these arrays with the same i
        /// it uses for children of m_BiliBgNode, so both nodes must hold the tiers in the same
        /// order and count.
        /// </summary>
        private Text[] ratioTexts;
        private UIShadow[] ratioShadows;
        private BaseMeshEffect[] textGradients;
        /// <summary>
        /// Matched against MButton.eventID in OnButtonClick. Buy buttons on the cards reuse eventID
        /// as a product index but are wired to BuyHandle instead.
        /// </summary>
        private enum MButtonEventID
        {
            btn_close = 1,
            btn_rule = 2,
        }
        #endregion
        public override void initView()
        {
            base.initView();
            InitUi();
        }
        /// <summary>
        /// After Reset, CurrentObject yields the registered components one after another. The
        /// assignment order here must match the order in UIRuntimeComponents, otherwise the 'as'
        /// casts give null or the wrong control.
        /// </summary>
        public void InitUi()
        {
            var ui = gameObject.GetComponent<UIRuntimeComponents>();
            ui.Reset();
            m_Content_GridLayoutGroup = ui.CurrentObject() as UnityEngine.UI.GridLayoutGroup;
            m_ItemMysteryStore_GameObject = ui.CurrentObject() as UnityEngine.GameObject;
            m_openTimeTxt_Text = ui.CurrentObject() as UnityEngine.UI.Text;
            m_Content_RectTransform = ui.CurrentObject() as UnityEngine.RectTransform;
            m_Normal_GameObject = ui.CurrentObject() as UnityEngine.GameObject;
            m_ZhouNian_GameObject = ui.CurrentObject() as UnityEngine.GameObject;
            m_BiliBgNode_RectTransform = ui.CurrentObject() as UnityEngine.RectTransform;
            m_ProgressSlider_Slider = ui.CurrentObject() as UnityEngine.UI.Slider;
            m_BiliTxtNode_RectTransform = ui.CurrentObject() as UnityEngine.RectTransform;
            m_timeTip_Text = ui.CurrentObject() as UnityEngine.UI.Text;
            m_bottomTip_Text = ui.CurrentObject() as UnityEngine.UI.Text;
            m_expSliderEffect_GameObject = ui.CurrentObject() as UnityEngine.GameObject;
            m_upgradeEff_GameObject = ui.CurrentObject() as UnityEngine.GameObject;
            m_Viewport_RectTransform = ui.CurrentObject() as UnityEngine.RectTransform;
            m_buyTipTxt_Text = ui.CurrentObject() as UnityEngine.UI.Text;

        }

        /// <summary>
        /// Takes the component's own ButtonList by reference, so this view and the component share
        /// one list. Each button is wired to OnButtonClick; the Contains check in AddButtonListener
        /// keeps these entries from being added twice.
        /// </summary>
        private void RegisterButton()
        {
            UIRuntimeComponents mUIRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = mUIRuntimeComponents.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        /// <summary>
        /// Walks backwards because RemoveButtonListener removes each button from the very list
        /// being traversed. Clearing it also empties the component's list, since it is the same
        /// object.
        /// </summary>
        private void UnRegisterButton()
        {
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                RemoveButtonListener(mButton);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        /// <summary>
        /// Drops any earlier listeners before adding OnButtonClick, so repeated calls never stack
        /// handlers on one button.
        /// </summary>
        public void AddButtonListener(MButton mButton)
        {
            if (null != mButton)
            {
                if (!ButtonList.Contains(mButton))
                {
                    ButtonList.Add(mButton);
                }

                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }

        public void RemoveButtonListener(MButton mButton)
        {
            if (null != mButton)
            {
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }

        #region 注册按钮点击事件
        private List<MButton> ButtonList = new List<MButton>();
        #endregion

        /// <summary>
        /// Buttons are registered before InitView draws anything. The analytics event then reports
        /// the cheapest product price together with a source tag chosen by enterType.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            RegisterButton();
            InitView();
        
            // Prices are strings parsed as ints, e.g. "6", "30", "12" give 6.
            var price = MonoSingleton<MysteryShopInfoMgr>.Instance.MysteryShopInfo.products.Min(p => int.Parse(p.price));
            // Only enterType values 0 to 3 send an event; any other value sends nothing.
            switch (MonoSingleton<MysteryShopInfoMgr>.Instance.enterType)
            {
                case 0:
                    MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "shenmistore_win", new string[]{
                    "card1", "shenmi_hallclick",
                    "card2", price.ToString(),
                });
                    break;
                case 1:
                    MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "shenmistore_win", new string[]{
                    "card1", "shenmi_qianwang",
                    "card2", price.ToString(),
                });

                    break;
                case 2:
                    MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "shenmistore_win", new string[]{
                    "card1", "shenmi_pailiantu",
                    "card2", price.ToString(),
                });

                    break;
                case 3:
                    MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "shenmistore_win", new string[]{
                    "card1", "shenmi_youyuanhui",
                    "card2", price.ToString(),
                });
                    break;
            }     
            // Reset to -1 so a later opening that sets no new entry source sends no source event.
            MonoSingleton<MysteryShopInfoMgr>.Instance.enterType = -1;


        }
        /// <summary>
        /// Label prefix for the countdown text. Refresh switches it between its two wordings by
        /// isZhounian.
        /// </summary>
        private string bottomTxt = "剩余时间";

        #region 初始化颜色
        /// <summary>
        /// Text and shadow colours for tiers not yet reached; reached tiers get white text with
        /// activeShadowColor and their gradient enabled.
        /// </summary>
        Color noActiveColor = new Color(165f / 255f, 149f / 255f, 219f / 255f);
        Color noActiveShadowColor = new Color(45 / 255f, 32f / 255f, 118 / 255f);

        Color activeShadowColor = new Color(210f / 255f, 59f / 255f, 0f / 255f);

        #endregion
        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterButton();

        }
        /// <summary>
        /// eRefreshMysteryStore redraws after data changes, ePaySuccessById reacts to a payment,
        /// and eAcceptShowAnimation lets a pending tier animation play.
        /// </summary>
        public override void OnAddListener()
        {
            EventCenter.Instance.Register(EventDefine.eRefreshMysteryStore, UpdateView);
            EventCenter.Instance.Register(EventDefine.ePaySuccessById, PaySuccess);
            EventCenter.Instance.Register(EventDefine.eAcceptShowAnimation, CloseRewardPop);
        }

        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(EventDefine.eRefreshMysteryStore, UpdateView);
            EventCenter.Instance.Unregister(EventDefine.ePaySuccessById, PaySuccess);
            EventCenter.Instance.Unregister(EventDefine.eAcceptShowAnimation, CloseRewardPop);
        }
        private void InitView()
        {
            
            // Tells the hall which entrance is active while this window is open; CloseView sends
            // "hall" back.
            EventCenter.Instance.SendEvent(EventDefine.eActiveHallEntranceShow, "hall_shenmi");

            _forSeconds = new WaitForSeconds(1);
            // GetComponentsInChildren also includes components on the node itself, which would
            // shift the indices Refresh relies on.
            ratioTexts = m_BiliTxtNode_RectTransform.GetComponentsInChildren<Text>();
            ratioShadows = m_BiliTxtNode_RectTransform.GetComponentsInChildren<UIShadow>();
            textGradients = m_BiliTxtNode_RectTransform.GetComponentsInChildren<BaseMeshEffect>();
            
            

            Refresh();
            //数据收集
            MonoSingleton<GAHelper>.Instance.GAGiftShow("shenmi", MonoSingleton<MysteryShopInfoMgr>.Instance.MysteryShopInfo?.products[0]?.id, MonoSingleton<MysteryShopInfoMgr>.Instance.MysteryShopInfo?.products[0]?.price, new string[] { "card1", MonoSingleton<MysteryShopInfoMgr>.Instance.MysteryShopInfo?.bonusList?[MonoSingleton<MysteryShopInfoMgr>.Instance.MysteryShopInfo.currentBonus] }.ToList());
        }

        /// <summary>
        /// Refreshes only while canShowAnimation is set, and clears the flag first so a repeated
        /// event does not redraw twice. UpdateView sends isZhounian == 1 refreshes through here.
        /// </summary>
        private void CloseRewardPop()
        {
            if (MonoSingleton<MysteryShopInfoMgr>.Instance.canShowAnimation)
            {
                MonoSingleton<MysteryShopInfoMgr>.Instance.canShowAnimation = false;
                Refresh();
            }

        }

        /// <summary>
        /// Redraws the header, the tiers and the slider, then ends in InitStoreList, either at once
        /// or after the slider tween.
        /// </summary>
        void Refresh()
        {
            if (null != _tCoroutine)
            {
                StopCoroutine(_tCoroutine);
            }
            _tCoroutine = StartCoroutine(CountDownFunction());

            // With a null MysteryShopInfo both comparisons are false, so both layouts are hidden.
            m_Normal_GameObject.SetActiveEx(MonoSingleton<MysteryShopInfoMgr>.Instance.MysteryShopInfo?.isZhounian == 0);
            m_ZhouNian_GameObject.SetActiveEx(MonoSingleton<MysteryShopInfoMgr>.Instance.MysteryShopInfo?.isZhounian == 1);
            bottomTxt = MonoSingleton<MysteryShopInfoMgr>.Instance.MysteryShopInfo?.isZhounian == 1 ? "距离重置": "剩余时间";
            if(MonoSingleton<MysteryShopInfoMgr>.Instance.MysteryShopInfo?.isZhounian == 1)
            {
                // Ends as the highest tier index not above currentBonus, capped by the number of
                // tier backgrounds.
                int totalProgress = 0;
                m_timeTip_Text.text = MonoSingleton<MysteryShopInfoMgr>.Instance.MysteryShopInfo.zhounianTime;
                for (int i = 0; i < m_BiliBgNode_RectTransform.childCount; i++)
                {
                    // Tiers at or below currentBonus count as reached; the rest take the locked
                    // colours in the else branch.
                    if (MonoSingleton<MysteryShopInfoMgr>.Instance.MysteryShopInfo.currentBonus >= i)
                    {
                        totalProgress = i;
                        // A changed level means the newly reached tier is left unlit here. The
                        // tween callback lights it after the slider moves. Until then the upgrade
                        // effect is parked, hidden, on that tier's label.
                        if (MonoSingleton<MysteryShopInfoMgr>.Instance.preLevel != MonoSingleton<MysteryShopInfoMgr>.Instance.MysteryShopInfo.currentBonus)
                        {
                            if(i == MonoSingleton<MysteryShopInfoMgr>.Instance.MysteryShopInfo.currentBonus)
                            {
                                m_upgradeEff_GameObject.SetActiveEx(false);
                                m_upgradeEff_GameObject.transform.position = m_BiliTxtNode_RectTransform.GetChild(i).position;
                            }
                            else
                            {
                                m_BiliBgNode_RectTransform.GetChild(i).gameObject.SetActiveEx(true);
                                ratioTexts[i].color = Color.white;
                                ratioShadows[i].effectColor = activeShadowColor;
                                textGradients[i].enabled = true;
                                ratioTexts[i].text = MonoSingleton<MysteryShopInfoMgr>.Instance.MysteryShopInfo.bonusList[i];
                                // The buy-tip override for tier 2 is repeated in each branch, so
                                // it applies whichever branch tier 2 falls into while currentBonus
                                // is 2.
                                if (i == 2 && MonoSingleton<MysteryShopInfoMgr>.Instance.MysteryShopInfo.currentBonus == 2)
                                {
                                    m_buyTipTxt_Text.text = "保持";
                                }
                                
                            }
                        }  
                        else
                        {
                            m_BiliBgNode_RectTransform.GetChild(i).gameObject.SetActiveEx(true);
                            ratioTexts[i].color = Color.white;
                            ratioShadows[i].effectColor = activeShadowColor;
                            textGradients[i].enabled = true;
                            ratioTexts[i].text = MonoSingleton<MysteryShopInfoMgr>.Instance.MysteryShopInfo.bonusList[i];
                            if (i == 2 && MonoSingleton<MysteryShopInfoMgr>.Instance.MysteryShopInfo.currentBonus == 2)
                            {
                                m_buyTipTxt_Text.text = "保持";
                            }
                        }
                    }
                    else
                    {
                        m_BiliBgNode_RectTransform.GetChild(i).gameObject.SetActiveEx(false);
                        ratioTexts[i].color = noActiveColor;
                        ratioShadows[i].effectColor = noActiveShadowColor;
                        textGradients[i].enabled = false;
                        ratioTexts[i].text = MonoSingleton<MysteryShopInfoMgr>.Instance.MysteryShopInfo.bonusList[i];
                        if (i == 2 && MonoSingleton<MysteryShopInfoMgr>.Instance.MysteryShopInfo.currentBonus == 2)
                        {
                            m_buyTipTxt_Text.text = "保持";
                        }
                    }
                }
                m_bottomTip_Text.text = MonoSingleton<MysteryShopInfoMgr>.Instance.MysteryShopInfo.zhounianTip;
                if(MonoSingleton<MysteryShopInfoMgr>.Instance.preLevel != MonoSingleton<MysteryShopInfoMgr>.Instance.MysteryShopInfo.currentBonus)
                {
                    // Slider value runs from 0 at the first tier to 1 at the last; with 4 tiers
                    // and currentBonus 2 the target is 2/3 ≈ 0.667.
                    float sliderTarget = totalProgress / (float)(m_BiliBgNode_RectTransform.childCount-1);

                    m_expSliderEffect_GameObject.SetActiveEx(true);
                    SoundMgr.Instance.PlayVoice("shenmishangdian_slider");
                    // One-second tween. The callback checks the effect object still exists,
                    // because the window may be destroyed while the tween runs.
                    m_ProgressSlider_Slider.DOValue(sliderTarget, 1).OnComplete(() =>
                    {
                        if (m_expSliderEffect_GameObject)
                        {
                            m_expSliderEffect_GameObject.SetActiveEx(false);
                            // InitStoreList runs before preLevel is updated, so InitItem still
                            // sees the level change and plays the card tag effects. Swapping these
                            // steps would suppress them.
                            InitStoreList();
                            m_upgradeEff_GameObject.SetActiveEx(true);
                            SoundMgr.Instance.PlayVoice("shenmishangdian_title");
                            m_BiliBgNode_RectTransform.GetChild(totalProgress).gameObject.SetActiveEx(true);
                            ratioTexts[totalProgress].color = Color.white;
                            ratioShadows[totalProgress].effectColor = activeShadowColor;
                            textGradients[totalProgress].enabled = true;
                            ratioTexts[totalProgress].text = MonoSingleton<MysteryShopInfoMgr>.Instance.MysteryShopInfo.bonusList?[totalProgress];
                            // Recording the shown level makes the next Refresh take the static
                            // branch with no animation.
                            MonoSingleton<MysteryShopInfoMgr>.Instance.preLevel = MonoSingleton<MysteryShopInfoMgr>.Instance.MysteryShopInfo.currentBonus;
                            if (MonoSingleton<MysteryShopInfoMgr>.Instance.MysteryShopInfo.currentBonus == 2)
                            {
                                m_buyTipTxt_Text.text = "保持";
                            }
                        }
                    });
                }else
                {
                    // Level unchanged: set the slider directly with no tween, effect or sound.
                    m_ProgressSlider_Slider.value = totalProgress / (float)(m_BiliBgNode_RectTransform.childCount - 1);
                    InitStoreList();
                }
            }else
            {
                InitStoreList();
            }

            
        }


        
        /// <summary>
        /// 三折优惠礼包购买成功
        /// </summary>
        /// <param name="id"></param>
        private void PaySuccess(string id)
        {
            // Stops the countdown while the shop state is re-requested. Refresh starts a new
            // countdown when the view is redrawn.
            if (null != _tCoroutine)
            {
                StopCoroutine(_tCoroutine);
            }

            MonoSingleton<MysteryShopInfoMgr>.Instance.SendMsg();
            // Marks that the next UpdateView should report a successful charge.
            payGa = true;
        }

        /// <summary>
        /// Reached through eRefreshMysteryStore. In the isZhounian == 1 mode the redraw happens
        /// only if canShowAnimation is set; otherwise it always refreshes.
        /// </summary>
        private void UpdateView()
        {
            if(MonoSingleton<MysteryShopInfoMgr>.Instance.MysteryShopInfo?.isZhounian == 1)
            {
                CloseRewardPop();
            }else
            {
                Refresh();
            }
            
            if (payGa)
            {
                payGa = false;
                //数据收集
                MonoSingleton<GAHelper>.Instance.GAGiftChargeSuccess("shenmi", MonoSingleton<MysteryShopInfoMgr>.Instance.MysteryShopInfo?.products[0]?.id, MonoSingleton<MysteryShopInfoMgr>.Instance.MysteryShopInfo?.products[0]?.price, new string[] { "card1", MonoSingleton<MysteryShopInfoMgr>.Instance.MysteryShopInfo?.bonusList?[MonoSingleton<MysteryShopInfoMgr>.Instance.MysteryShopInfo.currentBonus] }.ToList());
            }

        }

        public override void OnButtonClick(MButton mButton)
        {
            // HasBeenClicked returning true drops the click; the same guard is used in BuyHandle.
            if (null == mButton || mButton.HasBeenClicked())
            {
                return;
            }

            switch (mButton.eventID)
            {
                case (int)MButtonEventID.btn_close:
                    {
                        CloseView();
                        break;
                    }
                case (int)MButtonEventID.btn_rule:
                    {
                        // The rule window opens only when the MysteryStoreRule config item exists;
                        // title and content are each filled only if present.
                        if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("rule", out BaseConfigItem configItem, "MysteryStoreRule"))
                        {
                            var ruleData = new CommonRuleViewData();
                            if (configItem.TryGetString(out string title, new string[] { "title" }))
                            {
                                ruleData.title = title;
                            }
                            if (configItem.TryGetString(out string content, new string[] { "content" }))
                            {
                                ruleData.content = content;
                            }
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICommonRule>(null, ruleData);
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Besides closing, it restores the hall entrance and asks either the amusement park or the
        /// activity system to refresh, depending on which view is open beneath.
        /// </summary>
        private void CloseView()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIMysteryStoreView>();
            EventCenter.Instance.SendEvent(EventDefine.eActiveHallEntranceShow, "hall");
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIAmusementParkView>())
            {
                Singleton<AmusementParkMgr>.Instance.ReqAmusementParkEntranceInfo();
            }
            else
            {
                EventCenter.Instance.SendEvent(TSEventDefine.eReqInvokeActivityGetReward);
            }

            // Stops the countdown so it no longer writes to the shared seconds after the window
            // closes.
            if (null != _tCoroutine)
            {
                StopCoroutine(_tCoroutine);
            }
        }


        /// <summary>
        /// Builds the product cards on first use and reuses them afterwards, then sets the
        /// alignment and restarts the countdown.
        /// </summary>
        void InitStoreList()
        {
            //根据产品生成商品信息
            if (m_Content_RectTransform.childCount == 0)//如果是第一次进，就直接生成
            {
                // Iterates products in reverse, so child 0 holds the last product. The update
                // branch keeps that mapping through Count - 1 - i.
                for (int i = MonoSingleton<MysteryShopInfoMgr>.Instance.MysteryShopInfo.products.Count - 1; i > -1; i--)
                {
                    GameObject go = UnityEngine.Object.Instantiate(m_ItemMysteryStore_GameObject, m_Content_RectTransform); //每次都要实例化
                    // Reveal delay grows with product index: i = 0 gives 0.2667 s and i = 3 gives
                    // 0.0667 * 3 + 0.2667 = 0.4668 s. The i == 0 case equals the formula's result.
                    float delay = i == 0 ? 0.2667f : 0.0667f * i + 0.2667f;
                    InitItem(go, i);
                    GameCommon.DelayExecute(delay, (objList) =>
                    {
                        // The card is shown only once its delay has passed.
                        go.SetActive(true);
                    }, null);
                }

                // Content width fits all cells plus gaps and a 15 px margin: 3 cards, 200 px cells
                // and 20 px spacing give 3 * 200 + 2 * 20 + 15 = 655.
                float childrenCount = m_Content_RectTransform.childCount;
                float cellsize = m_Content_GridLayoutGroup.cellSize.x;
                float spacing = m_Content_GridLayoutGroup.spacing.x;
                //调整总宽
                m_Content_RectTransform.sizeDelta = new Vector2((childrenCount) * cellsize + (childrenCount - 1) * spacing + 15, m_Content_RectTransform.sizeDelta.y);
                
            }
            else//模拟List每次更新
            {
                // Existing children are reused. Extra cards are hidden, not destroyed, and the
                // content width is not recomputed in this branch.
                float childrenCount = m_Content_RectTransform.childCount;
                 
                for (int i = 0; i < childrenCount; i++)
                {
                    GameObject go = m_Content_RectTransform.GetChild(i).gameObject;
                    
                    if (i < MonoSingleton<MysteryShopInfoMgr>.Instance.MysteryShopInfo.products.Count)//数量跟表上配的相符，就显示
                    {
                        go.SetActiveEx(true);
                        InitItem(go, MonoSingleton<MysteryShopInfoMgr>.Instance.MysteryShopInfo.products.Count - 1 - i);
                    }
                    else//多余的就隐藏
                    {
                        go.SetActiveEx(false);
                    }
                }
            }
            //UI适配：2个商品时第2个靠近中间
            m_Content_GridLayoutGroup.childAlignment = MonoSingleton<MysteryShopInfoMgr>.Instance.MysteryShopInfo.products.Count > 3 ? TextAnchor.MiddleLeft : TextAnchor.MiddleCenter;

            // Restarts only an existing countdown, resetting it to the stored seconds.
            if (null != _tCoroutine)
            {
                StopCoroutine(_tCoroutine);
                _tCoroutine = StartCoroutine(CountDownFunction());
            }
        }

        /// <summary>
        /// GetWorldCorners orders corners bottom-left, top-left, top-right, bottom-right. Only x is
        /// tested, between the left and right edges; y is ignored.
        /// </summary>
        bool IsPointInsideRectTransform(RectTransform rectTransformInput, Vector3 pointWorldPosition)
        {
            Vector3[] corners = new Vector3[4];
            rectTransformInput.GetWorldCorners(corners);

            return corners[2].x >= pointWorldPosition.x && corners[1].x <= pointWorldPosition.x;
        }
        /// <summary>
        /// Fills one card from products[index] and wires its buy button to BuyHandle.
        /// </summary>
        void InitItem(GameObject item, int index)
        {
            // Card components are read in a fixed order, matching the card prefab's
            // UIRuntimeComponents list, as in InitUi.
            if (item.TryGetComponent<UIRuntimeComponents>(out UIRuntimeComponents components))
            {
                components.Reset();
                MButton C_btnBuy_MButton = components.CurrentObject() as MButton;
                Text m_priceTxt_Text = components.CurrentObject() as Text;
                Text m_contentTxt_Text = components.CurrentObject() as Text;
                Text m_tagTxt_Text = components.CurrentObject() as Text;
                Text m_jiazengTxt_Text = components.CurrentObject() as Text;
                Image Node_shangpintu_Image = components.CurrentObject() as Image;
                GameObject m_Tips_mianfei_GameObject = components.CurrentObject() as GameObject;
                GameObject m_img_mianfei_GameObject = components.CurrentObject() as GameObject;
                Image Node_img_bg_Image = components.CurrentObject() as Image;
                GameObject m_Tips_top_effect_UP_GameObject = components.CurrentObject() as GameObject;


                MysteryProduct product = MonoSingleton<MysteryShopInfoMgr>.Instance.MysteryShopInfo.products[index];
                m_contentTxt_Text.text = product.name;
                m_priceTxt_Text.text = "¥" + product.price;
                // BuyHandle uses this eventID as the index into products.
                C_btnBuy_MButton.eventID = index;
                
                // A bonus above 0 shows the free tips and the tag text.
                m_Tips_mianfei_GameObject.SetActiveEx(product.bonus > 0);
                m_img_mianfei_GameObject.SetActiveEx(product.bonus > 0);
                m_tagTxt_Text.gameObject.SetActiveEx(product.bonus > 0);
                if(MonoSingleton<MysteryShopInfoMgr>.Instance.MysteryShopInfo.isZhounian == 1)
                {
                    GameCommon.LoadImage(Node_img_bg_Image, "UI/Atlas/MysteryShop/bg_magicshop_gift2_znq.png");
                }
                // Product image path comes from the "product" config keyed by product id.
                if (Singleton<ConfigFormMgr>.Instance.TryGetString("product", out string imgurl, new string[] { product.id, "imagePath" }))
                {
                    GameCommon.LoadImage(Node_shangpintu_Image, imgurl);
                }

                // Tag animation plays only during a level change. Cards whose effect lies
                // horizontally inside the viewport get a 0.5 s delayed reveal with sound; the
                // others are updated at once.
                if(MonoSingleton<MysteryShopInfoMgr>.Instance.MysteryShopInfo?.isZhounian == 1 && MonoSingleton<MysteryShopInfoMgr>.Instance.preLevel != MonoSingleton<MysteryShopInfoMgr>.Instance.MysteryShopInfo.currentBonus)
                {
                    Vector3 effPosition = m_Tips_top_effect_UP_GameObject.transform.position;
                    if (IsPointInsideRectTransform(m_Viewport_RectTransform, effPosition))
                    {
                        GameCommon.DelayExecute(0.5f, (objList) =>
                        {
                            // Turning the effect off and on replays it from the start.
                            m_Tips_top_effect_UP_GameObject.SetActiveEx(false);
                            m_Tips_top_effect_UP_GameObject.SetActiveEx(true);
                            // A bonus of 0.25 shows "25%".
                            m_jiazengTxt_Text.text = string.Format("{0}%", product.bonus * 100);
                            SoundMgr.Instance.PlayVoice("shenmishangdian_tag");
                            if (product.content != null && product.content.Count > 0)
                            {
                                // Diamonds received = first content count × (1 + bonus rounded to
                                // 2 places): 1000 with 0.25 gives 1250. The cast to long truncates
                                // any fraction.
                                float ss = product.content[0].count * (1 + (float)Math.Round(product.bonus, 2));
                                m_tagTxt_Text.text = "到手<color=#fff71d>" + GameCommon.ConvertLongNum2DisplayStrNew((long)ss) + "</color>钻石";
                            }
                        }, null);
                    }
                    else
                    {
                        m_jiazengTxt_Text.text = string.Format("{0}%", product.bonus * 100);
                        if (product.content != null && product.content.Count > 0)
                        {
                            float ss = product.content[0].count * (1 + (float)Math.Round(product.bonus, 2));
                            m_tagTxt_Text.text = "到手<color=#fff71d>" + GameCommon.ConvertLongNum2DisplayStrNew((long)ss) + "</color>钻石";
                        }
                    }
                }else
                {
                    m_jiazengTxt_Text.text = string.Format("{0}%", product.bonus * 100);
                    if (product.content != null && product.content.Count > 0)
                    {
                        float ss = product.content[0].count * (1 + (float)Math.Round(product.bonus, 2));
                        m_tagTxt_Text.text = "到手<color=#fff71d>" + GameCommon.ConvertLongNum2DisplayStrNew((long)ss) + "</color>钻石";
                    }
                }
 
                
                // Replaces earlier listeners, so a reused card fires BuyHandle once per click.
                C_btnBuy_MButton.RemoveAllListeners();
                C_btnBuy_MButton.AddListener(BuyHandle);
            }
        }

        /// <summary>
        /// Looks up the product by the button's eventID. The purchase carries
        /// {"bParam":{"scene":"mystery_shop_v2","bonus":&lt;bonus&gt;}} as extra JSON.
        /// </summary>
        private void BuyHandle(MButton mButton)
        {
            if(null == mButton || mButton.HasBeenClicked())
            {
                return;
            }

            var product = MonoSingleton<MysteryShopInfoMgr>.Instance.MysteryShopInfo.products[mButton.eventID];
            var jsonData = new JsonData()
            {
                ["bParam"] = new JsonData()
                {
                    ["scene"] = "mystery_shop_v2",
                    ["bonus"] = (double)product.bonus
                },
            };
            MonoSingleton<StoreMgr>.Instance.BuyProduct("direct", product.id, product.price, product.name, "1", jsonData.ToJson(), SKProductType.XYNormal);
            //数据收集
            MonoSingleton<GAHelper>.Instance.GAGiftChargeClick("shenmi", product.id, product.price, new string[] { "card1", MonoSingleton<MysteryShopInfoMgr>.Instance.MysteryShopInfo.bonusList[MonoSingleton<MysteryShopInfoMgr>.Instance.MysteryShopInfo.currentBonus] }.ToList());
        }


        /// <summary>
        /// Counts down refreshCD when isZhounian is 1, otherwise leftSeconds. Each second it writes
        /// the new value back to the shared info, so reopening the window resumes from the stored
        /// time.
        /// </summary>
        IEnumerator CountDownFunction()
        {
            int seconds = MonoSingleton<MysteryShopInfoMgr>.Instance.MysteryShopInfo.isZhounian == 1 ? MonoSingleton<MysteryShopInfoMgr>.Instance.MysteryShopInfo.refreshCD : MonoSingleton<MysteryShopInfoMgr>.Instance.MysteryShopInfo.leftSeconds;


            // Runs while seconds >= 0, so 0 is shown once before the loop ends and SendMsg is
            // called.
            while (seconds >= 0)
            {
                // Under a day: 3725 gives hours 1, minute 2, second 5, shown as "01:02:05".
                if (seconds < 1 * 60 * 60 * 24)
                {
                    //剩余时间小于一天时，【时：分：秒】倒计时
                    int hours = seconds / 3600;
                    int minute = (seconds - hours * 3600) / 60;
                    int second = (seconds - hours * 3600) % 60;
                    TimeSpan time = new TimeSpan(hours, minute, second);
                    m_openTimeTxt_Text.text = string.Format("{0}：<color=#fff71d>{1}</color>",bottomTxt, time.ToString());
                }
                else
                {
                    //剩余时间大于一天：显示【剩余xxx天xxx小时】
                    int days = seconds / (24 * 3600);
                    int leftHours = (seconds - days * 24 * 3600) / 3600;
                    m_openTimeTxt_Text.text = string.Format("{0}：<color=#fff71d>{1}天{2}时</color>",bottomTxt, days, leftHours);
                }

                if (MonoSingleton<MysteryShopInfoMgr>.Instance.MysteryShopInfo.isZhounian == 1)
                {
                    // The prefix decrement stores the value for the next tick, not the one just
                    // shown.
                    MonoSingleton<MysteryShopInfoMgr>.Instance.MysteryShopInfo.refreshCD = --seconds;
                }
                else
                {
                    MonoSingleton<MysteryShopInfoMgr>.Instance.MysteryShopInfo.leftSeconds = --seconds;
                }
          

                // Unity stops this coroutine if the object is disabled or destroyed, leaving the
                // stored seconds at their last value.
                yield return _forSeconds;
            }

            MonoSingleton<MysteryShopInfoMgr>.Instance.SendMsg();
        }


    }

}
