/*
 * Manages the local player's hand of cards. It builds and reuses card components, lets the player
 * drag across cards to select them, shows the card type and score of the current selection, and
 * plays the selected cards. Pointer down stores startCard, pointer enter moves endCard and
 * highlights the range between the two, and pointer up flips the selection of that range. The
 * handCardComponents selection is then read by ShowCardTypeTip, TipCards, SendCards and the guide
 * play path. While GuideManager reports guide mode, only cards in guideSelectCards react to input.
 * DealOneCardOnStart fills the hand card by card, flying the shared flyObj to each slot, and ends
 * with a full RefreshHandCards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// Components in handCardComponents are kept and reused. Hiding a component leaves it in the
    /// list, and only a played card is destroyed and removed, so list positions are what the
    /// selection and refresh logic work from.
    /// </summary>
    public class DarkCardMyOperator : DarkCardBaseOperator
    {
        //最前面开始选牌的牌
        private DarkCardBigCardComponent startCard;

        //最前面结束的牌
        private DarkCardBigCardComponent endCard;

        //点击提示的时候，需要记录当前展示了第几种牌型
        public int tipIndex = 0;

        //手持牌列表
        [SerializeField]
        public List<DarkCardBigCardComponent> handCardComponents = new List<DarkCardBigCardComponent>();

        public Button btnHint;

        public Button btnPlayCard;

        /// <summary>
        /// Clock shown together with the two buttons. SetButtonState toggles it without a null
        /// check, so it must be found before the first SetButtonState call.
        /// </summary>
        public GameObject naozhongObj;

        public TableClock tableClock;

        /// <summary>
        /// These tip and layout references are cached once by InitUITrans.
        /// </summary>
        private GridLayoutGroup _handCardsgrid;
        private GameObject _selectCardType;
        private Image _cardBg;
        private Text _cardType;
        private Text _cardRate;

        /// <summary>
        /// In guide mode the pointer handlers and the range commit ignore any card whose GameObject
        /// is not in this list. The whole list is replaced each time UI_TABLEXL_GUIDE_SELECTCARD
        /// fires.
        /// </summary>
        public List<GameObject> guideSelectCards = new List<GameObject>();

        private void Awake()
        {
            Init();
        }

        /// <summary>
        /// Registration here is paired with the unregistration in OnDisable, so guide selections
        /// are received only while this object is enabled.
        /// </summary>
        private void OnEnable()
        {
            EventCenter.Instance.Register(UIEventType.UI_TABLEXL_GUIDE_SELECTCARD, SetGuideSelectCards);
        }

        private void OnDisable()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_TABLEXL_GUIDE_SELECTCARD, SetGuideSelectCards);
        }

        /// <summary>
        /// The clock block runs before SetButtonState(false), because that call uses naozhongObj
        /// and tableClock directly. Both buttons start hidden and get their colour styles here.
        /// </summary>
        public override void Init()
        {
            base.Init();

            {
                naozhongObj = transform.Find("Op/Clock").gameObject;
                naozhongObj.SetActiveEx(false);
                tableClock = naozhongObj.TryAddComponent<TableClock>();
                tableClock.Init();
            }

            btnHint = transform.Find("Op/BtnHint").GetComponent<Button>();
            btnPlayCard = transform.Find("Op/BtnPlayCard").GetComponent<Button>();
            btnHint.onClick.AddListener(OnClickHint);
            btnPlayCard.onClick.AddListener(OnClickPlayCard);
            
            SetButtonState(false);

            TableManager.Instance.ChangeOperateBtn(btnHint.GetComponent<Image>(), "blue","");
            TableManager.Instance.ChangeOperateBtn(btnPlayCard.GetComponent<Image>(), "yellow","");
        }

        /// <summary>
        /// The grid layout arranges the hand card children. The type tip starts hidden and is shown
        /// only after ShowCardTypeTip finishes loading a font.
        /// </summary>
        protected override void InitUITrans()
        {
            _handCardsTrans = transform.Find("HandCards");
            _handCardsgrid = _handCardsTrans.GetComponent<GridLayoutGroup>();
            _handCardsgrid.enabled = true;

            _selectCardType = transform.Find("selectCardType").gameObject;
            _cardBg = transform.Find("selectCardType/cardBg").GetComponent<Image>();
            _cardType = transform.Find("selectCardType/cardType").GetComponent<Text>();
            _cardRate = transform.Find("selectCardType/cardRate").GetComponent<Text>();
            _selectCardType.SetActiveEx(false);
        }

        /// <summary>
        /// Reads the selected, active cards and shows their type with a "(score x rate)" label.
        /// With no selection it hides the tip. If the rate data, a rate dictionary or the card type
        /// is missing, it returns without changing the tip.
        /// </summary>
        public void ShowCardTypeTip()
        {
            List<int> selectedCardNums = new List<int>();
            for (int i = 0; i < handCardComponents.Count; i++)
            {
                var cardComponent = handCardComponents[i];
                if (cardComponent.IsSelected() && cardComponent.gameObject.activeSelf)
                {
                    selectedCardNums.Add(cardComponent.GetCardNum());
                }
            }

            if (selectedCardNums.Count <= 0)
            {
                _selectCardType.SetActiveEx(false);
                return;
            }

            GameCommon.ColorDebug("tester say 选择的牌："+string.Join(", ",selectedCardNums));
            if(MonoSingleton<DarkCardManager>.Instance.cardsRateResult==null)
            {
                return;
            }

            var cardsRateResult = MonoSingleton<DarkCardManager>.Instance.cardsRateResult;
            //获取牌型，若大小王农民底牌出54或53，需要两两合体配对，替换为54
            var cardType = DarkCardHelper.GetCardType(selectedCardNums, out var fixedCardNums);

            var allNumRateDic = cardsRateResult.cardRate;
            var cardTypeRateDic = cardsRateResult.cardTypeRate;
            if (allNumRateDic == null || cardTypeRateDic == null || String.IsNullOrEmpty(cardType))
            {
                return;
            }

            // cardType must be a key of cardTypeRate, because the dictionary indexer throws when
            // the key is absent.
            var cardRateValue = cardTypeRateDic[cardType];

            // The score is computed from the cards as selected, not from fixedCardNums. For
            // example, a score of 12 with a type rate of 2 shows "(12x2倍)".
            var totalScore = DarkCardHelper.GetCardsTotalScore(selectedCardNums, allNumRateDic);

            var cardTypeShow = $"({totalScore}x{cardRateValue}倍)";
            _cardRate.text = cardTypeShow;

            //设置字体和牌型
            String fontPath = "";
            string fontBgColor = "#FFFFFF";
            // The checks run in this order, so a type name that contains several of these
            // substrings takes the first matching branch. If none match, fontPath stays empty and
            // the background stays white. The load below is then skipped, so this call does not
            // make the tip visible.
            if (cardType.Contains("zhadan"))
            {
                fontPath = "UI/Fonts/darkCard/anpai_fnt_zhadan.fontsettings";
                fontBgColor = "#4b1373";
            }
            else if (cardType.Contains("feiji"))
            {
                fontPath = "UI/Fonts/darkCard/anpai_fnt_sandai.fontsettings";//暗牌换色
                fontBgColor = "#6a0707";
            }
            else if (cardType.Contains("liandui"))
            {
                fontPath = "UI/Fonts/darkCard/anpai_fnt_duizi.fontsettings";//暗牌换色
                fontBgColor = "#572609";
            }
            else if (cardType.Contains("shunzi"))
            {
                fontPath = "UI/Fonts/darkCard/anpai_fnt_danpai.fontsettings";//暗牌换色
                fontBgColor = "#191c69";
            }
            else if (cardType.Contains("sandai"))
            {
                fontPath = "UI/Fonts/darkCard/anpai_fnt_sandai.fontsettings";
                fontBgColor = "#6a0707";
            }
            else if (cardType.Contains("duizi"))
            {
                fontPath = "UI/Fonts/darkCard/anpai_fnt_duizi.fontsettings";
                fontBgColor = "#572609";
            }
            else if (cardType.Contains("danpai"))
            {
                fontPath = "UI/Fonts/darkCard/anpai_fnt_danpai.fontsettings";
                fontBgColor = "#191c69";
            }

            if (ColorUtility.TryParseHtmlString(fontBgColor, out Color newColor) && _cardBg != null)
            {
                _cardBg.color = newColor;
            }

            string fontName = DarkCardHelper.GetCardTypeStr(cardType, fixedCardNums);
                
            if (!String.IsNullOrEmpty(fontPath))
            {
                // The tip becomes visible only inside this callback, after the font has loaded. A
                // null result leaves the tip as it was.
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(fontPath, typeof(Font), (res) =>
                {
                    if (res == null)
                        return;
                    
                    _cardType.font = res as Font;
                    _cardType.text = fontName;
                    
                    Vector2 cardTypeTextSize = _cardType.GetComponent<RectTransform>().sizeDelta;
                    Vector2 cardRateTextSize = _cardRate.GetComponent<RectTransform>().sizeDelta;
                    
                    // Shifts the tip horizontally by half the width difference of the two text
                    // boxes. For example, a type box 200 wide and a rate box 100 wide give x = 50.
                    // The y and z positions are kept.
                    float newX = (cardTypeTextSize.x - cardRateTextSize.x) / 2;
                    Vector3 originalPos = _selectCardType.transform.localPosition;
                    _selectCardType.transform.localPosition = new Vector3(newX, originalPos.y, originalPos.z);
                    _selectCardType.SetActiveEx(true);
                },true,false);
            }
        }

        public void HideCardTypeTip()
        {
            _selectCardType.SetActiveEx(false);
        }

        public override int GetMySex()
        {
            return MonoSingleton<DarkCardManager>.Instance.myGender;
        }

        /// <summary>
        /// Shows or hides both buttons and the clock together. Showing starts the clock countdown
        /// from now for opTime, which defaults to 20. Hiding stops the countdown.
        /// </summary>
        public void SetButtonState(bool show,int opTime=20)
        {
            if (btnHint)
            {
                btnHint.gameObject.SetActiveEx(show);
            }

            if (btnPlayCard)
            {
                btnPlayCard.gameObject.SetActiveEx(show);
            }

            naozhongObj.SetActiveEx(show);
            if (show)
            {
               tableClock.PlayCountdown(DateTime.Now,opTime);
            }
            else
            {
                tableClock.StopCountdown();
            }
        }

        private void OnClickHint()
        {
            GameCommon.ColorDebug("tester say 点击提示按钮");
            TipCards();
        }


        /// <summary>
        /// Makes the next hint start again from the first entry of DarkCardHelper.allTips.
        /// </summary>
        public void ResetTipIndex()
        {
            tipIndex = 0;
        }
        /// <summary>
        /// Clears every selection, then selects the cards of tip number tipIndex, then advances
        /// tipIndex in a cycle. For each number in the tip it picks the first component with that
        /// number that is not already selected, so a tip containing a number twice selects two
        /// different cards. With 3 tips and tipIndex 2, tip 2 is shown and tipIndex wraps to 0. An
        /// out-of-range tipIndex is reset to 0 first.
        /// </summary>
        private void TipCards()
        {
            if (DarkCardHelper.allTips == null || DarkCardHelper.allTips.Count <= 0)
            {
                GameCommon.ColorDebug("tester say 没有可提示的牌");
                return;
            }

            foreach (var cardComponent in handCardComponents)
            {
                cardComponent.SetSelected(false);
            }

            if (tipIndex < 0 || tipIndex > DarkCardHelper.allTips.Count - 1)
            {
                tipIndex = 0;
            }
            
            for (int i = 0; i < DarkCardHelper.allTips[tipIndex].Count; i++)
            {
                foreach (var cardComponent in handCardComponents)
                {
                    if (cardComponent.GetCardNum() == DarkCardHelper.allTips[tipIndex][i] && !cardComponent.IsSelected())
                    {
                        cardComponent.SetSelected(true);
                        break;
                    }
                }
              
            }

            if (tipIndex == DarkCardHelper.allTips.Count - 1)
            {
                tipIndex = 0;
            }else
            {
                tipIndex++;
            }
            
            //提示完毕后，刷新一次牌型提示
            ShowCardTypeTip();
        }

        //点击出牌
        private void OnClickPlayCard()
        {
            GameCommon.ColorDebug("tester say 点击出牌按钮");
            var list=new List<int>();
            foreach (var cardComponent in handCardComponents)
            {
                if (cardComponent.IsSelected() && cardComponent.gameObject.activeSelf)
                {
                    list.Add(cardComponent.GetCardNum());
                }
            }

            if (list.Count == 0)
            {
                GameCommon.ShowTips("请选择要出的牌型");
                return;
            }

            if (MonoSingleton<GuideManager>.Instance.isGuide)
            {
                OnClickPlayCardInGuide();
            }
            else
            {
                SendCards();
                HideCardTypeTip();
            }
        }

        //新手引导下出牌，不发送给服务器，模拟出牌操作，刷新手牌并添加出牌临时节点
        private void OnClickPlayCardInGuide()
        {
            List<int> selectCards = new List<int>();
            foreach (var card in handCardComponents)
            {
                if (card.IsSelected() && card.gameObject.activeSelf)
                {
                    selectCards.Add(card.GetCardNum());
                }
            }

            // A card is removed only if its number matches and it is selected, so with duplicate
            // numbers the unselected copies stay. The break removes exactly one component per
            // selected number. It also leaves the inner loop before RemoveAt could shift the
            // indices being scanned.
            for (int i = 0; i < selectCards.Count; i++)
            {
                for (int j = 0; j < handCardComponents.Count; j++)
                {
                    if (selectCards[i] == handCardComponents[j].GetCardNum() && handCardComponents[j].IsSelected())
                    {
                        UnityEngine.Object.DestroyImmediate(handCardComponents[j].gameObject);
                        handCardComponents.RemoveAt(j);
                        break;
                    }
                }
            }

            List<int> remainCards=new List<int>();
            foreach (var cardComponent in handCardComponents)
            {
                if (cardComponent.gameObject.activeSelf)
                {
                    remainCards.Add(cardComponent.GetCardNum());
                }
            }

            RefreshHandCards(remainCards);
            SetButtonState(false);
            AddCardsToOutCards(selectCards, MonoSingleton<DarkCardManager>.Instance.mySeatId);
            SoundMgr.Instance.PlayVoice("play_cards");
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_MSGCONTINUE);
        }
        
        //发送牌
        private void SendCards()
        {
            var list=new List<int>();
            foreach (var cardComponent in handCardComponents)
            {
                if (cardComponent.IsSelected() && cardComponent.gameObject.activeSelf)
                {
                    list.Add(cardComponent.GetCardNum());
                }
            }
            
            MonoSingleton<DarkCardManager>.Instance.SendChuPai(list);
            for (int i = 0; i < list.Count; i++)
            {
                for (int j = 0; j < handCardComponents.Count; j++)
                {
                    if (list[i] == handCardComponents[j].GetCardNum() && handCardComponents[j].IsSelected())
                    {
                        UnityEngine.Object.DestroyImmediate(handCardComponents[j].gameObject);
                        handCardComponents.RemoveAt(j);
                        break;
                    }
                }
            }
            
            List<int> remainCards=new List<int>();
            foreach (var cardComponent in handCardComponents)
            {
                if (cardComponent.gameObject.activeSelf)
                {
                    remainCards.Add(cardComponent.GetCardNum());
                }
            }

            RefreshHandCards(remainCards);
            SetButtonState(false);
            
            // Out cards are cleared first, so only this play is shown for the local seat.
            RemoveAllOutCards();
            AddCardsToOutCards(list, MonoSingleton<DarkCardManager>.Instance.mySeatId);
            SoundMgr.Instance.PlayVoice("play_cards");
        }

        //获取当前手持牌
        public List<int> GetHandCardNums()
        {
            List<int> result = new List<int>();
            if (handCardComponents != null)
            {
                for (int i = 0; i < handCardComponents.Count; i++)
                {
                    var cardComponent = handCardComponents[i];
                    if (cardComponent != null && cardComponent.gameObject.activeSelf)
                    {
                        result.Add(cardComponent.GetCardNum());
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Creates a new card under the hand transform and wires its pointer events to this
        /// operator. SetSiblingIndex places it in the layout. The component is always appended to
        /// the end of handCardComponents, whatever index is passed.
        /// </summary>
        public void AddOneCard(int index, int cardNum,bool showPanel)
        {
            GameObject go = UnityEngine.Object.Instantiate(_cardPrefab, _handCardsTrans);
            go.transform.localRotation = Quaternion.identity;
            go.transform.SetSiblingIndex(index);
            go.transform.localScale = Vector3.one;
            var cardComponent = go.AddComponent<DarkCardBigCardComponent>();
            handCardComponents.Add(cardComponent);
            cardComponent.SetCardNum(cardNum);
            cardComponent.gameObject.SetActiveEx(true);
            cardComponent.SetCardInfoByServerNum(cardNum); //cardNumInfo
            cardComponent.SetPanelActive(showPanel);
            cardComponent.SetZhaShow(false);
            EventTriggerListener.GetListener(go).onPointerDown += OnPointerDown_Handler;
            EventTriggerListener.GetListener(go).onPointerUp += OnPointerUp_Handler;
            EventTriggerListener.GetListener(go).onPointerEnter += OnPointerEnter_Handler;
            cardComponent.Operator = this;
        }

        /// <summary>
        /// Reuses an existing child instead of instantiating one. The child must already carry a
        /// DarkCardBigCardComponent.
        /// </summary>
        public void RefreshOneCard(Transform child, int index, int cardNum, bool showPanel = true)
        {
            child.localRotation = Quaternion.identity;
            child.SetSiblingIndex(index);
            child.localScale = Vector3.one;
            var cardComponent = child.GetComponent<DarkCardBigCardComponent>();
            cardComponent.SetPanelActive(showPanel);
            cardComponent.SetCardNum(cardNum);
            cardComponent.gameObject.SetActiveEx(true);
            cardComponent.SetCardInfoByServerNum(cardNum); //cardNumInfo
            cardComponent.SetZhaShow(false);
            cardComponent.Operator = this;
        }

        //刷新手牌
        public override void RefreshHandCards(List<int> serverNums)
        {
            if (serverNums == null)
            {
                return;
            }

            //先给牌按照真正大小排序
            serverNums.Sort(DarkCardHelper.CompareByRealVal);


            //手牌个数大于牌组件个数  刷新手牌展示并开启Layout
            for (int i = 0; i < handCardComponents.Count; i++)
            {
                var cardComponent = handCardComponents[i];
                //仍存在牌的位置刷新牌和panel
                if (serverNums.Count > i)
                {
                    cardComponent.SetPanelActive(true);
                    cardComponent.SetSelected(false);
                    cardComponent.SetCardInfoByServerNum(serverNums[i]); //cardNumInfo            
                    cardComponent.SetZhaShow(false);
                    cardComponent.gameObject.SetActiveEx(true);
                }
                //只剩panel的位置隐藏所有组件
                else
                {
                    cardComponent.SetPanelActive(false);
                    cardComponent.SetSelected(false);
                    cardComponent.SetZhaShow(false);
                    cardComponent.gameObject.SetActiveEx(false);
                }
            }

            //牌组件个数小于手牌个数   创建新牌组件
            if (handCardComponents.Count < serverNums.Count)
            {
                for (int i = handCardComponents.Count; i < serverNums.Count; i++)
                {
                    AddOneCard(i, serverNums[i],true);
                }
            }

            //找到牌列表中的炸弹
            Dictionary<int, List<int>> zhaDanDic = DarkCardHelper.FindZhadanList(serverNums);
            // Marks only the first active card of each bomb key, with the size of that key's list.
            // This works because sorting puts equal keys next to each other. For example, four
            // cards of one key at positions 3 to 6 give a badge on position 3 only. zhaKey stops
            // positions 4 to 6 from repeating it.
            int zhaKey = -1;
            for (int i = 0; i < handCardComponents.Count; i++)
            {
                var cardComponent = handCardComponents[i];
                if (cardComponent.gameObject.activeSelf)
                {
                    var cardKey = DarkCardHelper.GetCardKey(cardComponent.GetCardNum());
                    if (zhaDanDic.ContainsKey(cardKey) && zhaKey != cardKey)
                    {
                        cardComponent.SetZhaShow(true);
                        var container = zhaDanDic[cardKey];
                        cardComponent.SetZhaText(container.Count);
                        zhaKey = cardKey;
                    }
                }
            }
        }


        /// <summary>
        /// Runs the base clear, then drops every hand selection so no card stays raised.
        /// </summary>
        public override void ClearCards(bool recoverOutCard)
        {
            base.ClearCards(recoverOutCard);
            for (int i = 0; i < handCardComponents.Count; i++)
            {
                var child = handCardComponents[i];
                child.SetSelected(false);
            }
        }

        /// <summary>
        /// Hides every component but leaves them in the list, so the next RefreshHandCards reuses
        /// them instead of creating new ones.
        /// </summary>
        public override void ResetHandCards()
        {
            for (int i = 0; i < handCardComponents.Count; i++)
            {
                var cardComponent = handCardComponents[i];
                cardComponent.SetSelected(false);
                cardComponent.SetPanelActive(false);
                cardComponent.SetZhaShow(false);
                cardComponent.gameObject.SetActiveEx(false);
            }
        }

        public void SetGuideSelectCards(object param)
        {
            guideSelectCards = param as List<GameObject>;
        }

        /// <summary>
        /// Ignored while isTuoGuan is set, and in guide mode for cards outside guideSelectCards. It
        /// stores the pressed card as the drag start and then runs the enter handler. A simple tap
        /// therefore sets endCard to the same card and highlights just that card.
        /// </summary>
        public void OnPointerDown_Handler(GameObject go, PointerEventData eventData)
        {
            if (MonoSingleton<DarkCardManager>.Instance.isTuoGuan)
            {
                GameCommon.ColorDebug("托管中无法点击");
                return;
            }

            if (MonoSingleton<GuideManager>.Instance.isGuide)
            {
                if (!guideSelectCards.Contains(go))
                {
                    return;
                }
            }

            startCard = go.GetComponent<DarkCardBigCardComponent>();
            OnPointerEnter_Handler(go, eventData);
        }

        /// <summary>
        /// Commits the drag and plays the click sound. The type tip is refreshed only when
        /// MyCurState equals 10.
        /// </summary>
        public void OnPointerUp_Handler(GameObject go, PointerEventData eventData)
        {
            if (MonoSingleton<DarkCardManager>.Instance.isTuoGuan)
            {
                GameCommon.ColorDebug("托管中无法点击");
                return;
            }

            if (MonoSingleton<GuideManager>.Instance.isGuide)
            {
                if (!guideSelectCards.Contains(go))
                {
                    return;
                }
            }

            SetSelectEndStat();
            SoundMgr.Instance.PlayVoice("click_cards");

            if (MonoSingleton<DarkCardManager>.Instance.MyCurState == 10)
            {
                ShowCardTypeTip();
            }
        }

        /// <summary>
        /// Does nothing unless a press has set startCard. It moves the drag end to the hovered card
        /// and updates the highlighted range.
        /// </summary>
        public void OnPointerEnter_Handler(GameObject go, PointerEventData eventData)
        {
            if (startCard == null)
            {
                return;
            }

            if (MonoSingleton<DarkCardManager>.Instance.isTuoGuan)
            {
                GameCommon.ColorDebug("托管中无法点击");
                return;
            }

            if (MonoSingleton<GuideManager>.Instance.isGuide)
            {
                if (!guideSelectCards.Contains(go))
                {
                    return;
                }
            }

            endCard = go.GetComponent<DarkCardBigCardComponent>();
            SetSelectStat();
        }


        //鼠标按下之后停止选择， 上划牌为选中状态，下划牌为取消选中状态
        private void SetSelectEndStat()
        {
            if (MonoSingleton<DarkCardManager>.Instance.isTuoGuan)
            {
                return;
            }

            if (startCard == null || endCard == null)
            {
                return;
            }

            List<int> selectList = new List<int>();
            List<int> cancelSelectList = new List<int>();
            var startIndex = handCardComponents.IndexOf(startCard);
            var endIndex = handCardComponents.IndexOf(endCard);
            if (startIndex > endIndex)
            {
                for (int i = 0; i < handCardComponents.Count; i++)
                {
                    // In guide mode, a card outside guideSelectCards is skipped before its
                    // highlight reset as well as before any selection flip.
                    if (MonoSingleton<GuideManager>.Instance.isGuide)
                    {
                        if (!guideSelectCards.Contains(handCardComponents[i].gameObject))
                        {
                            continue;
                        }
                    }

                    if (i <= startIndex && i >= endIndex)
                    {
                        if (handCardComponents[i].gameObject.activeSelf)
                        {
                            if (!handCardComponents[i].IsSelected())
                                selectList.Add(i);
                            else
                                cancelSelectList.Add(i);
                        }
                    }

                    handCardComponents[i].SetSelecting(false);
                }
            }
            else
            {
                for (int i = 0; i < handCardComponents.Count; i++)
                {
                    if (MonoSingleton<GuideManager>.Instance.isGuide)
                    {
                        if (!guideSelectCards.Contains(handCardComponents[i].gameObject))
                        {
                            continue;
                        }
                    }

                    if (i >= startIndex && i <= endIndex)
                    {
                        if (handCardComponents[i].gameObject.activeSelf)
                        {
                            if (!handCardComponents[i].IsSelected())
                                selectList.Add(i);
                            else
                                cancelSelectList.Add(i);
                        }
                    }

                    handCardComponents[i].SetSelecting(false);
                }
            }

            startCard = null;
            endCard = null;
            for (int i = 0; i < handCardComponents.Count; i++)
            {
                if (selectList.IndexOf(i) != -1)
                {
                    handCardComponents[i].SetSelected(true);
                }

                if (cancelSelectList.IndexOf(i) != -1)
                {
                    handCardComponents[i].SetSelected(false);
                }
            }

            int selectCout = 0;
            //计算划牌的数量 用于播放划牌音效
            for (int i = 0; i < handCardComponents.Count; i++)
            {
                if (handCardComponents[i].IsSelected() && handCardComponents[i].isActiveAndEnabled)
                {
                    selectCout++;
                }
            }

            EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_SELECTCARD_END, selectCout);
        }


        //鼠标按下时开始选择
        private void SetSelectStat()
        {
            if (MonoSingleton<DarkCardManager>.Instance.isTuoGuan)
            {
                return;
            }

            if (startCard == null || endCard == null)
            {
                return;
            }

            var startIndex = handCardComponents.IndexOf(startCard);
            var endIndex = handCardComponents.IndexOf(endCard);
            if (startIndex > endIndex)
            {
                for (int i = 0; i < handCardComponents.Count; i++)
                {
                    if (i <= startIndex && i >= endIndex)
                    {
                        handCardComponents[i].SetSelecting(true);
                    }
                    else
                    {
                        handCardComponents[i].SetSelecting(false);
                    }
                }
            }
            else
            {
                for (int i = 0; i < handCardComponents.Count; i++)
                {
                    if (i >= startIndex && i <= endIndex)
                    {
                        handCardComponents[i].SetSelecting(true);
                    }
                    else
                    {
                        handCardComponents[i].SetSelecting(false);
                    }
                }
            }
        }

        /// <summary>
        /// Coroutine that deals this seat's fill cards. The cards stay hidden until each fly lands,
        /// and the hand is then refreshed with all of its cards. thisSeatId must be a key of the
        /// start dictionary, because the indexer throws otherwise.
        /// </summary>
        protected override IEnumerator DealOneCardOnStart()
        {
            Dictionary<int, DarkCardSeatInfo> dic = MonoSingleton<DarkCardManager>.Instance.roundStartCardsDic;
            if (dic == null)
            {
                yield break;
            }
            
            _handCardsgrid.enabled = true;
            var seatInfo = dic[thisSeatId];
            // Counts how many fill cards can reuse components after the lastRoundCards slots. For
            // example, 10 components, 4 last-round cards and 8 fill cards give min(8, 6) = 6
            // reused slots (4 to 9) and 2 new components.
            int handCardCount = Math.Min(seatInfo.fillCards.Count, handCardComponents.Count - seatInfo.lastRoundCards.Count);
            for (int i = 0; i < seatInfo.fillCards.Count; i++)
            {
                if (i < handCardCount)//填补好原先牌组件，缓存发牌
                {
                    RefreshOneCard(handCardComponents[seatInfo.lastRoundCards.Count + i].transform, seatInfo.lastRoundCards.Count + i,seatInfo.fillCards[i],false);
                }
                else
                {
                    AddOneCard(handCardComponents.Count + i, seatInfo.fillCards[i],false);//多出来的牌组件
                }
            }
            
            //启用一次layout触发组件排序
            LayoutRebuilder.ForceRebuildLayoutImmediate(_handCardsTrans.GetComponent<RectTransform>());
            
            yield return null;
            float remainingTime = 2f;
            var count = seatInfo.fillCards.Count;
            float flyTime = 0.2f;
            // The deal is capped at about 2 seconds in total. For example, 8 cards take 1.6 s at
            // 0.2 s each, while 20 cards would take 4 s, so each flight becomes 0.1 s.
            if (count * 0.2 <= remainingTime)
            {
                flyTime = 0.2f;
            }
            else
            {
                flyTime = remainingTime / count;
            }

            for (int i = 0; i < seatInfo.fillCards.Count; i++)
            {
                // Assumes the fill cards sit right after the lastRoundCards entries in
                // handCardComponents, as set up above.
                var cardComponent = handCardComponents[i + seatInfo.lastRoundCards.Count];

                StartFly(cardComponent, cardComponent.transform.position,flyTime);
                yield return new UnityEngine.WaitForSeconds(flyTime);
                if (i == seatInfo.fillCards.Count - 1)
                {
                    // Moves the shared fly card out of view after the last flight. It then redraws
                    // the whole hand sorted, with panels shown.
                    flyObj.transform.position = new Vector3(10000, 10000, 0);

                    var allNewCards = seatInfo.fillCards.Concat(seatInfo.lastRoundCards).ToList();
                    RefreshHandCards(allNewCards);
                }
            }
        }

        /// <summary>
        /// Plays the sound before any check, so it plays even when nothing flies. The shared flyObj
        /// jumps to sendCardPosition at flyCardScale, then moves to endPosition and grows to scale
        /// one over flyTime. When the move completes, the card and its panel are revealed and the
        /// fly card's tweens are killed.
        /// </summary>
        protected override void StartFly(DarkCardBaseCardComponent cardCompnent, Vector3 endPosition, float flyTime,
            Action callback = null)
        {
            //播放音效
            SoundMgr.Instance.PlayVoice("click_cards");

            if (flyObj == null)
            {
                return;
            }

            Transform flyTrans = flyObj.transform;
            if (flyTrans == null)
            {
                return;
            }

            flyTrans.position = sendCardPosition;
            flyTrans.localRotation = Quaternion.identity;
            flyTrans.localScale = flyCardScale;

            if (cardCompnent == null)
            {
                return;
            }

            flyTrans.DOMove(endPosition, flyTime).OnComplete(() =>
            {
                if (cardCompnent != null && flyTrans != null)
                {
                    //开始手牌节点的动效
                    cardCompnent.gameObject.SetActiveEx(true);
                    cardCompnent.SetPanelActive(true);
                    //结束动画
                    flyTrans.DOKill();
                }
            });
            flyTrans.DOScale(Vector3.one, flyTime);
        }
    }
}
