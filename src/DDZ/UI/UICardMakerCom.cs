/*
 * Runs the card recorder widget on a card-game table: a toggle button with a red-dot count of
 * remaining uses, plus a panel with two swappable views. One view shows how many of each of 15
 * ranks are still unplayed; the other shows the cards each opponent has played, as rich-text
 * strings. Awake resolves every child object by path and subscribes to EventCenter events, and
 * OnDestroy unsubscribes them. Data comes from CardPlayerMgr, and RefreshRecorder picks a
 * formatter by which table window is open. tableState, set from outside through UpdateState,
 * decides whether clicks open the recorder or the monthly-card view, and whether a reset rebuilds
 * the widget.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using EvmeTia;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DDZ.UI
{ 
    /// <summary>
    /// The component must sit on the object that holds the BtnCardRecorder, BtnCardRecorderTips and
    /// CardRecorder children, because Awake looks them up by relative path and most lookups are not
    /// null-checked.
    /// </summary>
    public class UICardMakerCom:MonoBehaviour
    {
        #region UI Variables

        /// <summary>
        /// Awake reassigns this and cardsTrans from CardRecorder/Bg and CardRecorder/CardsTrans, so
        /// any value set in the Inspector is replaced at startup.
        /// </summary>
        public Transform cardsBg;
        public Transform cardsTrans; //牌屏蔽UI
        public UITableBuyCardPanel tableBuyItemPanel;//牌桌道具购买界面

        /// <summary>
        /// Hint shown only the first time the player opens the recorder; HideBubbleTip turns it off
        /// again after five seconds.
        /// </summary>
        private GameObject _bubbleTip;


        private Transform jipaiqiRed;  //记牌器提示红点
        private Text jipaiqiRedTxt;

        /// <summary>
        /// Slot i holds the Text at Details/Num{i}/Count and shows nums[i] from the recorder list.
        /// A slot stays null if that child is missing, and UpdateCardRecorderInfo skips null slots.
        /// </summary>
        private Text[] _arrCardRecorderNum = new Text[15];
        private Button _cardRecorderBtn;
        private Transform _btnCardRecorderTips;
        /// <summary>
        /// Root of the sliding panel. Its activeSelf is the single source of truth for "recorder
        /// open" used by SwitchCardRecorderStatus, GetCardRecorderShow and CardRecordIsShow.
        /// </summary>
        public Transform _cardRecorder;                           //玩家出牌记录         
        private Transform _cardRecorderDataNums;
        private Transform _cardRecorderDataCards;

         /// <summary>
         /// Resolved again from Content/Opposite each time a formatter gets a non-null opposite
         /// list, so tables without that child work as long as no opposite data is passed.
         /// </summary>
         private Text _cardRecordDataCardsLastTxt;
        private Text _cardRecordDataCardsNextTxt;
        private Text _cardRecordDataCardsOppositeTxt;

        /// <summary>
        /// Must match the length of _arrCardRecorderNum and the number of NumN children, since
        /// every loop over the slots uses this bound.
        /// </summary>
        private const int RECORDER_NUM_COUNT = 15;
        /// <summary>
        /// Rich-text template: {0} is a hex colour without the leading #, {1} is the text. For
        /// example a left count of 2 with the "other" colour becomes
        /// &lt;color=#DA631B&gt;2&lt;/color&gt;.
        /// </summary>
        private const string COLOR_STRING = "<color=#{0}>{1}</color>";
        /// <summary>
        /// UpdateCardRecorderInfo chooses among _0, _4 and _OTHER by left count, and the out-card
        /// formatters choose among _OTHER and the two BOMB colours by play type.
        /// </summary>
        private const string CARD_RECORDER_COLOR_0 = "B5A396";
        private const string CARD_RECORDER_COLOR_4 = "D41422";
        private const string CARD_RECORDER_COLOR_OTHER = "DA631B";
        private const string CARD_RECORDER_COLOR_BOMB_LAST = "D41422";
        private const string CARD_RECORDER_COLOR_BOMB_NEXT = "CD4212";

        /// <summary>
        /// Local position of the scroll content, recorded in Awake and again after every out-card
        /// refresh. A tap toggles the two views only while the content is within 2 units of this x.
        /// </summary>
        private Vector3 _contentPos;
        private Transform _cardRecorderContent;

        #endregion

        #region TableState

        //空闲
        public const int TABLE_STATE_IDLE = 10;
        //玩家叫地主
        public const int TABLE_STATE_USER_DIZHU = 15;
        //玩家加倍
        public const int TABLE_STATE_USER_JIABEI = 18;
        //正常打牌
        public const int TABLE_STATE_PLAYING = 20;	//打牌阶段
        //等待开始
        public const int TABLE_STATE_WAITING_START = 99;
        //牌局结束
        public const int TABLE_STATE_FINAL = 199;
        /// <summary>
        /// ResetCardMaker treats this value like TABLE_STATE_FINAL and sends a buy-items request
        /// instead of rebuilding the widget.
        /// </summary>
        public const int FRIEND_TABLE_STATE_FINAL = 30;


        /// <summary>
        /// Starts at 0, which matches none of the constants, until UpdateState is called. So before
        /// then UpdateCardMarkerShow counts as not idle and reactivates the widget.
        /// </summary>
        private int tableState;
        #endregion

        /// <summary>
        /// Lookups run in dependency order: _cardRecorderContent and _contentPos need
        /// _cardRecorderDataCards, which needs _cardRecorder. Click handlers are bound and events
        /// registered only after every field they use is set.
        /// </summary>
        void Awake()
        {

            #region Bind UI Callback

            // Throws if BtnCardRecorder/redPoint or its txt_redPoint child is missing, because the
            // result is used without a null check.
            jipaiqiRed = transform.Find("BtnCardRecorder/redPoint");
            jipaiqiRedTxt = jipaiqiRed.Find("txt_redPoint").GetComponent<Text>();

            _cardRecorderBtn = transform.Find("BtnCardRecorder").GetComponent<Button>();
            _btnCardRecorderTips = transform.Find("BtnCardRecorderTips");
            // The tips object is optional, so it is hidden only when it exists.
            if (_btnCardRecorderTips != null)
            {
                _btnCardRecorderTips.gameObject.SetActiveEx(false);
            }
            //出牌记录对象
            _cardRecorder = transform.Find("CardRecorder");
            _cardRecorderDataNums = _cardRecorder.Find("Details");
            _cardRecorderDataCards = _cardRecorder.Find("OutCardsDetails");

            // The content's starting position becomes the first baseline for the view-toggle tap
            // test.
            _cardRecorderContent = _cardRecorderDataCards.Find("ScrollView/Viewport/Content");
            _contentPos = _cardRecorderContent.localPosition;      
            _cardRecordDataCardsLastTxt = _cardRecorderContent.Find("Last").GetComponent<Text>();
            _cardRecordDataCardsNextTxt = _cardRecorderContent.Find("Next").GetComponent<Text>();
         
            _bubbleTip = _cardRecorder.Find("bubble").gameObject;


            // Walks all 15 rank slots, binding each count Text and possibly hiding its LZType
            // marker.
            for (int i = 0; i < RECORDER_NUM_COUNT; i++)
            {
                // On a TDLZ table that is not inside a friend JD room, all LZType markers start
                // hidden; ShowLZtype turns individual ones on later. On other tables they keep
                // their prefab state.
                if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableTDLZ>() && !MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIFriendTableJD>())
                    _cardRecorderDataNums.Find("Num" + i + "/LZType").gameObject.SetActive(false);
                // Unity's Transform truthiness check treats a missing Count child as false, which
                // leaves the slot null.
                var trans = _cardRecorderDataNums.Find("Num" + i + "/Count");
                if(trans)
                    _arrCardRecorderNum[i] = trans.GetComponent<Text>();
            }

            cardsBg = _cardRecorder.Find("Bg");
            cardsTrans = _cardRecorder.Find("CardsTrans");

            //加入出牌记录回调
            GameCommon.RegisterButtonClickEvent(_cardRecorderBtn, OnClick_BtnCardRecorder);
            // Tapping the panel background or the out-card scroll view both run the same handler,
            // which flips between the count view and the out-card view.
            GameCommon.RegisterButtonClickEvent(_cardRecorder.Find("Bg"), OnClick_BtnCardRecorderChangeShowData);
            GameCommon.RegisterButtonClickEvent(_cardRecorderDataCards.Find("ScrollView"), OnClick_BtnCardRecorderChangeShowData);
            ///绑定记牌器回调

            OnAddListener();

            #endregion
        }

        /// <summary>
        /// Pairs with OnAddListener so EventCenter keeps no delegates pointing at a destroyed
        /// component.
        /// </summary>
        void OnDestroy(){
            OnRemoveListener();
        }

        #region 记牌器

        /// <summary>
        /// Each event maps to one handler: purchase success, auto-show request, new recorder data,
        /// left-count change and marker-show restore. Any event added here must also be removed in
        /// OnRemoveListener.
        /// </summary>
        private void OnAddListener(){
            EventCenter.Instance.Register(EventIDDef.BUY_ITEM_SUCCESS, BuyCardRecorderSuccess);
            EventCenter.Instance.Register(EventIDDef.AUTO_SHOW_CARDRECORDER, AutoShowCardRecorder);
            EventCenter.Instance.Register(EventIDDef.RECORDER_DATAS, RefreshRecorder);
            EventCenter.Instance.Register(EventIDDef.CARD_RECORDER_LEFT_COUNT_CHANGE, UpdateCardRecorderLeftCount);
            EventCenter.Instance.Register(EventIDDef.MARKER_SHOW, UpdateCardMarkerShow);
        }

        /// <summary>
        /// The delegates are the same method groups that were registered, so each Unregister
        /// matches its Register.
        /// </summary>
        private void OnRemoveListener(){
            EventCenter.Instance.Unregister(EventIDDef.BUY_ITEM_SUCCESS, BuyCardRecorderSuccess);
            EventCenter.Instance.Unregister(EventIDDef.AUTO_SHOW_CARDRECORDER, AutoShowCardRecorder);
            EventCenter.Instance.Unregister(EventIDDef.RECORDER_DATAS, RefreshRecorder);
            EventCenter.Instance.Unregister(EventIDDef.CARD_RECORDER_LEFT_COUNT_CHANGE, UpdateCardRecorderLeftCount);
            EventCenter.Instance.Unregister(EventIDDef.MARKER_SHOW, UpdateCardMarkerShow);
        }


        #region Event Callback
        //切换出牌记录显示
        private void OnClick_BtnCardRecorderChangeShowData(Button btn)
        {
            if (_cardRecorderContent != null)
            {
                // The 2-unit tolerance lets a tap count only when the scroll content is where the
                // last refresh left it. For example, a baseline x of 0 with current x 1.5 toggles,
                // while x 5 does nothing.
                if (Mathf.Abs(_cardRecorderContent.localPosition.x - _contentPos.x) < 2f)
                {
                    // Both views flip from their own current state, so after
                    // SwitchCardRecorderStatus sets them to counts-on and cards-off, each tap
                    // swaps which one is visible.
                    _cardRecorderDataNums.gameObject.SetActiveEx(!_cardRecorderDataNums.gameObject.activeSelf);
                    _cardRecorderDataCards.gameObject.SetActiveEx(!_cardRecorderDataCards.gameObject.activeSelf);
                }
            }
        }

        /// <summary>
        /// The checks run in a fixed order: a finished table and an unavailable recorder both open
        /// the monthly-card view; auto-show mode only shows a tip; only the remaining case toggles
        /// the panel.
        /// </summary>
        void OnClick_BtnCardRecorder(Button btn)
        {
            if (tableState == TABLE_STATE_FINAL)
            {
                YueKaMgr.Instance.TableOpenView();
                return;
            }
            if (!CardPlayerMgr.Instance.IsCardRecorderAvailable())
            {
                YueKaMgr.Instance.TableOpenView();
                return;
            }
            // While auto-show is on, the panel is driven by card play rather than by the button,
            // so a manual toggle is refused.
            if (CardPlayerMgr.Instance.cardPlayerRecorderAutoShow)
            {
                GameCommon.ShowTips("出牌时自动使用");
                return;
            }
            SwitchCardRecorderStatus();
        }
        #endregion


        #region 显示隐藏记牌器动画
        /// <summary>
        /// state true opens the panel with a horizontal bounce and fade-in; false collapses it
        /// sideways and fades it out. When the ZB_JIPAIQI_STATUS preference is 0 on one listed
        /// channel the method returns at once, so no animation runs and no OPEN_SHOW_CARD_RECORDER
        /// event is sent.
        /// </summary>
        void CardRecorderStatusAni(bool state)
        {
            //JIPAIQI_STATUS
            if (PlayerPrefs.GetInt("ZB_JIPAIQI_STATUS",1) == 0 && AppInfoManager.Instance.isNeededChannel(new string[] { "TUYOOZB" }))
                return;

            // Pausing every tween tagged jpqAni first keeps a still-running show or hide from
            // fighting the new one. All tweens below carry the same id for this reason.
            DOTween.Pause("jpqAni");
            if (state)
            {
                // Listeners hear the open state (1) as soon as opening starts. The close state (0)
                // is sent only after the hide tween completes.
                EventCenter.Instance.SendEvent(EventIDDef.OPEN_SHOW_CARD_RECORDER, 1);
                // Final scale depends on the table window: 1 by default, 0.9 on Normal4, GDY,
                // GDY_XL and TALVARIO tables, and 0.72 on BigBang and both GuanEgg tables. The
                // first matching window wins.
                var targetScale = new Vector3(1, 1, 1);
                if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableNormal4>())
                {
                    targetScale = new Vector3(0.9f, 0.9f, 0.9f);
                }
                else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableBigBang>() || MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableGuanEgg>() ||
                    MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableSuperGuanEgg>())
                {
                    targetScale = new Vector3(0.72f, 0.72f, 0.72f);
                }
                else if(MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableGDY>()
                || MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableGDY_XL>())
                {
                    targetScale = new Vector3(0.9f, 0.9f, 0.9f);
                }
                else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableTALVARIO>())
                {
                    targetScale = new Vector3(0.9f, 0.9f, 0.9f);
                }

                // Collapsing x to 0 before activation keeps the panel from showing for a frame at
                // full size before the tween starts.
                _cardRecorder.localScale = new Vector3(0, 1, 1);
                _cardRecorder.gameObject.SetActive(true);
                
                // Two-step open: x grows to 1.05 over 0.17 s, then all axes settle to targetScale
                // over 0.08 s. For the 0.72 case the panel overshoots to 1.05 wide, then shrinks
                // to 0.72 on every axis.
                var seq = DOTween.Sequence();
                seq.Append(_cardRecorder.DOScale(new Vector3(1.05f, 1, 1), 0.17f).SetId("jpqAni"));
                seq.Append(_cardRecorder.DOScale(targetScale, 0.08f).SetId("jpqAni"));
                seq.Play();

                // Requires a CanvasGroup on the panel; the fade to full alpha runs alongside the
                // scale sequence.
                _cardRecorder.GetComponent<CanvasGroup>().DOFade(1, 0.08f).SetId("jpqAni");
            }
            else
            {
                // The panel is deactivated only in onComplete. If another call pauses this tween
                // through the jpqAni id, the deactivation and the close event do not happen.
                _cardRecorder.DOScale(new Vector3(0, 1, 1), 0.13f).SetId("jpqAni").onComplete=()=>
                {
                    _cardRecorder.gameObject.SetActive(false);
                    EventCenter.Instance.SendEvent(EventIDDef.OPEN_SHOW_CARD_RECORDER, 0);
                };

                // The fade starts 0.04 s late and lasts 0.09 s, so it ends at 0.13 s, the same
                // moment the 0.13 s scale tween finishes.
                _cardRecorder.GetComponent<CanvasGroup>().DOFade(0, 0.09f).SetDelay(0.04f).SetId("jpqAni");
                
            }
        }

        #endregion

        /// <summary>
        /// Toggles the panel from its current active state. The activeSelf read happens before the
        /// animation starts, because hiding only sets inactive once the tween completes.
        /// </summary>
        private void SwitchCardRecorderStatus()
        {
            var open = _cardRecorder.gameObject.activeSelf;
            if (!open)
            {
                // The preference defaults to 0, so the bubble appears on the first open on a
                // device and never after the flag is stored as 1.
                if (PlayerPrefs.GetInt("user_table_first_recorder") == 0)
                {
                    _bubbleTip.transform.SetTransActive(true);
                    PlayerPrefs.SetInt("user_table_first_recorder", 1);
                    StartCoroutine(HideBubbleTip());
                }
            }
            
            // A manual toggle ends auto-show mode, so later button clicks are no longer refused by
            // OnClick_BtnCardRecorder.
            CardPlayerMgr.Instance.cardPlayerRecorderAutoShow = false;
            CardRecorderStatusAni(!open);
            // Every toggle resets the panel to the count view, whether it is opening or closing.
            _cardRecorderDataNums.gameObject.SetActive(true);
            _cardRecorderDataCards.gameObject.SetActive(false);
        }

        /// <summary>
        /// True while the panel object is active. That includes a hide tween still in progress,
        /// since deactivation waits for that tween to complete.
        /// </summary>
        public bool GetCardRecorderShow()
        {
            return _cardRecorder.gameObject.activeSelf;
        }

        /// <summary>
        /// WaitForTimeMgr supplies the five-second wait. The null check covers the bubble being
        /// destroyed along with the table before the wait ends.
        /// </summary>
        IEnumerator HideBubbleTip()
        {
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(5f);
            if (null != _bubbleTip)
            {
                _bubbleTip.transform.SetTransActive(false);
            }
        }

        //重置牌桌
        public void ResetCardMaker()
        {
            // Outside the two final states, rebuilds the widget: shows the root, hides the panel,
            // shows the button unless JingdianManager has defence info, refreshes the count, then
            // asks CardPlayerMgr to auto-show. In a final state it sends a buy-items request with
            // argument 1 instead.
            if (tableState != TABLE_STATE_FINAL && tableState != FRIEND_TABLE_STATE_FINAL)
            {
                gameObject.SetActive(true);
                _cardRecorder.gameObject.SetActive(false);
                // A non-null defenceInfo on the classic table hides the recorder button. The same
                // rule appears in AutoShowCardRecorder and UpdateCardMarkerShow.
                if (MonoSingleton<JingdianManager>.Instance.tableInfo != null &&
                    MonoSingleton<JingdianManager>.Instance.tableInfo.defenceInfo != null)
                {
                    _cardRecorderBtn.gameObject.SetActive(false);
                }
                else
                {
                    _cardRecorderBtn.gameObject.SetActive(true);
                }


                // The count is refreshed before auto-show, so the red dot is current when the
                // panel may open.
                UpdateCardRecorderLeftCount();
                //显示记牌器
                CardPlayerMgr.Instance.AutoShowCardRecorder();
            }
            else
            {
                DiscountStoreMgr.Instance.SendGetTableBuyItemsInfo(1);
            }
        }

        /// <summary>
        /// The button is set active even while the root is hidden, so it is already visible the
        /// next time the root is shown.
        /// </summary>
        public void HideCardMaker()
        {
            gameObject.SetActive(false);
            _cardRecorderBtn.gameObject.SetActive(true);

            _cardRecorder.gameObject.SetActive(false);
            // The panel is turned off directly here with no hide tween, so this event is sent by
            // hand to keep listeners in step with the closed state.
            EventCenter.Instance.SendEvent(EventIDDef.OPEN_SHOW_CARD_RECORDER, 0);

        }

        /// <summary>
        /// Re-shows the root without touching the panel's own open or closed state, then refreshes
        /// the count badge.
        /// </summary>
        public void ShowCardMaker()
        {
            gameObject.SetActive(true);
            UpdateCardRecorderLeftCount();
        }
        #endregion

        #region 记牌器显示

        /// <summary>
        /// Redraws the count view from cardPlayRecordList, then chooses one out-card formatter by
        /// the open table window. Branches are tested in order and the first match wins; the final
        /// else covers ordinary three-player tables.
        /// </summary>
        public void RefreshRecorder()
        {

            UpdateCardRecorderInfo(CardPlayerMgr.Instance.cardPlayRecordList);
            // Four-seat tables also pass the opposite player's plays, which fills the Opposite
            // row.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableNormal4>() || 
                MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableBigBang>() || 
                MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableGuanEgg>() || 
                MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableSuperGuanEgg>())
            {
                UpdateCardRecorderOutCardsInfo(CardPlayerMgr.Instance.outCardsLastPerson,
                    CardPlayerMgr.Instance.outCardsNextPerson, CardPlayerMgr.Instance.outCardsOppositePerson);
            }
            else if(MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableGDY>() && MonoSingleton<GDYManager>.Instance != null)
            {
                UpdateCardRecorderOutCardsInfoGDY(CardPlayerMgr.Instance.outCardsLastPerson,
                    CardPlayerMgr.Instance.outCardsNextPerson, CardPlayerMgr.Instance.outCardsOppositePerson);
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableTALVARIO>() && MonoSingleton<TALVARIOManager>.Instance != null)
            {
                UpdateCardRecorderOutCardsInfoTALVARIO(CardPlayerMgr.Instance.outCardsLastPerson,
                    CardPlayerMgr.Instance.outCardsNextPerson, CardPlayerMgr.Instance.outCardsOppositePerson);
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableGDY_XL>() && MonoSingleton<GDYManager_XL>.Instance != null)
            {
                UpdateCardRecorderOutCardsInfoGDY(CardPlayerMgr.Instance.outCardsLastPerson,
                    CardPlayerMgr.Instance.outCardsNextPerson, CardPlayerMgr.Instance.outCardsOppositePerson);
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableJD>() && MonoSingleton<JingdianManager>.Instance != null)
            {
                // Classic-style tables read the GoLaizi lists, which hold CardInfoGo, and pass no
                // opposite list.
                UpdateCardRecorderOutCardsInfoGoLaizi(CardPlayerMgr.Instance.outCardsLastPersonGoLaizi,
                    CardPlayerMgr.Instance.outCardsNextPersonGoLaizi,null);
            } 
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableWuWangZha>()&& MonoSingleton<WuWangZhaManager>.Instance != null)
            {
                UpdateCardRecorderOutCardsInfoGoLaizi(CardPlayerMgr.Instance.outCardsLastPersonGoLaizi,
                    CardPlayerMgr.Instance.outCardsNextPersonGoLaizi, null);
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableJD_DoubleLandlord>() && MonoSingleton<DLJingdianManager>.Instance != null)
            {
                UpdateCardRecorderOutCardsInfoGoLaizi(CardPlayerMgr.Instance.outCardsLastPersonGoLaizi,
                    CardPlayerMgr.Instance.outCardsNextPersonGoLaizi, null);
            } 
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableJD_FansMatch>() && MonoSingleton<FansMatchJDManager>.Instance != null)
            {

                UpdateCardRecorderOutCardsInfoGoLaizi(CardPlayerMgr.Instance.outCardsLastPersonGoLaizi,
                    CardPlayerMgr.Instance.outCardsNextPersonGoLaizi, null);
            } 
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableJD_FansMatch310>()
                && MonoSingleton<FansMatchJDManager310>.Instance != null)
            {
                UpdateCardRecorderOutCardsInfoGoLaizi(CardPlayerMgr.Instance.outCardsLastPersonGoLaizi,
                    CardPlayerMgr.Instance.outCardsNextPersonGoLaizi, null);
            }
            else
            {
                // Default two-opponent layout: only the Last and Next rows are rewritten.
                UpdateCardRecorderOutCardsInfo(CardPlayerMgr.Instance.outCardsLastPerson,
                    CardPlayerMgr.Instance.outCardsNextPerson, null);
            }

        }

        /// <summary>
        /// A null or empty list leaves every count unchanged. A list shorter than 15 updates only
        /// its first nums.Count slots, and entries past index 14 are ignored.
        /// </summary>
        void UpdateCardRecorderInfo(List<int> nums)
        {
            if (nums != null && nums.Count > 0)
            {
                //更新面板数据
                for (int i = 0; i < RECORDER_NUM_COUNT; i++)
                {
                    if (i < nums.Count)
                    {
                        var leftCount = nums[i];
                        string color="";
                        // Colour by remaining count: 0 uses COLOR_0, 4 or more uses COLOR_4, and 1
                        // to 3 use COLOR_OTHER.
                        if (leftCount == 0)
                        {
                            color = CARD_RECORDER_COLOR_0;
                        } else if (leftCount >= 4)
                        {
                            color = CARD_RECORDER_COLOR_4;
                        }
                        else
                        {
                            color = CARD_RECORDER_COLOR_OTHER;
                        }

                        // Slots whose Count child was missing in Awake are skipped.
                        if (_arrCardRecorderNum[i])
                        {
                            _arrCardRecorderNum[i].text = string.Format(COLOR_STRING, color, leftCount.ToString());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds one string per opponent from their plays, oldest first. The {2} placeholder puts
        /// earlier text ahead of each new card, so cards append in order, and two spaces close each
        /// non-empty play. For example, plays [3,3] then [5,6,7,8,9] render as "33  56789  ". last
        /// and next must not be null.
        /// </summary>
        void UpdateCardRecorderOutCardsInfo(List<List<CardInfo>> last, List<List<CardInfo>> next, List<List<CardInfo>> oppo = null)
        {
            var lastText = "";
            var nextText = "";
            //last people out cards
            for (int i = 0; i < last.Count; i++)
            {
                // Colour is decided per play, not per card, so all cards of one play share a
                // colour.
                for (int j = 0; j < last[i].Count; j++)
                {
                    // A two-card play always uses the plain colour, even when CardUtil would
                    // classify it as a bomb type. Longer plays use the bomb colour only when
                    // GetBombGroupType returns something other than NULL.
                    if (last[i].Count == 2)//lizi pai
                    {
                        // ConvertSortedNum2ShowString turns the card's sorted rank into the label
                        // shown in the text.
                        lastText = string.Format("{2}<color=#{0}>{1}</color>", CARD_RECORDER_COLOR_OTHER, CardPlayerMgr.Instance.ConvertSortedNum2ShowString(last[i][j].SortedNum), lastText);
                    }
                    else if (CardUtil.GetBombGroupType(last[i]) == CardGroupType.NULL)
                    {
                        lastText = string.Format("{2}<color=#{0}>{1}</color>", CARD_RECORDER_COLOR_OTHER, CardPlayerMgr.Instance.ConvertSortedNum2ShowString(last[i][j].SortedNum), lastText);
                    }
                    else
                    {
                        lastText = string.Format("{2}<color=#{0}>{1}</color>", CARD_RECORDER_COLOR_BOMB_LAST, CardPlayerMgr.Instance.ConvertSortedNum2ShowString(last[i][j].SortedNum), lastText);
                    }

                }
                // Empty plays add no gap, so an empty group leaves no extra spacing in the string.
                if (last[i].Count != 0)
                {
                    lastText = string.Format("{0}{1}", lastText, "  ");
                }
            }
            // The whole row is replaced, not appended to, so each refresh must pass the full play
            // history.
            _cardRecordDataCardsLastTxt.text = lastText;

            //next people out cards
            for (int i = 0; i < next.Count; i++)
            {
                for (int j = 0; j < next[i].Count; j++)
                {
                    if (next[i].Count == 2)//lizi pai
                    {
                        nextText = string.Format("{2}<color=#{0}>{1}</color>", CARD_RECORDER_COLOR_OTHER, CardPlayerMgr.Instance.ConvertSortedNum2ShowString(next[i][j].SortedNum), nextText);
                    }
                    else if (CardUtil.GetBombGroupType(next[i]) == CardGroupType.NULL)
                    {
                        nextText = string.Format("{2}<color=#{0}>{1}</color>", CARD_RECORDER_COLOR_OTHER, CardPlayerMgr.Instance.ConvertSortedNum2ShowString(next[i][j].SortedNum), nextText);
                    }
                    else
                    {
                        nextText = string.Format("{2}<color=#{0}>{1}</color>", CARD_RECORDER_COLOR_BOMB_NEXT, CardPlayerMgr.Instance.ConvertSortedNum2ShowString(next[i][j].SortedNum), nextText);
                    }

                }
                if (next[i].Count != 0)
                {
                    nextText = string.Format("{0}{1}", nextText, "  ");
                }
            }
            _cardRecordDataCardsNextTxt.text = nextText;

            // The Opposite row is touched only when opposite data is passed; otherwise it keeps
            // whatever text it last had.
            if (oppo != null)
            {
                var oppText = "";

                for (int i = 0; i < oppo.Count; i++)
                {
                    for (int j = 0; j < oppo[i].Count; j++)
                    {
                        if (oppo[i].Count == 2)//lizi pai
                        {
                            oppText = string.Format("{2}<color=#{0}>{1}</color>", CARD_RECORDER_COLOR_OTHER, CardPlayerMgr.Instance.ConvertSortedNum2ShowString(oppo[i][j].SortedNum), oppText);
                        }
                        else if (CardUtil.GetBombGroupType(oppo[i]) == CardGroupType.NULL)
                        {
                            oppText = string.Format("{2}<color=#{0}>{1}</color>", CARD_RECORDER_COLOR_OTHER, CardPlayerMgr.Instance.ConvertSortedNum2ShowString(oppo[i][j].SortedNum), oppText);
                        }
                        else
                        {
                            oppText = string.Format("{2}<color=#{0}>{1}</color>", CARD_RECORDER_COLOR_BOMB_NEXT, CardPlayerMgr.Instance.ConvertSortedNum2ShowString(oppo[i][j].SortedNum), oppText);
                        }

                    }
                    if (oppo[i].Count != 0)
                    {
                        oppText = string.Format("{0}{1}", oppText, "  ");
                    }
                }
                _cardRecordDataCardsOppositeTxt = _cardRecorderContent.Find("Opposite").GetComponent<Text>();
                _cardRecordDataCardsOppositeTxt.text = oppText;
            }
            // Resets the tap-test baseline to wherever the content now sits, so a tap right after
            // a refresh toggles views.
            _contentPos = _cardRecorderContent.localPosition;

        }

        /// <summary>
        /// GDY variant: same layout as UpdateCardRecorderOutCardsInfo, but no bomb detection is
        /// done. Every card is labelled from its ServerNum, Last cards use BOMB_LAST colour, and
        /// Next and Opposite cards use BOMB_NEXT.
        /// </summary>
        void UpdateCardRecorderOutCardsInfoGDY(List<List<CardInfo>> last, List<List<CardInfo>> next,List<List<CardInfo>> opp=null)
        {
            var lastText = "";
            var nextText = "";
            var oppoText = "";
            //last people out cards
            for (int i = 0; i < last.Count; i++)
            {
                for (int j = 0; j < last[i].Count; j++)
                {
                    // ConvertServerNum2ShowString labels the card from its server number rather
                    // than its sorted rank.
                    lastText = string.Format("{2}<color=#{0}>{1}</color>", CARD_RECORDER_COLOR_BOMB_LAST, CardPlayerMgr.Instance.ConvertServerNum2ShowString(last[i][j].ServerNum), lastText);
                }
                if (last[i].Count != 0)
                {
                    lastText = string.Format("{0}{1}", lastText, "  ");
                }
            }
            _cardRecordDataCardsLastTxt.text = lastText;

            //next people out cards
            for (int i = 0; i < next.Count; i++)
            {
                for (int j = 0; j < next[i].Count; j++)
                {
                    nextText = string.Format("{2}<color=#{0}>{1}</color>", CARD_RECORDER_COLOR_BOMB_NEXT, CardPlayerMgr.Instance.ConvertServerNum2ShowString(next[i][j].ServerNum), nextText);
                }
                if (next[i].Count != 0)
                {
                    nextText = string.Format("{0}{1}", nextText, "  ");
                }
            }
            _cardRecordDataCardsNextTxt.text = nextText;

            if (opp != null)
            {
                for (int i = 0; i < opp.Count; i++)
                {
                    for (int j = 0; j < opp[i].Count; j++)
                    {
                        oppoText = string.Format("{2}<color=#{0}>{1}</color>", CARD_RECORDER_COLOR_BOMB_NEXT, CardPlayerMgr.Instance.ConvertServerNum2ShowString(opp[i][j].ServerNum), oppoText);
                    }
                    if (opp[i].Count != 0)
                    {
                        oppoText = string.Format("{0}{1}", oppoText, "  ");
                    }
                }
                _cardRecordDataCardsOppositeTxt = _cardRecorderContent.Find("Opposite").GetComponent<Text>();
                _cardRecordDataCardsOppositeTxt.text = oppoText;
            }
            _contentPos = _cardRecorderContent.localPosition;

        }

        /// <summary>
        /// Same as the GDY variant except that labels come from ConvertServerNum7ShowString.
        /// </summary>
        void UpdateCardRecorderOutCardsInfoTALVARIO(List<List<CardInfo>> last, List<List<CardInfo>> next, List<List<CardInfo>> opp = null)
        {
            var lastText = "";
            var nextText = "";
            var oppoText = "";
            //last people out cards
            for (int i = 0; i < last.Count; i++)
            {
                for (int j = 0; j < last[i].Count; j++)
                {
                    lastText = string.Format("{2}<color=#{0}>{1}</color>", CARD_RECORDER_COLOR_BOMB_LAST, CardPlayerMgr.Instance.ConvertServerNum7ShowString(last[i][j].ServerNum), lastText);
                }
                if (last[i].Count != 0)
                {
                    lastText = string.Format("{0}{1}", lastText, "  ");
                }
            }
            _cardRecordDataCardsLastTxt.text = lastText;

            //next people out cards
            for (int i = 0; i < next.Count; i++)
            {
                for (int j = 0; j < next[i].Count; j++)
                {
                    nextText = string.Format("{2}<color=#{0}>{1}</color>", CARD_RECORDER_COLOR_BOMB_NEXT, CardPlayerMgr.Instance.ConvertServerNum7ShowString(next[i][j].ServerNum), nextText);
                }
                if (next[i].Count != 0)
                {
                    nextText = string.Format("{0}{1}", nextText, "  ");
                }
            }
            _cardRecordDataCardsNextTxt.text = nextText;

            if (opp != null)
            {
                for (int i = 0; i < opp.Count; i++)
                {
                    for (int j = 0; j < opp[i].Count; j++)
                    {
                        oppoText = string.Format("{2}<color=#{0}>{1}</color>", CARD_RECORDER_COLOR_BOMB_NEXT, CardPlayerMgr.Instance.ConvertServerNum7ShowString(opp[i][j].ServerNum), oppoText);
                    }
                    if (opp[i].Count != 0)
                    {
                        oppoText = string.Format("{0}{1}", oppoText, "  ");
                    }
                }
                _cardRecordDataCardsOppositeTxt = _cardRecorderContent.Find("Opposite").GetComponent<Text>();
                _cardRecordDataCardsOppositeTxt.text = oppoText;
            }
            _contentPos = _cardRecorderContent.localPosition;

        }

        /// <summary>
        /// Variant for CardInfoGo plays. Labels take both SortedNum and ServerNum, and bomb
        /// detection uses CardUtilGo. The opposite list stays CardInfo and is classified with
        /// CardUtil; RefreshRecorder passes null for it in every branch that calls this method.
        /// </summary>
        void UpdateCardRecorderOutCardsInfoGoLaizi(List<List<CardInfoGo>> last, List<List<CardInfoGo>> next, List<List<CardInfo>> oppo = null)
        {
            var lastText = "";
            var nextText = "";
            //last people out cards
            for (int i = 0; i < last.Count; i++)
            {
                for (int j = 0; j < last[i].Count; j++)
                {
                    if (last[i].Count == 2)//lizi pai
                    {
                        // The same two-card, non-bomb and bomb colour rules as the CardInfo
                        // formatter apply, with colour still chosen once per play.
                        lastText = string.Format("{2}<color=#{0}>{1}</color>", CARD_RECORDER_COLOR_OTHER, CardPlayerMgr.Instance.ConvertSortedNum2ShowString(last[i][j].SortedNum, last[i][j].ServerNum), lastText);
                    }
                    else if (CardUtilGo.GetBombGroupType(last[i]) == CardGroupTypeGo.NULL)
                    {
                        lastText = string.Format("{2}<color=#{0}>{1}</color>", CARD_RECORDER_COLOR_OTHER, CardPlayerMgr.Instance.ConvertSortedNum2ShowString(last[i][j].SortedNum, last[i][j].ServerNum), lastText);
                    }
                    else
                    {
                        lastText = string.Format("{2}<color=#{0}>{1}</color>", CARD_RECORDER_COLOR_BOMB_LAST, CardPlayerMgr.Instance.ConvertSortedNum2ShowString(last[i][j].SortedNum, last[i][j].ServerNum), lastText);
                    }

                }
                if (last[i].Count != 0)
                {
                    lastText = string.Format("{0}{1}", lastText, "  ");
                }
            }
            _cardRecordDataCardsLastTxt.text = lastText;

            //next people out cards
            for (int i = 0; i < next.Count; i++)
            {
                for (int j = 0; j < next[i].Count; j++)
                {
                    if (next[i].Count == 2)//lizi pai
                    {
                        nextText = string.Format("{2}<color=#{0}>{1}</color>", CARD_RECORDER_COLOR_OTHER, CardPlayerMgr.Instance.ConvertSortedNum2ShowString(next[i][j].SortedNum, next[i][j].ServerNum), nextText);
                    }
                    else if (CardUtilGo.GetBombGroupType(next[i]) == CardGroupTypeGo.NULL)
                    {
                        nextText = string.Format("{2}<color=#{0}>{1}</color>", CARD_RECORDER_COLOR_OTHER, CardPlayerMgr.Instance.ConvertSortedNum2ShowString(next[i][j].SortedNum, next[i][j].ServerNum), nextText);
                    }
                    else
                    {
                        nextText = string.Format("{2}<color=#{0}>{1}</color>", CARD_RECORDER_COLOR_BOMB_NEXT, CardPlayerMgr.Instance.ConvertSortedNum2ShowString(next[i][j].SortedNum, next[i][j].ServerNum), nextText);
                    }

                }
                if (next[i].Count != 0)
                {
                    nextText = string.Format("{0}{1}", nextText, "  ");
                }
            }
            _cardRecordDataCardsNextTxt.text = nextText;

            // Runs only for a non-null opposite list, so with RefreshRecorder's null argument the
            // Opposite row keeps its previous text.
            if (oppo != null)
            {
                var oppText = "";

                for (int i = 0; i < oppo.Count; i++)
                {
                    
                    for (int j = 0; j < oppo[i].Count; j++)
                    {
                        if (oppo[i].Count == 2)//lizi pai
                        {
                            oppText = string.Format("{2}<color=#{0}>{1}</color>", CARD_RECORDER_COLOR_OTHER, CardPlayerMgr.Instance.ConvertSortedNum2ShowString(oppo[i][j].SortedNum, oppo[i][j].ServerNum), oppText);
                        }
                        else if (CardUtil.GetBombGroupType(oppo[i]) == CardGroupType.NULL)
                        {
                            oppText = string.Format("{2}<color=#{0}>{1}</color>", CARD_RECORDER_COLOR_OTHER, CardPlayerMgr.Instance.ConvertSortedNum2ShowString(oppo[i][j].SortedNum, oppo[i][j].ServerNum), oppText);
                        }
                        else
                        {
                            oppText = string.Format("{2}<color=#{0}>{1}</color>", CARD_RECORDER_COLOR_BOMB_NEXT, CardPlayerMgr.Instance.ConvertSortedNum2ShowString(oppo[i][j].SortedNum, oppo[i][j].ServerNum), oppText);
                        }

                    }
                    if (oppo[i].Count != 0)
                    {
                        oppText = string.Format("{0}{1}", oppText, "  ");
                    }

                }
                _cardRecordDataCardsOppositeTxt = _cardRecorderContent.Find("Opposite").GetComponent<Text>();
                _cardRecordDataCardsOppositeTxt.text = oppText;
            }
            _contentPos = _cardRecorderContent.localPosition;

        }

        /// <summary>
        /// Returns true if any card's ServerNum is a wild card according to GameCommon.IsWildCard.
        /// An empty list returns false. Once hasWild is true the || skips later IsWildCard calls,
        /// but the loop still visits every card.
        /// </summary>
        private bool IsLZCards(List<CardInfo> cardList)
        {
            var hasWild = false;

            foreach (var cardInfo in cardList)
            {
                hasWild = hasWild || GameCommon.IsWildCard(cardInfo.ServerNum);
            }

            return hasWild;
        }

        /// <summary>
        /// Called on BUY_ITEM_SUCCESS: closes the buy panel and refreshes the badge first, so the
        /// new count shows even when the method stops at the tip.
        /// </summary>
        public void BuyCardRecorderSuccess()
        {
            CardPlayerMgr.Instance.HideBuyItemPanel();
            UpdateCardRecorderLeftCount();
            // When CardPlayerMgr says the recorder cannot be shown now, the purchase is only
            // acknowledged with the auto-use tip.
            if (!CardPlayerMgr.Instance.cardRecorderCanShow)
            {
                GameCommon.ShowTips("出牌时自动使用");
                return;
            }
            // This is a toggle, so if the panel is already open at this point it closes.
            SwitchCardRecorderStatus();
        }

        /// <summary>
        /// 更新记牌器剩余次数
        /// </summary>
        public void UpdateCardRecorderLeftCount()
        {
            string suffix;
            int leftCount;
            // GetCardRecorderLeftCount fills the count and a display suffix; its bool result alone
            // decides whether the red dot shows. When it is false the text is left as it was.
            var redDotShow = CardPlayerMgr.Instance.GetCardRecorderLeftCount(out leftCount, out suffix);
            jipaiqiRed.SetTransActive(redDotShow);
            if (redDotShow)
            {
                // Overflow keeps a wide label such as "999" plus the suffix on one line instead of
                // wrapping inside the small dot.
                jipaiqiRedTxt.horizontalOverflow = HorizontalWrapMode.Overflow;
                // A suffix beginning with 无限 is shown by itself, with no number in front.
                if (suffix.IndexOf("无限") == 0)
                {
                    jipaiqiRedTxt.text = suffix;
                    return;
                }
                // Counts above 999 are capped for display, with the suffix in a smaller size tag.
                // For example, 1500 with suffix S shows "999<size=18>S</size>", which needs rich
                // text turned on. Counts of 999 or less show as number plus suffix.
                if (leftCount > 999)
                {
                    jipaiqiRedTxt.supportRichText = true;
                    jipaiqiRedTxt.text = $"999<size=18>{suffix}</size>";
                }
                else
                {
                    jipaiqiRedTxt.text = $"{leftCount}{suffix}";
                }
            }
        }

        /// <summary>
        /// Only waits twenty seconds; it changes nothing when the wait ends.
        /// </summary>
        IEnumerator HideCardRecorderTips()
        {
            yield return new WaitForSeconds(20f);
        }

        //首次打开记牌器
        public void AutoShowCardRecorder()
        {
            // Does nothing when no recorder use is available. Otherwise it shows the root, sets
            // button visibility by the defenceInfo rule, and toggles the panel, which opens it
            // when it is closed.
            if (CardPlayerMgr.Instance.IsCardRecorderAvailable())
            {
                //显示记牌器
                gameObject.SetActive(true);
                if (MonoSingleton<JingdianManager>.Instance.tableInfo != null &&
                    MonoSingleton<JingdianManager>.Instance.tableInfo.defenceInfo != null)
                {
                    _cardRecorderBtn.gameObject.SetActive(false);
                }
                else
                {
                    _cardRecorderBtn.gameObject.SetActive(true);
                }

                SwitchCardRecorderStatus();
            }
        }

        public void ShowLZtype(int num, int type)
        {
            // num is the slot index 0 to 14 and must name an existing Num{num}/LZType child with
            // an Image, since the lookup is not null-checked.
            var LZtype = _cardRecorderDataNums.Find("Num" + num + "/LZType").GetComponent<Image>();
            LZtype.gameObject.SetActive(true);
            string path = null;

            if (type == 0)
                path = "UI/Atlas/table_base/other/recorder_sky.png";
            else if (type == 1)
                path = "UI/Atlas/table_base/other/recorder_land.png";
            
            // Type 0 and type 1 select the two marker sprites. The load is asynchronous, so the
            // callback checks that the Image still exists before assigning the sprite.
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), obj =>
                {
                    if (LZtype != null)
                    {
                        LZtype.sprite = obj as Sprite;
                    }
                },false);

        }

        /// <summary>
        /// Hides all 15 LZType markers, but only while the TDLZ table window is open; on other
        /// tables it changes nothing.
        /// </summary>
        public void CardRecorderClearLZtype()
        {
            for (int i = 0; i < RECORDER_NUM_COUNT; i++)
            {
                if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableTDLZ>())
                    _cardRecorderDataNums.Find("Num" + i + "/LZType").gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Integer form of the panel's active state: 1 when shown, 0 when hidden.
        /// </summary>
        public int CardRecordIsShow()
        {
            if (!_cardRecorder.gameObject.activeSelf)
            {
                return 0;
            }
            return 1;
        }

        #endregion

        /// <summary>
        /// On MARKER_SHOW, rebuilds the widget's visibility. Each step can override the previous
        /// one, and the GDY_XL check comes last so it can hide the root again after everything
        /// else.
        /// </summary>
        void UpdateCardMarkerShow()
        {
            //恢复记牌器显示状态
            if (_cardRecorder != null && _cardRecorderBtn)
            {
                // Any state except idle shows the root, including the initial 0 before UpdateState
                // is first called.
                if (tableState != TABLE_STATE_IDLE)
                {
                    gameObject.SetActive(true);
                }
                // The panel is closed unless the table is reconnecting, so an open panel stays
                // open across a reconnect.
                if (!MonoSingleton<TableLogicCtrl>.Instance.IsReconnect())
                {
                    _cardRecorder.gameObject.SetActive(false);
                }
                if (MonoSingleton<JingdianManager>.Instance.tableInfo != null &&
                    MonoSingleton<JingdianManager>.Instance.tableInfo.defenceInfo != null)
                {
                    _cardRecorderBtn.gameObject.SetActive(false);
                }
                else
                {
                    _cardRecorderBtn.gameObject.SetActive(true);
                }
                UpdateCardRecorderLeftCount();

                // Hides the whole widget once the player's seat id, as a string key, appears in
                // GDY_XL's winSeqDict.
                if (MonoSingleton<GDYManager_XL>.Instance.tableInfo != null && MonoSingleton<GDYManager_XL>.Instance.tableInfo.winSeqDict != null
                    && MonoSingleton<GDYManager_XL>.Instance.tableInfo.winSeqDict.ContainsKey(MonoSingleton<GDYManager_XL>.Instance.mySeatId.ToString()))
                {
                    gameObject.SetActive(false);
                }
            }
        }
        /// <summary>
        /// Stores the state only, with no immediate UI change. The click handler, ResetCardMaker
        /// and UpdateCardMarkerShow read it later, so it must be set before they run.
        /// </summary>
        public void UpdateState(int state)
        {
            tableState = state;
        }
    }
}
