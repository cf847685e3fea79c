/*
 * Drives the top bar of a Paodekuai table: the collapsible button menu on the right, the return
 * and auto-play buttons on the left, the card recorder panel with its remaining-count badge, and a
 * timed icon. Awake caches every child node by path, wires the buttons and registers event
 * handlers, which OnDestroy removes again. updateState receives the table state, stores it in
 * curStat and shows or hides the bar's buttons; the recorder opens or closes only while that state
 * is STAT_PLAY. Card data and availability come from CardPlayerMgr, game flags from
 * PaodekuaiManager, and the timed icon's data from MianshuMgr, which Update polls every frame.
 */
using System.Collections;
using System.Collections.Generic;
using DDZ.UI;
using DG.Tweening;
using EvmeTia;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DDZ
{
    /// <summary>
    /// Awake looks up fixed child paths (TopRight/BtnBox, LayoutGroup, BtnClose and their
    /// children), so renaming or moving a node in the prefab throws there, except BtnTask and
    /// BtnCardRecorderTips, which may be absent.
    /// </summary>
    public class PDKTopComment : BaseTableTopComment
    {
        /// <summary>
        /// Root of the right-hand menu; _boxPartGo is its expanded part, and _boxMenuBtn is the
        /// button that opens it. The expanded part and the open button are meant to be shown one at
        /// a time.
        /// </summary>
        GameObject _btnBoxGo;
        GameObject _boxPartGo;
        Button _boxMenuBtn;//开关
        GameObject _boxMenu_redpoint;//开关红点
        Button _boxMenuCloseBtn;//关闭开关
        Button _boxReturnBtn;//返回
        Button _boxSettingBtn;//设置
        Button _taskBtn;//永久牌局任务
        Button _boxDecorationBtn;//牌桌皮肤
        GameObject _boxDecoration_redpoint;//牌桌皮肤红点
        Image _imgMenubg;

        Button _returnBtn;
        Button tuoGuanBtn;

        /// <summary>
        /// Container of the card recorder button, its badge and the recorder panel; it stays hidden
        /// until ShowCardRecorder runs.
        /// </summary>
        Transform jipaiqiTrans;//记牌器背景
        Transform jipaiqiRed;//记牌器红点
        Text jipaiqiRedTxt;//记牌器红点数量

        UITableBuyCardPanel _tableBuyItemPanel;//能力商品

        // 记牌器
        Transform _cardRecorder;
        GameObject _bubbleTip;
        Transform _cardRecorderDataNums; // 数量
        Transform _cardRecorderDataCards; // 最后、下一个出牌数据
        Text _cardRecordDataCardsLastTxt, _cardRecordDataCardsNextTxt;
        /// <summary>
        /// One Text per rank slot, found at Details/Num0 through Num12/Count in Awake.
        /// </summary>
        Text[] _arrCardRecorderNum = new Text[RECORDER_NUM_COUNT];

        Transform _cardRecordBtn;
        Transform _btnCardRecorderTips;

        RectTransform _rectCardRecorderContent;
        Button _btn_mask;
        /// <summary>
        /// World-space x of the out-cards scroll content at the last tap, used to tell a drag from
        /// a tap.
        /// </summary>
        float _cardRecorderOutCardPanelX;

        Button _MianshuBtn;//面数扑克
        Text _MianshuDesc;
        GameObject _MianshuTimeGo;
        Text _MianshuTimeTxt;
        
        bool isRestartGame = false;
        bool isReturnTable = false;
        bool _buyCardRecorderSuccess = false; // 是否在没有记牌器情况下购买了能力商品后连续弹出记牌器（可能和其他业务的逻辑冲突，先让购买后弹出）

        const int RECORDER_NUM_COUNT = 13;
        /// <summary>
        /// {0} takes one of the hex colour constants below and {1} takes the value, giving a
        /// rich-text colour tag.
        /// </summary>
        const string COLOR_STRING = "<color=#{0}>{1}</color>"; // 颜色化
        const string CARD_RECORDER_COLOR_0 = "B5A396"; // 0
        const string CARD_RECORDER_COLOR_4 = "D41422"; // 4
        const string CARD_RECORDER_COLOR_OTHER = "DA631B"; // 1、2、3

        const string CARD_RECORDER_COLOR_BOMB_LAST = "D41422"; // 上一个炸弹
        const string CARD_RECORDER_COLOR_BOMB_NEXT = "CD4212"; // 下一个炸弹

        /// <summary>
        /// Last state passed to updateState; SwitchStateRecorder does nothing unless it equals
        /// STAT_PLAY.
        /// </summary>
        private int curStat = TableConstDefine.STAT_WAITPLAYER;

        //面数扑克,图标停留计时变量
        int counter = 0;

        /// <summary>
        /// The two replay flags are cleared before base.Awake runs, so a fresh component starts
        /// with the recorder waiting for updateState.
        /// </summary>
        void Awake()
        {
            isRestartGame = false;
            isReturnTable = false;
            base.Awake();
            Transform goRight = transform.Find("TopRight");
            _btnBoxGo = goRight.Find("BtnBox").gameObject;
            _boxPartGo = _btnBoxGo.transform.Find("downPart").gameObject;
            _boxMenuBtn = _btnBoxGo.transform.Find("BtnMenu").GetComponent<Button>();
            _boxMenu_redpoint = _btnBoxGo.transform.Find("BtnMenu/redpoint").gameObject;//开关
            _boxMenuCloseBtn = _btnBoxGo.transform.Find("downPart/BtnMenuClose").GetComponent<Button>();
            _boxReturnBtn = _btnBoxGo.transform.Find("downPart/BtnReturn").GetComponent<Button>();
            _boxSettingBtn = _btnBoxGo.transform.Find("downPart/BtnSetting").GetComponent<Button>();
            // The task button is optional; the null-conditional leaves _taskBtn null when the node
            // is missing, and every later use is guarded.
            _taskBtn = _btnBoxGo.transform.Find("downPart/BtnTask")?.GetComponent<Button>();
            _boxDecorationBtn = _btnBoxGo.transform.Find("downPart/BtnDecoration").GetComponent<Button>();
            _boxDecoration_redpoint = _btnBoxGo.transform.Find("downPart/BtnDecoration/redpoint").gameObject;
            _imgMenubg = _btnBoxGo.transform.Find("downPart/img_menubg").GetComponent<Image>();

            _MianshuBtn = goRight.transform.Find("btn_mianshu").GetComponent<Button>();
            _MianshuBtn.onClick.AddListener(OpenMianshu);
            _MianshuDesc = goRight.Find("btn_mianshu/btn_MianshuCommon/yao/desc").gameObject.GetComponent<Text>();
            _MianshuTimeGo = _MianshuBtn.transform.Find("btn_MianshuCommon/time").gameObject;
            _MianshuTimeTxt = goRight.Find("btn_mianshu/btn_MianshuCommon/time/txt").GetComponent<Text>();
            _returnBtn = topLeft.Find("BtnReturn").GetComponent<Button>();
            tuoGuanBtn = topLeft.Find("BtnTuoguan").GetComponent<Button>();
            // The auto-play button sends a cancel request carrying the current room, table and own
            // seat from PaodekuaiManager.
            GameCommon.RegisterButtonClickEvent(tuoGuanBtn, (btn) =>
            {
                TableMsgSender.Instance.SendMsg_CancelRobot(MonoSingleton<PaodekuaiManager>.Instance.tableInfo.roomId, MonoSingleton<PaodekuaiManager>.Instance.tableInfo.tableId, MonoSingleton<PaodekuaiManager>.Instance.mySeatId);
            });

            jipaiqiTrans = topLeft.Find("LayoutGroup");

            // 购买界面在节奏卡里 别的游戏复用、所以拷贝一份过来
            _tableBuyItemPanel = jipaiqiTrans.Find("Content").gameObject.AddComponent<UITableBuyCardPanel>();
            _tableBuyItemPanel.InitUI(transform.Find("BtnClose").GetComponent<Button>());
            jipaiqiRed = jipaiqiTrans.transform.Find("BtnCardRecorder/redPoint");
            jipaiqiRedTxt = jipaiqiRed.Find("txt_redPoint").GetComponent<Text>();
            _cardRecorder = jipaiqiTrans.Find("CardRecorder");
            _bubbleTip = _cardRecorder.Find("bubble").gameObject;
            _cardRecordBtn = jipaiqiTrans.Find("BtnCardRecorder");
            GameCommon.RegisterButtonClickEvent(_cardRecordBtn, OnClick_BtnCardRecorder);

            _btnCardRecorderTips = jipaiqiTrans.Find("BtnCardRecorderTips");
            if (_btnCardRecorderTips != null)
                _btnCardRecorderTips.gameObject.SetActiveEx(false);

            // Tapping the recorder background swaps between the per-rank counts and the last/next
            // played cards.
            GameCommon.RegisterButtonClickEvent(_cardRecorder.Find("Bg"), OnClick_BtnCardRecorderChangeShowData); // 按钮需要拿到 Image 以定位为最后一个 node，故 Image 不能变成 Text
            _cardRecorderDataNums = _cardRecorder.Find("Details");
            _cardRecorderDataCards = _cardRecorder.Find("OutCardsDetails");
            GameCommon.RegisterButtonClickEvent(_cardRecorderDataCards.Find("ScrollView"), OnClick_BtnCardRecorderOutChangeShowData);
            Transform _contentCards = _cardRecorderDataCards.Find("ScrollView/Viewport/Content");
            _cardRecordDataCardsLastTxt = _contentCards.Find("Last").GetComponent<Text>();
            _cardRecordDataCardsNextTxt = _contentCards.Find("Next").GetComponent<Text>();
            for (int i = 0; i < RECORDER_NUM_COUNT; i++)
            {
                // Slot i reads node "Num" + i, so the prefab must provide Num0 through Num12 or
                // this lookup throws.
                _arrCardRecorderNum[i] = _cardRecorderDataNums.Find("Num" + i + "/Count").GetComponent<Text>();
            }
            _rectCardRecorderContent = _contentCards.GetComponent<RectTransform>();
            // Records the content's starting x as the baseline for
            // OnClick_BtnCardRecorderOutChangeShowData.
            _cardRecorderOutCardPanelX = _rectCardRecorderContent.position.x;
            _btn_mask = _btnBoxGo.transform.Find("BtnTopMaskBg").GetComponent<Button>();
            // The full-screen mask starts hidden; SwitchMenuPart shows it while the menu is open,
            // and a tap on it closes the menu.
            _btn_mask.gameObject.SetActive(false);



            // Each menu entry closes the menu after running its action; SwitchMenuPart with no
            // argument means close.
            GameCommon.RegisterButtonClickEvent(_boxSettingBtn, (btn) =>
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISettingView>();
                SwitchMenuPart();
            });

            if (_taskBtn != null)
            {
                GameCommon.RegisterButtonClickEvent(_taskBtn, (btn) =>
                {
                    MonoSingleton<UITaskInTableMgr>.Instance.SendBaseInfo();
                });
            }

            GameCommon.RegisterButtonClickEvent(_boxMenuBtn, (btn) =>
            {
                SwitchMenuPart(true);
            });

            GameCommon.RegisterButtonClickEvent(_boxMenuCloseBtn, (btn) =>
            {
                SwitchMenuPart();
            },true,false);

            GameCommon.RegisterButtonClickEvent(_boxReturnBtn, (btn) =>
            {
                ReturnBack();
                SwitchMenuPart();
            },true,false);

            GameCommon.RegisterButtonClickEvent(_returnBtn, (btn) =>
            {
                ReturnBack();
            },true,false);

            GameCommon.RegisterButtonClickEvent(_boxDecorationBtn, (btn) =>
            {
                DecorationBtnFunc();
                SwitchMenuPart();
            },true,false);

            GameCommon.RegisterButtonClickEvent(_btn_mask, (btn) =>
            {
                // The mask closes the menu only when the expanded part is actually showing, so a
                // tap during the opening animation does nothing.
                if (_boxPartGo.activeSelf)
                    SwitchMenuPart();
            });

            // CardRecorderInit runs here while curStat is still STAT_WAITPLAYER, so its
            // SwitchStateRecorder call returns early and it only resets panels and flags.
            RegisterEvent();
            CardRecorderInit();
            Updateredpoint();
            UpdateMianshuIcon();

            // Outside fans match mode, with a task button present, the task entry is shown and the
            // menu background is stretched to 90 by 300 to fit it.
            if(!MonoSingleton<FansMatchManager310>.Instance.isFansMatchMode && _taskBtn != null) 
            {
                _taskBtn.gameObject.SetActiveEx(true);
                _imgMenubg.GetComponent<RectTransform>().sizeDelta = new Vector2(90,300);
            }

        }

        /// <summary>
        /// Each Register here has a matching Unregister in UnregisterEvent; a new subscription
        /// needs both, or the handler keeps firing on a destroyed component.
        /// </summary>
        private void RegisterEvent()
        {
            EventCenter.Instance.Register(EventDefine.BuyCardRecorderSuccess, BuyCardRecorderSuccess_Handler);

            // 注册记牌器相关
            EventCenter.Instance.Register(EventDefine.AutoShowCardRecorder, AutoShowCardRecorder);
            EventCenter.Instance.Register(EventDefine.RefreshRecorder, RefreshRecorder_Handler);
            EventCenter.Instance.Register(EventDefine.RefreshCardRecorderCount, UpdateCardRecorderCount_Handler);
            // A newly initialised table resets the recorder through CardRecorderInit.
            EventCenter.Instance.Register(EventDefine.ReadCardTableInited, CardRecorderInit);

            // 再来一局注册
            EventCenter.Instance.Register(EventType.REFRAGAME, RestartGame);
            EventCenter.Instance.Register(EventType.RETURNFAKETABLE, ReturnFakeTable);

            EventCenter.Instance.Register(EventType.READCARD_MARKER_SHOW, UpdateCardMarkerShow);
            EventCenter.Instance.Register(EventType.READCARD_LEFTCOUNT_SHOW, UpdateCardRecorderLeftCount);

            EventCenter.Instance.Register(EventType.MIANSHU_INFO_GET, UpdateMianshuIcon);
            EventCenter.Instance.Register(EventType.PDK_BANKRUPT_GO_LOBBY, BankruptToLobby);
        }

        private void UnregisterEvent()
        {
            EventCenter.Instance.Unregister(EventDefine.BuyCardRecorderSuccess, BuyCardRecorderSuccess_Handler);

            EventCenter.Instance.Unregister(EventDefine.AutoShowCardRecorder, AutoShowCardRecorder);
            EventCenter.Instance.Unregister(EventDefine.RefreshRecorder, RefreshRecorder_Handler);
            EventCenter.Instance.Unregister(EventDefine.RefreshCardRecorderCount, UpdateCardRecorderCount_Handler);
            EventCenter.Instance.Unregister(EventDefine.ReadCardTableInited, CardRecorderInit);

            EventCenter.Instance.Unregister(EventType.REFRAGAME, RestartGame);
            EventCenter.Instance.Unregister(EventType.RETURNFAKETABLE, ReturnFakeTable);

            EventCenter.Instance.Unregister(EventType.READCARD_MARKER_SHOW, UpdateCardMarkerShow);
            EventCenter.Instance.Unregister(EventType.READCARD_LEFTCOUNT_SHOW, UpdateCardRecorderLeftCount);

            EventCenter.Instance.Unregister(EventType.MIANSHU_INFO_GET, UpdateMianshuIcon);
            EventCenter.Instance.Unregister(EventType.PDK_BANKRUPT_GO_LOBBY, BankruptToLobby);
        }

        void OnDestroy()
        {
            UnregisterEvent();
        }

        // 切换设置界面
        void SwitchMenuPart(bool switchDo = false)
        {
            _btn_mask.gameObject.SetActive(switchDo);
            if (switchDo)
            {
                _boxMenuBtn.transform.DOScale(new Vector3(0.7f, 0.7f, 1f), 0.1f);
                // The swap runs in the fade's completion callback, so the expanded part appears at
                // the same moment as the delayed 0.1 s tweens below start.
                _boxMenuBtn.transform.GetComponent<CanvasGroup>().DOFade(0f, 0.1f).onComplete = () =>
                {
                    _boxMenuBtn.gameObject.SetActive(false);
                    _boxPartGo.SetActive(true);
                    _boxMenuCloseBtn.transform.localScale = new Vector3(0.25f, 0.25f, 1f);
                    _boxSettingBtn.transform.localScale = new Vector3(0.2f, 0.2f, 1f);
                    _boxDecorationBtn.transform.localScale = new Vector3(0.25f, 0.25f, 1f);
                    _boxReturnBtn.transform.localScale = new Vector3(0.2f, 0.2f, 1f);
                };

                _imgMenubg.transform.GetComponent<CanvasGroup>().DOFade(1f, 0.12f).SetDelay(0.1f);
                _imgMenubg.transform.DOScaleY(1.05f, 0.12f).SetDelay(0.1f);
                _imgMenubg.transform.DOScaleY(1f, 0.05f).SetDelay(0.22f);

                _boxMenuCloseBtn.transform.GetComponent<CanvasGroup>().DOFade(1f, 0.11f).SetDelay(0.1f);
                _boxMenuCloseBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1f), 0.11f).SetDelay(0.1f);
                _boxMenuCloseBtn.transform.DOScale(new Vector3(1f, 1f, 1f), 0.04f).SetDelay(0.21f);

                _boxSettingBtn.transform.GetComponent<CanvasGroup>().DOFade(1f, 0.11f).SetDelay(0.13f);
                _boxSettingBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1f), 0.11f).SetDelay(0.13f);
                _boxSettingBtn.transform.DOScale(new Vector3(1f, 1f, 1f), 0.04f).SetDelay(0.24f);

                _boxDecorationBtn.transform.GetComponent<CanvasGroup>().DOFade(1f, 0.11f).SetDelay(0.17f);
                _boxDecorationBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1f), 0.11f).SetDelay(0.17f);
                _boxDecorationBtn.transform.DOScale(new Vector3(1f, 1f, 1f), 0.04f).SetDelay(0.28f);

                _boxReturnBtn.transform.GetComponent<CanvasGroup>().DOFade(1f, 0.11f).SetDelay(0.2f);
                _boxReturnBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1f), 0.11f).SetDelay(0.2f);
                _boxReturnBtn.transform.DOScale(new Vector3(1f, 1f, 1f), 0.04f).SetDelay(0.31f);

                if (_taskBtn != null)
                {
                    _taskBtn.transform.GetComponent<CanvasGroup>().DOFade(1f, 0.11f).SetDelay(0.23f);
                    _taskBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1f), 0.11f).SetDelay(0.23f);
                    // The entries' Animators are enabled only in this completion callback, at
                    // about 0.39 s, so they stay off when the menu has no task button.
                    _taskBtn.transform.DOScale(new Vector3(1f, 1f, 1f), 0.04f).SetDelay(0.35f).onComplete = () =>
                    {
                        if (_boxMenuCloseBtn == null)
                            return;
                        _boxMenuCloseBtn.transform.GetComponent<Animator>().enabled = true;
                        _boxSettingBtn.transform.GetComponent<Animator>().enabled = true;
                        _boxDecorationBtn.transform.GetComponent<Animator>().enabled = true;
                        _taskBtn.transform.GetComponent<Animator>().enabled = true;
                    };
                }
            }
            else
            {
                // Closing first disables the entries' Animators, then shrinks and fades the
                // entries in reverse order: task, return, decoration, setting, close.
                _boxMenuCloseBtn.transform.GetComponent<Animator>().enabled = false;
                _boxSettingBtn.transform.GetComponent<Animator>().enabled = false;
                _boxDecorationBtn.transform.GetComponent<Animator>().enabled = false;
                _boxReturnBtn.transform.GetComponent<Animator>().enabled = false;
                if (_taskBtn != null)
                    _taskBtn.transform.GetComponent<Animator>().enabled = false;

                // After the background fade ends (0.03 s delay plus 0.18 s) the expanded part is
                // hidden and the menu button is reactivated.
                _imgMenubg.transform.GetComponent<CanvasGroup>().DOFade(0f, 0.18f).SetDelay(0.03f).onComplete = () =>
                {
                    _boxPartGo.SetActive(false);
                    _boxMenuBtn.gameObject.SetActive(true);
                };
                _imgMenubg.transform.DOScaleY(0.25f, 0.16f).SetDelay(0.03f);

                if (_taskBtn != null)
                {
                    _taskBtn.transform.DOScale(new Vector3(0.2f, 0.2f, 1f), 0.07f);
                    _taskBtn.transform.GetComponent<CanvasGroup>().DOFade(0, 0.06f);
                }
                _boxReturnBtn.transform.DOScale(new Vector3(0.2f, 0.2f, 1f), 0.07f);
                _boxReturnBtn.transform.GetComponent<CanvasGroup>().DOFade(0, 0.06f).SetDelay(0.01f);

                _boxDecorationBtn.transform.DOScale(new Vector3(0.25f, 0.25f, 1f), 0.07f).SetDelay(0.03f);
                _boxDecorationBtn.transform.GetComponent<CanvasGroup>().DOFade(0, 0.06f).SetDelay(0.04f);

                _boxSettingBtn.transform.DOScale(new Vector3(0f, 0f, 1f), 0.07f).SetDelay(0.07f);
                _boxSettingBtn.transform.GetComponent<CanvasGroup>().DOFade(0, 0.06f).SetDelay(0.08f);

                _boxMenuCloseBtn.transform.DOScale(new Vector3(0f, 0f, 1f), 0.07f).SetDelay(0.09f);
                _boxMenuCloseBtn.transform.GetComponent<CanvasGroup>().DOFade(0, 0.06f).SetDelay(0.1f);

                // The menu button fades back in from 0.16 s, overshoots to 1.1 scale and settles
                // at 1 by about 0.25 s.
                _boxMenuBtn.transform.GetComponent<CanvasGroup>().DOFade(1f, 0.06f).SetDelay(0.16f);
                _boxMenuBtn.transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.06f).SetDelay(0.16f);
                _boxMenuBtn.transform.DOScale(Vector3.one, 0.03f).SetDelay(0.22f);
            }
        }

        void ReturnBack()
        {
            LeaveTable();
        }

        void DecorationBtnFunc()
        {
            // Sets withAction before requesting the table-skin list, so the reply can be handled
            // with the WithOpenDescorationInGame action.
            Singleton<DecorationMgr>.Instance.withAction = DecorationGetListWithAction.WithOpenDescorationInGame;
            Singleton<DecorationMgr>.Instance.GetDecorationListByType((int)EquiptType.EQUIPT_TABLE);
        }

        /// <summary>
        /// Does nothing while a game is running; otherwise starts one and broadcasts REFRAGAME,
        /// which RestartGame here also receives.
        /// </summary>
        void CancelToStartGame()
        {
            if (MonoSingleton<PaodekuaiManager>.Instance.inGame)
                return;

            MonoSingleton<PaodekuaiManager>.Instance.StartGame();
            EventCenter.Instance.SendEvent(EventType.REFRAGAME);
        }

        /// <summary>
        /// Opens the two SniperAnchor windows, clears the table-to-table and inGame flags, then
        /// sends the room-leave message.
        /// </summary>
        void LeaveTable()
        {
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorPopView>();
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorBarrageView>();
            Singleton<SniperAnchorMgr>.Instance.isTableToTable = false;
            MonoSingleton<PaodekuaiManager>.Instance.inGame = false;
            TableMsgSender.Instance.SendMsg_RoomLeave();
        }


        
        /// <summary>
        /// Same sequence as LeaveTable, except that TableManager.isBankruptToLobby is set first.
        /// </summary>
        void BankruptToLobby()
        {
            MonoSingleton<TableManager>.Instance.isBankruptToLobby = true;
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorPopView>();
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorBarrageView>();
            Singleton<SniperAnchorMgr>.Instance.isTableToTable = false;
            MonoSingleton<PaodekuaiManager>.Instance.inGame = false;
            TableMsgSender.Instance.SendMsg_RoomLeave();
        }

        /// <summary>
        /// 控制托管按钮的显示隐藏
        /// </summary>
        /// <param name="tuoguan">隐藏为true</param>
        public void TuoguanBtnHandler(bool tuoguan)
        {
            // Passing true hides the auto-play button, and false shows it.
            tuoGuanBtn.gameObject.SetActive(!tuoguan);
        }

        // 避免频繁 setactive
        void SetBtnActive(GameObject obj, bool active)
        {
            // Returns early when the object already has the wanted state, so it is only toggled on
            // a real change.
            if (obj.activeSelf == active)
                return;
            obj.SetActive(active);
        }

        /// <summary>
        /// STAT_WAITPLAYER, STAT_READY and STAT_START keep the auto-play button hidden; STAT_PLAY
        /// shows it and the card recorder. Any other state only updates curStat.
        /// </summary>
        public void updateState(int stat)
        {
            curStat = stat;
            switch (stat)
            {
                case TableConstDefine.STAT_WAITPLAYER:
                    // Resets the menu to collapsed when the box is hidden or when the expanded
                    // part and the menu button are both on or both off. For example, an
                    // interrupted animation leaving both visible is corrected here.
                    if (!_btnBoxGo.activeSelf || _boxPartGo.activeSelf == _boxMenuBtn.gameObject.activeSelf)
                    {
                        _btnBoxGo.SetActive(true);
                        _boxPartGo.SetActive(false);
                        _boxMenuBtn.gameObject.SetActive(true);
                    }
                    _returnBtn.gameObject.SetActive(_btnBoxGo.activeSelf);
                    tuoGuanBtn.gameObject.SetActive(false);
                    break;
                case TableConstDefine.STAT_READY:
                case TableConstDefine.STAT_START:
                    if (!_btnBoxGo.activeSelf || _boxPartGo.activeSelf == _boxMenuBtn.gameObject.activeSelf)
                    {
                        _btnBoxGo.SetActive(true);
                        _boxPartGo.SetActive(false);
                        _boxMenuBtn.gameObject.SetActive(true);
                    }
                    _returnBtn.gameObject.SetActive(_btnBoxGo.activeSelf);
                    tuoGuanBtn.gameObject.SetActive(false);
                    if (stat == TableConstDefine.STAT_START)
                    {
                        // Only STAT_START sets inGame; OnClick_BtnCardRecorder checks inGame to
                        // choose between opening the store and using the recorder.
                        MonoSingleton<PaodekuaiManager>.Instance.inGame = true;
                    }
                    break;
                case TableConstDefine.STAT_PLAY:
                    if (!_btnBoxGo.activeSelf || _boxPartGo.activeSelf == _boxMenuBtn.gameObject.activeSelf)
                    {
                        _btnBoxGo.SetActive(true);
                        _boxPartGo.SetActive(false);
                        _boxMenuBtn.gameObject.SetActive(true);
                    }
                    _returnBtn.gameObject.SetActive(_btnBoxGo.activeSelf);
                    tuoGuanBtn.gameObject.SetActive(true);
                    ShowCardRecorder();
                    break;
            }
        }

        // 初始化记牌器一些属性
        void CardRecorderInit()
        {
            // Hides the recorder container, puts the panel back on the count view, clears the
            // last/next texts and turns auto-show back on. This is the state a new table starts
            // from.
            UnityExtension.SetTransActive(jipaiqiTrans, false);
            _cardRecorder.gameObject.SetActive(false);
            UnityExtension.SetTransActive(_cardRecorderDataNums, true);
            UnityExtension.SetTransActive(_cardRecorderDataCards, false);
            _cardRecordDataCardsLastTxt.text = "";
            _cardRecordDataCardsNextTxt.text = "";

            // 关闭购买界面、关闭记牌器
            Singleton<CardPlayerMgr>.Instance.HideBuyItemPanel();
            // true means hide; this only has an effect when curStat is STAT_PLAY.
            SwitchStateRecorder(true);
            Singleton<CardPlayerMgr>.Instance.cardPlayerRecorderAutoShow = true;

            // Clears the purchase flag, so after a reset AutoShowCardRecorder relies on
            // IsCardRecorderAvailable alone.
            _buyCardRecorderSuccess = false;
        }

        void OnClick_BtnCardRecorderChangeShowData(Button btn)
        {
            // The two views are toggled together, so exactly one stays visible as long as they
            // start opposite.
            UnityExtension.SetTransActive(_cardRecorderDataNums, !_cardRecorderDataNums.IsActive());
            UnityExtension.SetTransActive(_cardRecorderDataCards, !_cardRecorderDataCards.IsActive());
        }
        void OnClick_BtnCardRecorderOutChangeShowData(Button btn)
        {
            // 移动卡牌位置判断
            float midX = _rectCardRecorderContent.position.x;
            // A move of more than 0.02 world units since the last tap counts as a scroll. For
            // example, a stored 1.00 and a current 1.05 give 0.05, so the baseline becomes 1.05
            // and nothing toggles; the next tap without scrolling swaps the views.
            if (Mathf.Abs(midX - _cardRecorderOutCardPanelX) > 0.02f) // 有细微的偏移
            {
                _cardRecorderOutCardPanelX = midX;
                return;
            }
            UnityExtension.SetTransActive(_cardRecorderDataNums, !_cardRecorderDataNums.IsActive());
            UnityExtension.SetTransActive(_cardRecorderDataCards, !_cardRecorderDataCards.IsActive());
        }

        void ShowCardRecorder()
        {
            // Shows the recorder container and button, then refreshes the remaining-count badge.
            UnityExtension.SetTransActive(jipaiqiTrans, true);
            _cardRecordBtn.gameObject.SetActive(true);

            UpdateCardRecorderCount_Handler();
        }

        void UpdateCardRecorderCount_Handler()
        {
            UpdateCardRecorderLeftCount();
        }

        void UpdateCardRecorderLeftCount()
        {
            int leftCount;
            string recorderTypeName;
            // CardPlayerMgr decides whether the badge shows and supplies the count and a type
            // label.
            bool isNeedShowRecorderCount = Singleton<CardPlayerMgr>.Instance.GetCardRecorderLeftCount(out leftCount, out recorderTypeName);

            UnityExtension.SetTransActive(jipaiqiRed, isNeedShowRecorderCount);
            if (isNeedShowRecorderCount)
            {
                jipaiqiRedTxt.horizontalOverflow = HorizontalWrapMode.Overflow;
                // A label that begins with the prefix tested by IndexOf is shown alone, without a
                // number.
                if (recorderTypeName.IndexOf("无限") == 0)
                {
                    jipaiqiRedTxt.text = recorderTypeName;
                }
                else
                {
                    // Counts above 999 are capped. For example, 1500 becomes "999" followed by the
                    // label in an 18-size tag, while 12 becomes "12" followed directly by the
                    // label.
                    if (leftCount > 999)
                    {
                        jipaiqiRedTxt.supportRichText = true;
                        jipaiqiRedTxt.text = string.Format("999<size=18>{0}</size>", recorderTypeName);
                    }
                    else
                        jipaiqiRedTxt.text = string.Format("{0}{1}", leftCount, recorderTypeName);
                }
            }
        }

        IEnumerator HideCardRecorderTips()
        {
            yield return new WaitForSeconds(20);
        }

        /// <summary>
        /// Pulls the rank counts and the last and next played card groups from CardPlayerMgr and
        /// redraws both recorder views.
        /// </summary>
        private void RefreshRecorder_Handler()
        {
            // 数量
            UpdateCardRecorderInfo(Singleton<CardPlayerMgr>.Instance.cardPlayRecordList);
            // 上一次下次出牌
            UpdateCardRecorderOutCardsInfo(Singleton<CardPlayerMgr>.Instance.outCardsLastPerson, Singleton<CardPlayerMgr>.Instance.outCardsNextPerson);
        }

        // 刷新记牌器数据（接收数据后首先调用一次、以及出牌过程中调用）
        void UpdateCardRecorderInfo(List<int> nums)
        {
            // A null or empty list leaves every slot unchanged. Only the first 13 entries are
            // shown, and with fewer than 13 the remaining slots keep their old text.
            if (nums != null && nums.Count > 0)
            {
                for (int i = 0; i < RECORDER_NUM_COUNT; i++)
                {
                    if (i < nums.Count) // 因为炸弹可能会超过 13 个，所以需要判断
                    {
                        int count = nums[i];
                        string colorStr = "";

                        // The colour depends on the count alone. For example, 4 is wrapped with
                        // CARD_RECORDER_COLOR_4, 0 with CARD_RECORDER_COLOR_0, and 1, 2 or 3 with
                        // CARD_RECORDER_COLOR_OTHER.
                        if (count == 0)
                        {
                            colorStr = CARD_RECORDER_COLOR_0;
                        }
                        else if (count == 4)
                        {
                            colorStr = CARD_RECORDER_COLOR_4;
                        }
                        else
                        {
                            colorStr = CARD_RECORDER_COLOR_OTHER;
                        }

                        _arrCardRecorderNum[i].text = string.Format(COLOR_STRING, colorStr, count);
                    }
                }
            }
        }

        // 刷新上次、下次出牌情况（刚开始打的时候服务端进行了两次先后操作，先刷新、再打牌、后刷新，故成功出牌后就会更新上次、下次的信息）
        // 服务端在出完牌后会有个刷新广播的动作
        // 这边需要区分上次是单牌或者对牌，因为逻辑都是取第 0 位数据，故会产生错误的炸弹标记
        void UpdateCardRecorderOutCardsInfo(List<List<CardInfo>> last, List<List<CardInfo>> next)
        {
            // 最后一次打的牌
            string laststr = "";
            // Each card is appended to laststr (argument {2} is the text built so far), and two
            // spaces follow every non-empty group. A group of exactly two cards always uses
            // CARD_RECORDER_COLOR_OTHER; other groups take CARD_RECORDER_COLOR_4 when
            // GetBombGroupType reports a bomb.
            for (int i = 0; i < last.Count; i++)
            {
                for (int j = 0; j < last[i].Count; j++)
                {
                    //赖子玩法的牌，增加处理
                    if (last[i].Count == 2)
                    {
                        laststr = string.Format("{2}<color=#{0}>{1}</color>", CARD_RECORDER_COLOR_OTHER, Singleton<CardPlayerMgr>.Instance.ConvertSortedNum2ShowString(last[i][j].SortedNum), laststr);
                    }
                    else if (CardUtil.GetBombGroupType(last[i]) == CardGroupType.NULL)
                    {
                        laststr = string.Format("{2}<color=#{0}>{1}</color>", CARD_RECORDER_COLOR_OTHER, Singleton<CardPlayerMgr>.Instance.ConvertSortedNum2ShowString(last[i][j].SortedNum), laststr);
                    }
                    else
                    {
                        laststr = string.Format("{2}<color=#{0}>{1}</color>", CARD_RECORDER_COLOR_4, Singleton<CardPlayerMgr>.Instance.ConvertSortedNum2ShowString(last[i][j].SortedNum), laststr);
                    }
                }

                if (last[i].Count != 0)
                    laststr = string.Format("{0}{1}", laststr, "  ");
            }

            _cardRecordDataCardsLastTxt.text = laststr;


            // 下一个出牌
            string nextstr = "";
            // Built the same way as the last-played text, but bomb groups here use
            // CARD_RECORDER_COLOR_BOMB_NEXT.
            for (int i = 0; i < next.Count; i++)
            {
                for (int j = 0; j < next[i].Count; j++)
                {
                    //赖子玩法的牌，增加处理
                    if (next[i].Count == 2)
                    {
                        nextstr = string.Format("{2}<color=#{0}>{1}</color>", CARD_RECORDER_COLOR_OTHER, Singleton<CardPlayerMgr>.Instance.ConvertSortedNum2ShowString(next[i][j].SortedNum), nextstr);
                    }
                    else if (CardUtil.GetBombGroupType(next[i]) == CardGroupType.NULL)
                    {
                        nextstr = string.Format("{2}<color=#{0}>{1}</color>", CARD_RECORDER_COLOR_OTHER, Singleton<CardPlayerMgr>.Instance.ConvertSortedNum2ShowString(next[i][j].SortedNum), nextstr);
                    }
                    else
                    {
                        nextstr = string.Format("{2}<color=#{0}>{1}</color>", CARD_RECORDER_COLOR_BOMB_NEXT, Singleton<CardPlayerMgr>.Instance.ConvertSortedNum2ShowString(next[i][j].SortedNum), nextstr);
                    }
                }

                if (next[i].Count != 0)
                    nextstr = string.Format("{0}{1}", nextstr, "  ");
            }

            _cardRecordDataCardsNextTxt.text = nextstr;
        }

        void OnClick_BtnCardRecorder(Button btn)
        {
            // The checks run in order: not in game, then no recorder available, then auto-show on.
            // Each of the first two opens the YueKaMgr view, and the third only shows a tip. Only
            // when all three pass does the click toggle the panel.
            if (!MonoSingleton<PaodekuaiManager>.Instance.inGame) // 第一局不显示记牌器的任何东西，打开能力商品界面
            {
                Singleton<YueKaMgr>.Instance.TableOpenView();
                return;
            }

            //在没有记牌器的情况下，点击进入商城
            if (!Singleton<CardPlayerMgr>.Instance.IsCardRecorderAvailable())
            {
                Singleton<YueKaMgr>.Instance.TableOpenView();
                return;
            }

            if (Singleton<CardPlayerMgr>.Instance.cardPlayerRecorderAutoShow)
            {
                GameCommon.ShowTips("出牌时自动使用");
                return;
            }

            SwitchCardRecorderStatus();
        }

        void SwitchCardRecorderStatus()
        {
            // The first opening ever shows the bubble tip and stores a PlayerPrefs flag so it
            // never shows again; HideBubbleTip removes it after 5 s.
            bool isActive = _cardRecorder.gameObject.activeSelf;
            if (!isActive && PlayerPrefs.GetInt("user_table_first_recorder") == 0)
            {
                UnityExtension.SetTransActive(_bubbleTip.transform, true);
                PlayerPrefs.SetInt("user_table_first_recorder", 1);
                StartCoroutine(HideBubbleTip());
            }
            // Turning auto-show off means later button clicks toggle the panel instead of showing
            // the tip.
            Singleton<CardPlayerMgr>.Instance.cardPlayerRecorderAutoShow = false;
            // The current active state is passed as the hide flag, so a visible panel closes and a
            // hidden one opens.
            SwitchStateRecorder(isActive);
        }

        //显隐开关，true是隐，false是开
        void SwitchStateRecorder(bool showBaseCard = false)
        {
            // Outside STAT_PLAY the call is ignored. A stored ZB_JIPAIQI_STATUS of 0 on the
            // TUYOOZB channel also blocks it.
            if (curStat != TableConstDefine.STAT_PLAY)
                return;
            if (PlayerPrefs.GetInt("ZB_JIPAIQI_STATUS", 1) == 0 && Singleton<AppInfoManager>.Instance.isNeededChannel(new string[] { "TUYOOZB" }))
                return;
            // Pausing every tween tagged jpqAni stops an unfinished open or close before the
            // opposite one starts on the same transform.
            DG.Tweening.DOTween.Pause("jpqAni");
            if (!showBaseCard) //打开动画
            {
                // Opening starts from zero x-scale, grows to 1.05 over 0.17 s, settles at 1 over
                // 0.08 s, and fades in over 0.08 s.
                _cardRecorder.localScale = new Vector3(0f, 1f, 1f);
                _cardRecorder.gameObject.SetActive(true);
                Sequence seq = DOTween.Sequence();
                seq.Append(_cardRecorder.DOScale(new Vector3(1.05f, 1f, 1f), 0.17f).SetId<Tweener>("jpqAni"));
                seq.Append(_cardRecorder.DOScale(new Vector3(1f, 1f, 1f), 0.08f).SetId<Tweener>("jpqAni"));
                seq.Play();
                _cardRecorder.GetComponent<CanvasGroup>().DOFade(1f, 0.08f).SetId<Tweener>("jpqAni");
            }
            else
            {
                // Closing squeezes x-scale to 0 over 0.13 s and deactivates the panel when done;
                // the fade-out starts 0.04 s in and lasts 0.09 s.
                _cardRecorder.DOScale(new Vector3(0f, 1f, 1f), 0.13f).SetId<Tweener>("jpqAni").onComplete = () =>
                {
                    _cardRecorder.gameObject.SetActive(false);
                };
                _cardRecorder.GetComponent<CanvasGroup>().DOFade(0f, 0.09f).SetId<Tweener>("jpqAni").SetDelay(0.04f);
            }
        }

        IEnumerator HideBubbleTip()
        {
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(5.0f);
            // Checks the reference because the component may be destroyed during the 5 s wait.
            if (null != _bubbleTip)
                UnityExtension.SetTransActive(_bubbleTip.transform, false);
        }

        void AutoShowCardRecorder()
        {
            // Shows the recorder when one is available, or after a purchase in this session set
            // _buyCardRecorderSuccess.
            if (Singleton<CardPlayerMgr>.Instance.IsCardRecorderAvailable() || _buyCardRecorderSuccess)
            {
                SwitchCardRecorderStatus();
            }
        }

        void BuyCardRecorderSuccess_Handler()
        {
            _buyCardRecorderSuccess = true;// 先弹出、再调用的接口，所以 buy 完以后直接进 is avaliable 的分支
            Singleton<CardPlayerMgr>.Instance.HideBuyItemPanel();
            UpdateCardRecorderLeftCount();

            // 玩家购买完后 index 不同为 view 时会设置成 true，实装时仅可能为 first 这种情况
            if (!Singleton<CardPlayerMgr>.Instance.cardRecorderCanShow)
            {
                GameCommon.ShowTips("出牌时自动使用");
                return;
            }
            SwitchCardRecorderStatus();
        }

        #region 再来一局

        /// <summary>
        /// Marks the restart and requests table buy items, so the next READCARD_MARKER_SHOW event
        /// shows the recorder through UpdateCardMarkerShow.
        /// </summary>
        public void RestartGame()
        {
            isRestartGame = true;
            Singleton<DiscountStoreMgr>.Instance.SendGetTableBuyItemsInfo(1);
        }

        // 假换桌会刷新一次牌桌能力，方法与再来一局相同
        public void ReturnFakeTable()
        {
            isReturnTable = true;
            Singleton<DiscountStoreMgr>.Instance.SendGetTableBuyItemsInfo(1);
        }

        public void UpdateCardMarkerShow()
        {
            // Only Awake clears isRestartGame and isReturnTable, so once either is raised every
            // later marker event shows the recorder.
            if ((isRestartGame || isReturnTable) && jipaiqiTrans != null && _cardRecordBtn != null)
            {
                ShowCardRecorder();
            }
        }

        public void Updateredpoint()
        {

            // Both red points are turned off unconditionally.
            _boxMenu_redpoint.SetActive(false);
            _boxDecoration_redpoint.SetActive(false);
        }
        #endregion

        //打开面数界面
        void OpenMianshu()
        {
            // A privilegeLevel of 0 or more opens the VIP view; a negative level opens the regular
            // view and sends the GameWinPopMianShu tracking event.
            if(Singleton<MianshuMgr>.Instance.mianshuInfo.mianshu.privilegeLevel >= 0)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIMianshuVipView>();
            }
            else
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIMianshuView>();
                MonoSingleton<GAManager>.Instance.track("GameWinPopMianShu");
            }
            
            SoundMgr.Instance.PlayVoice("btn_click_positive");
        }

        //面数扑克,图标显示规则
        void UpdateMianshuIcon()
        {
            // The icon shows only when mianshuInfo exists, showIcon is 1 and showTimestamp has not
            // passed. For example, a timestamp of 1000 against a current 1200 gives -200, so the
            // icon is hidden.
            if (Singleton<MianshuMgr>.Instance.mianshuInfo != null && 
                Singleton<MianshuMgr>.Instance.mianshuInfo.showIcon == 1)
            {
                if (_MianshuBtn)
                    _MianshuBtn.gameObject.SetActive(true);
                if((Singleton<MianshuMgr>.Instance.mianshuInfo.showTimestamp - int.Parse(GameUtils.GetUniversalTimeSec().ToString())) < 0 && _MianshuBtn)
                    _MianshuBtn.gameObject.SetActive(false);
            }
            else
            {
                if (_MianshuBtn)
                    _MianshuBtn.gameObject.SetActive(false);
            }
        }

        private void Update()
        {
            if (_MianshuBtn && _MianshuBtn.gameObject.activeSelf)
            {
                // Remaining seconds are showTimestamp minus the current universal time, which is
                // converted to an int by parsing its string form.
                int sec = Singleton<MianshuMgr>.Instance.mianshuInfo.showTimestamp - int.Parse(GameUtils.GetUniversalTimeSec().ToString());
                _MianshuTimeTxt.text = GameUtils.GetLastTimeStr(sec, true);
                // When the countdown reaches zero the icon is hidden and the counter reset;
                // counter++ below still runs in this same frame.
                if(sec <= 0)
                {
                    _MianshuBtn.gameObject.SetActive(false);
                    counter = 0;
                }

                //时间倒数显示图标
                counter++;
                // Every 300 frames the description and the countdown swap. For example, frame 300
                // shows whichever was hidden, and frame 600 swaps back.
                if (counter % 300 == 0)
                {
                    if (_MianshuTimeGo.gameObject.activeSelf)
                    {
                        _MianshuDesc.gameObject.SetActive(true);
                        _MianshuTimeGo.gameObject.SetActive(false);
                    }
                    else
                    {
                        _MianshuDesc.gameObject.SetActive(false);
                        _MianshuTimeGo.gameObject.SetActive(true);
                    }
                }
            }
        }
    }
}
