/*
 * Drives the top strip of a GoFast table: a collapsible right-hand menu of setting, rule,
 * decoration and optional task buttons, plus a return button, a mianshu button, and left-hand
 * panels that show either the juesheng or the xueliu jackpot and round. Awake finds the children
 * by hierarchy path, wires the click handlers and subscribes to EventCenter events, which
 * OnDestroy removes again. SwitchMenuPart uses DOTween to animate between the collapsed menu
 * button and the open downPart panel, and updateState puts that pair back into a settled state
 * when the table state changes. The match-type panels read curMatchType, curRound and curJackpot
 * from GoFastContrlMgr each time they are refreshed.
 */
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DDZ.UI;

namespace DDZ
{
    public class GoFastTopComment : BaseTableTopComment
    {
        /// <summary>
        /// Root of the right-hand menu; updateState checks its activeSelf to decide whether the
        /// menu must be reset.
        /// </summary>
        private GameObject _btnBoxGo;
        /// <summary>
        /// Expanded menu panel; in a settled state exactly one of this and _boxMenuBtn is active.
        /// </summary>
        private GameObject _boxPartGo;
        private Button _boxMenuBtn;
        private GameObject _boxMenu_redpoint;
        private Button _boxMenuCloseBtn;
        private Button _boxRuleBtn;
        private Button _boxSettingBtn;
        /// <summary>
        /// Optional button, found with ?. so the prefab may lack it; the code checks it for null
        /// before each use.
        /// </summary>
        private Button _taskBtn;
        private GameObject _boxSetting_redpoint;
        private Button _boxDecorationBtn;
        private GameObject _boxDecoration_redpoint;
        private Image _imgMenubg;
        private Button _returnBtn;
        private GameObject _bubbleTip;
        /// <summary>
        /// Button shown only while the menu is open; clicking it collapses the menu.
        /// </summary>
        private Button _btn_mask;
        private Button _MianshuBtn;
        private Text _MianshuDesc;
        private GameObject _MianshuTimeGo;
        private Text _MianshuTimeTxt;

        private GameObject xueliuRoot;
        private Text xueliuRewardText;
        private GameObject xueliuRoundRoot;
        private Text xueliuRoundText;
        private GameObject jueshengRoot;
        private GameObject jueshengRoundRoot;
        private Text jueshengRoundText;
        private Text jueshengRewardText;
        /// <summary>
        /// One light per round of a three-round juesheng match; round n lights the first n.
        /// </summary>
        private GameObject jueshengRoundLight1;
        private GameObject jueshengRoundLight2;
        private GameObject jueshengRoundLight3;

        private const int RECORDER_NUM_COUNT = 13;
        private const string COLOR_STRING = "<color=#{0}>{1}</color>";
        private const string CARD_RECORDER_COLOR_0 = "B5A396";
        private const string CARD_RECORDER_COLOR_4 = "D41422";
        private const string CARD_RECORDER_COLOR_OTHER = "DA631B";
        private const string CARD_RECORDER_COLOR_BOMB_LAST = "D41422";
        private const string CARD_RECORDER_COLOR_BOMB_NEXT = "CD4212";
        /// <summary>
        /// Holds the last value passed to updateState, including values that no case handles.
        /// </summary>
        private int curStat = DDZStateTag.DDZ_STATE_IDLE;

        /// <summary>
        /// Set by RestartGame and ReturnFakeTable and cleared on each Awake.
        /// </summary>
        private bool isRestartGame = false;
        private bool isReturnTable = false;
        void Awake()
        {
            isRestartGame = false;
            isReturnTable = false;
            // The base Awake runs before any lookup, including those under topLeft.
            base.Awake();
            // Every lookup below is by path. A renamed or missing child makes Find return null,
            // and the following gameObject or GetComponent access then throws. BtnTask is the
            // exception because it uses ?.
            Transform TopRightTran = transform.Find("TopRight");
            _btnBoxGo = TopRightTran.Find("BtnBox").gameObject;
            _boxPartGo = _btnBoxGo.transform.Find("downPart").gameObject;
            _boxMenuBtn = _btnBoxGo.transform.Find("BtnMenu").GetComponent<Button>();
            _boxMenu_redpoint = _btnBoxGo.transform.Find("BtnMenu/redpoint").gameObject;
            _boxMenuCloseBtn = _btnBoxGo.transform.Find("downPart/BtnMenuClose").GetComponent<Button>();
            _boxRuleBtn = _btnBoxGo.transform.Find("downPart/BtnRule").GetComponent<Button>();
            _boxSettingBtn = _btnBoxGo.transform.Find("downPart/BtnSetting").GetComponent<Button>();
            _taskBtn = _btnBoxGo.transform.Find("downPart/BtnTask")?.GetComponent<Button>();
            // This red point is found under the setting button itself rather than through a path
            // from _btnBoxGo.
            _boxSetting_redpoint = _boxSettingBtn.transform.Find("redpoint").gameObject;
            _boxDecorationBtn = _btnBoxGo.transform.Find("downPart/BtnDecoration").GetComponent<Button>();
            _boxDecoration_redpoint = _btnBoxGo.transform.Find("downPart/BtnDecoration/redpoint").gameObject;
            _imgMenubg = _btnBoxGo.transform.Find("downPart/img_menubg").GetComponent<Image>();
            _MianshuBtn = TopRightTran.Find("btn_mianshu").GetComponent<Button>();
            // The mianshu button starts hidden; its click handler is attached even while it is
            // hidden.
            _MianshuBtn.gameObject.SetActive(false);
            _MianshuBtn.onClick.AddListener(OpenMianshu);
            _MianshuDesc = TopRightTran.Find("btn_mianshu/btn_MianshuCommon/yao/desc").gameObject.GetComponent<Text>();
            _MianshuTimeGo = _MianshuBtn.transform.Find("btn_MianshuCommon/time").gameObject;
            _MianshuTimeTxt = TopRightTran.Find("btn_mianshu/btn_MianshuCommon/time/txt").GetComponent<Text>();

            _returnBtn = topLeft.Find("BtnReturn").GetComponent<Button>();
            xueliuRoot = topLeft.Find("xueliu").gameObject;
            xueliuRewardText = xueliuRoot.transform.Find("reward").GetComponent<Text>();
            xueliuRoundRoot = topLeft.Find("xueliuRoundRoot").gameObject;
            xueliuRoundText = xueliuRoundRoot.transform.Find("roundTxt").GetComponent<Text>();

            jueshengRoot = topLeft.Find("juesheng").gameObject;
            jueshengRewardText = jueshengRoot.transform.Find("reward").GetComponent<Text>();
            jueshengRoundRoot = topLeft.Find("jueshengRoundRoot").gameObject;
            jueshengRoundText = jueshengRoundRoot.transform.Find("roundTxt").GetComponent<Text>();
            jueshengRoundLight1 = jueshengRoundRoot.transform.Find("light1").gameObject;
            jueshengRoundLight2 = jueshengRoundRoot.transform.Find("light2").gameObject;
            jueshengRoundLight3 = jueshengRoundRoot.transform.Find("light3").gameObject;

            _btn_mask = _btnBoxGo.transform.Find("BtnTopMaskBg").GetComponent<Button>();
            // The mask stays hidden until SwitchMenuPart(true) activates it.
            _btn_mask.gameObject.SetActive(false);
            GameCommon.RegisterButtonClickEvent(_boxSettingBtn, delegate (Button btn)
            {
                DDZUIMgr.Instance.OpenWindow<UISettingView>();
                SwitchMenuPart(false);
            });

            // The task handler is attached only when the prefab has the button.
            if (_taskBtn != null)
            {
                GameCommon.RegisterButtonClickEvent(_taskBtn, delegate (Button btn)
                {
                    UITaskInTableMgr.Instance.SendBaseInfo(false);
                });
            }


            GameCommon.RegisterButtonClickEvent(_boxMenuBtn, delegate (Button btn)
            {
                SwitchMenuPart(true);
            });

            GameCommon.RegisterButtonClickEvent(_boxMenuCloseBtn, delegate (Button btn)
            {
                SwitchMenuPart(false);
            }, false);

            GameCommon.RegisterButtonClickEvent(_boxRuleBtn, delegate (Button btn)
            {
                DDZUIMgr.Instance.OpenWindow<UIGameRuleView>();
                SwitchMenuPart(false);
            }, false);

            GameCommon.RegisterButtonClickEvent(_returnBtn, delegate (Button btn)
            {
                ReturnBack();
            }, false);



            GameCommon.RegisterButtonClickEvent(_boxDecorationBtn, delegate (Button btn)
            {
                DecorationBtnFunc();
                SwitchMenuPart(false);
            }, false);


            // The click only collapses the menu while the panel is active, so a click on a closed
            // menu starts no close animation.
            GameCommon.RegisterButtonClickEvent(_btn_mask, delegate (Button btn)
            {
                if (_boxPartGo.activeSelf)
                {
                    SwitchMenuPart(false);
                }
            });

            // Events are registered first, then the red points are hidden; RefreshBindPhoneRed
            // also hides the menu red point through UpdateMenuredpoint.
            RegisterEvent();
            Updateredpoint();
            RefreshBindPhoneRed();
            // Outside fans-match mode, when the task button exists it is shown and the menu
            // background grows to 90x400 to hold the extra button. In fans-match mode the button
            // and background keep their prefab state.
            if (!FansMatchManager310.Instance.isFansMatchMode)
            {
                if (_taskBtn != null)
                {
                    _taskBtn.gameObject.SetActiveEx(true);
                    _imgMenubg.GetComponent<RectTransform>().sizeDelta = new Vector2(90, 400);
                }
            }
        }

        /// <summary>
        /// Each subscription here has a matching Unregister in UnregisterEvent; a new event needs
        /// an entry in both.
        /// </summary>
        void RegisterEvent()
        {
            EventCenter.Instance.Register(EventDefine.GAME_RESTART, RestartGame);
            EventCenter.Instance.Register(EventDefine.GAME_RETURN_FAKE_TABLE, ReturnFakeTable);
            EventCenter.Instance.Register(EventDefine.redpointBindPhone, RefreshBindPhoneRed);
            EventCenter.Instance.Register(EventNameAttribute.EventId.BankruptToLobby, BankruptToLobby);
        }

        void UnregisterEvent()
        {
            EventCenter.Instance.Unregister(EventDefine.redpointBindPhone, RefreshBindPhoneRed);
            EventCenter.Instance.Unregister(EventDefine.GAME_RESTART, RestartGame);
            EventCenter.Instance.Unregister(EventDefine.GAME_RETURN_FAKE_TABLE, ReturnFakeTable);
            EventCenter.Instance.Unregister(EventNameAttribute.EventId.BankruptToLobby, BankruptToLobby);
        }

        void OnDestroy()
        {
            // Removing the handlers stops EventCenter from calling methods on a destroyed
            // component.
            UnregisterEvent();
        }

        /// <summary>
        /// Runs from Awake and on each redpointBindPhone event.
        /// </summary>
        void RefreshBindPhoneRed()
        {
            _boxSetting_redpoint.SetActiveEx(false);///不再显示
            UpdateMenuredpoint();

        }

        /// <summary>
        /// true opens the menu and false closes it. On open, the menu button shrinks to 0.7 and
        /// fades out over 0.1 s. Its completion deactivates the button, activates the panel and
        /// pre-scales the children to 0.2–0.25, so they grow from small. Each child then fades in
        /// and overshoots to 1.05 before settling at 1, in a stagger: close 0.1 s, setting 0.13 s,
        /// decoration 0.17 s, rule 0.2 s, task 0.23 s. For example, setting overshoots from 0.13 to
        /// 0.24 s, then settles by 0.28 s.
        /// </summary>
        void SwitchMenuPart(bool switchDo)
        {
            _btn_mask.gameObject.SetActive(switchDo);
            if (switchDo)
            {
                _boxMenuBtn.transform.DOScale(new Vector3(0.7f, 0.7f, 1), 0.1f);
                // Swapping the menu button for the panel waits for this fade, so the panel only
                // appears once the button has faded out.
                _boxMenuBtn.transform.GetComponent<CanvasGroup>().DOFade(0, 0.1f).onComplete = () =>
                {
                    _boxMenuBtn.gameObject.SetActive(false);
                    _boxPartGo.SetActive(true);
                    _boxMenuCloseBtn.transform.localScale = new Vector3(0.25f, 0.25f, 1);
                    _boxSettingBtn.transform.localScale = new Vector3(0.2f, 0.2f, 1);
                    _boxDecorationBtn.transform.localScale = new Vector3(0.25f, 0.25f, 1);
                    _boxRuleBtn.transform.localScale = new Vector3(0.2f, 0.2f, 1);
                };
                // The 0.1 s delay lines the background up with the end of the menu button fade.
                // The second ScaleY tween starts at 0.22 s, when the first one ends.
                _imgMenubg.transform.GetComponent<CanvasGroup>().DOFade(1, 0.12f).SetDelay(0.1f);
                _imgMenubg.transform.DOScaleY(1.05f, 0.12f).SetDelay(0.1f);
                _imgMenubg.transform.DOScaleY(1, 0.05f).SetDelay(0.22f); ;

                _boxMenuCloseBtn.transform.GetComponent<CanvasGroup>().DOFade(1, 0.11f).SetDelay(0.1f);
                _boxMenuCloseBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1), 0.11f).SetDelay(0.1f);
                _boxMenuCloseBtn.transform.DOScale(new Vector3(1f, 1f, 1), 0.04f).SetDelay(0.21f);

                _boxSettingBtn.transform.GetComponent<CanvasGroup>().DOFade(1, 0.11f).SetDelay(0.13f);
                _boxSettingBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1), 0.11f).SetDelay(0.13f);
                _boxSettingBtn.transform.DOScale(new Vector3(1f, 1f, 1), 0.04f).SetDelay(0.24f);

                _boxDecorationBtn.transform.GetComponent<CanvasGroup>().DOFade(1, 0.11f).SetDelay(0.17f);
                _boxDecorationBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1), 0.11f).SetDelay(0.17f);
                _boxDecorationBtn.transform.DOScale(new Vector3(1f, 1f, 1), 0.04f).SetDelay(0.28f);

                _boxRuleBtn.transform.GetComponent<CanvasGroup>().DOFade(1, 0.11f).SetDelay(0.2f);
                _boxRuleBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1), 0.11f).SetDelay(0.2f);
                _boxRuleBtn.transform.DOScale(new Vector3(1f, 1f, 1), 0.04f).SetDelay(0.31f);
                if (_taskBtn != null)
                {
                    _taskBtn.transform.GetComponent<CanvasGroup>().DOFade(1, 0.11f).SetDelay(0.23f);
                    _taskBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1), 0.11f).SetDelay(0.23f);
                    // The button Animators are turned back on only from this callback, after the
                    // last task tween ends at 0.39 s, so the callback exists only when _taskBtn is
                    // present.
                    _taskBtn.transform.DOScale(new Vector3(1f, 1f, 1), 0.04f).SetDelay(0.35f).onComplete = () =>
                    {
                        // A destroyed Unity object compares equal to null, so the callback exits
                        // if the view was torn down during the sequence.
                        if (_boxMenuCloseBtn == null)
                        {
                            return;
                        }
                        _boxMenuCloseBtn.transform.GetComponent<Animator>().enabled = true;
                        _boxSettingBtn.transform.GetComponent<Animator>().enabled = true;
                        _boxDecorationBtn.transform.GetComponent<Animator>().enabled = true;
                        _boxRuleBtn.transform.GetComponent<Animator>().enabled = true;
                        _taskBtn.transform.GetComponent<Animator>().enabled = true;
                    };
                }

            }
            else
            {

                //先关闭动画，否则动效执行1秒后会重新播动画
                _boxMenuCloseBtn.transform.GetComponent<Animator>().enabled = false;
                // The buttons then collapse in the reverse of the opening order: task at 0 s, rule
                // 0.01 s, decoration 0.03 s, setting 0.07 s, close 0.09 s.
                _boxSettingBtn.transform.GetComponent<Animator>().enabled = false;
                _boxDecorationBtn.transform.GetComponent<Animator>().enabled = false;
                _boxRuleBtn.transform.GetComponent<Animator>().enabled = false;
                if (_taskBtn != null) _taskBtn.transform.GetComponent<Animator>().enabled = false;
                // The background fade ends at 0.21 s (0.03 delay + 0.18). Only then is the panel
                // deactivated and the menu button reactivated.
                _imgMenubg.transform.GetComponent<CanvasGroup>().DOFade(0, 0.18f).SetDelay(0.03f).onComplete = () =>
                {
                    _boxPartGo.SetActive(false);
                    _boxMenuBtn.gameObject.SetActive(true);
                };
                _imgMenubg.transform.DOScaleY(0.25f, 0.16f).SetDelay(0.03f);
                if (_taskBtn != null)
                {
                    _taskBtn.transform.DOScale(new Vector3(0.2f, 0.2f, 1), 0.07f);
                    _taskBtn.transform.GetComponent<CanvasGroup>().DOFade(0, 0.06f);
                }
                _boxRuleBtn.transform.DOScale(new Vector3(0.2f, 0.2f, 1), 0.07f);
                _boxRuleBtn.transform.GetComponent<CanvasGroup>().DOFade(0, 0.06f).SetDelay(0.01f);

                _boxDecorationBtn.transform.DOScale(new Vector3(0.25f, 0.25f, 1), 0.07f).SetDelay(0.03f);
                _boxDecorationBtn.transform.GetComponent<CanvasGroup>().DOFade(0, 0.06f).SetDelay(0.04f);

                // Setting and close shrink to zero, while the other buttons stop at 0.2 or 0.25.
                // The opening path resets all four scales before growing them.
                _boxSettingBtn.transform.DOScale(new Vector3(0, 0f, 1), 0.07f).SetDelay(0.07f);
                _boxSettingBtn.transform.GetComponent<CanvasGroup>().DOFade(0, 0.06f).SetDelay(0.08f);

                _boxMenuCloseBtn.transform.DOScale(new Vector3(0f, 0, 1), 0.07f).SetDelay(0.09f);
                _boxMenuCloseBtn.transform.GetComponent<CanvasGroup>().DOFade(0, 0.06f).SetDelay(0.1f);

                // The menu button fades in from 0.16 s and overshoots to 1.1 before settling at 1
                // at 0.22–0.25 s.
                _boxMenuBtn.transform.GetComponent<CanvasGroup>().DOFade(1, 0.06f).SetDelay(0.16f);
                _boxMenuBtn.transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.06f).SetDelay(0.16f);
                _boxMenuBtn.transform.DOScale(new Vector3(1f, 1f, 1), 0.03f).SetDelay(0.22f);

            }
        }

        void ReturnBack()
        {
            LeaveTable();
        }

        /// <summary>
        /// Showing the return button hides all four match panels; hiding it leaves those panels as
        /// they are.
        /// </summary>
        public void SetReturnBtnShow(bool isShow)
        {
            _returnBtn.gameObject.SetActiveEx(isShow);
            if (isShow)
            {   
                jueshengRoot.SetActiveEx(false);
                jueshengRoundRoot.SetActiveEx(false);
                xueliuRoot.SetActiveEx(false);
                xueliuRoundRoot.SetActiveEx(false);
            }
        }

        void DecorationBtnFunc()
        {
            // withAction is set before the request so that it is already in place when
            // GetDecorationListByType runs.
            Singleton<DecorationMgr>.Instance.withAction = DecorationGetListWithAction.WithOpenDescorationInGame;
            Singleton<DecorationMgr>.Instance.GetDecorationListByType((int)eDecorationType.DecorationTypeTable);
        }


        /// <summary>
        /// Does nothing while a game is in progress. Otherwise it starts a game and broadcasts
        /// GAME_RESTART, which this component also receives through RestartGame.
        /// </summary>
        void CancelToStartGame()
        {
            if (PaodekuaiManager.Instance.inGame)
            {
                return;
            }
            PaodekuaiManager.Instance.StartGame();
            EventCenter.Instance.SendEvent(EventDefine.GAME_RESTART);
        }

        void LeaveTable()
        {
            // Opens the two sniper-anchor views and clears isTableToTable before asking the server
            // to leave the room.
            DDZUIMgr.Instance.OpenWindow<UISniperAnchorPopView>();
            DDZUIMgr.Instance.OpenWindow<UISniperAnchorBarrageView>();
            SniperAnchorMgr.Instance.isTableToTable = false;
            TableMsgSender.Instance.SendMsg_RoomLeave();
        }
        void BankruptToLobby()
        {
            // Apart from this flag, the steps are the same as LeaveTable.
            TableManager.Instance.isBankruptToLobby = true;
            DDZUIMgr.Instance.OpenWindow<UISniperAnchorPopView>();
            DDZUIMgr.Instance.OpenWindow<UISniperAnchorBarrageView>();
            SniperAnchorMgr.Instance.isTableToTable = false;
            TableMsgSender.Instance.SendMsg_RoomLeave();
        }

        #region 各模块设置
        /// <summary>
        /// Each handled state treats the menu as settled when _btnBoxGo is active and exactly one
        /// of _boxPartGo and the menu button is active. A settled menu is left alone, so an open
        /// menu stays open. Otherwise the menu is forced to the collapsed layout. For example, if
        /// both the panel and the button are active, the panel is hidden. The IDLE case writes the
        /// same test inverted with an early break.
        /// </summary>
        public void updateState(int stat)
        {
            curStat = stat;
            switch (stat)
            {
                case DDZStateTag.DDZ_STATE_IDLE:
                    if (_btnBoxGo.activeSelf && _boxPartGo.activeSelf != _boxMenuBtn.gameObject.activeSelf)
                    {
                        break;
                    }
                    _btnBoxGo.SetActive(true);
                    _boxPartGo.SetActive(false);
                    _boxMenuBtn.gameObject.SetActive(true);
                    break;
                case DDZStateTag.DDZ_STATE_DEAL:
                case DDZStateTag.DDZ_STATE_PLAY:
                    if (!_btnBoxGo.activeSelf || _boxPartGo.activeSelf == _boxMenuBtn.gameObject.activeSelf)
                    {
                        _btnBoxGo.SetActive(true);
                        _boxPartGo.SetActive(false);
                        _boxMenuBtn.gameObject.SetActive(true);
                    }
                    // inGame becomes true only on PLAY; CancelToStartGame checks it to avoid a
                    // second start.
                    if (stat == DDZStateTag.DDZ_STATE_PLAY)
                        PaodekuaiManager.Instance.inGame = true;
                    break;
                case DDZStateTag.DDZ_STATE_END:
                    if (!_btnBoxGo.activeSelf || _boxPartGo.activeSelf == _boxMenuBtn.gameObject.activeSelf)
                    {
                        _btnBoxGo.SetActive(true);
                        _boxPartGo.SetActive(false);
                        _boxMenuBtn.gameObject.SetActive(true);
                    }
                    break;
            }
        }


        public void RestartGame()
        {
            // RestartGame and ReturnFakeTable send the same Restart request; the flag each one
            // sets is what tells the two apart.
            isRestartGame = true;
            DiscountStoreMgr.Instance.SendGetTableBuyItemsInfo(DiscountPopType.Restart);
        }

        public void ReturnFakeTable()
        {
            isReturnTable = true;
            DiscountStoreMgr.Instance.SendGetTableBuyItemsInfo(DiscountPopType.Restart);
        }

        // 显示决胜赛赛制或血流赛赛制
        public void SetTopLeftMatchTypeShow(bool isShow)
        {
            // With isShow true and an unrecognised curMatchType, nothing changes.
            if (isShow)
            {
                if (GoFastContrlMgr.Instance.curMatchType == "juesheng")
                {
                    // A round outside 1..3 leaves the three lights as they were, but the round
                    // text is still written.
                    if (GoFastContrlMgr.Instance.curRound == 1)
                    {
                        jueshengRoundLight1.SetActiveEx(true);
                        jueshengRoundLight2.SetActiveEx(false);
                        jueshengRoundLight3.SetActiveEx(false);
                    }
                    if (GoFastContrlMgr.Instance.curRound == 2)
                    {
                        jueshengRoundLight1.SetActiveEx(true);
                        jueshengRoundLight2.SetActiveEx(true);
                        jueshengRoundLight3.SetActiveEx(false);
                    }
                    if (GoFastContrlMgr.Instance.curRound == 3)
                    {
                        jueshengRoundLight1.SetActiveEx(true);
                        jueshengRoundLight2.SetActiveEx(true);
                        jueshengRoundLight3.SetActiveEx(true);
                    }
                    // The round goes into {0} against a fixed total of 3, so curRound 2 reads as
                    // 2/3 inside the surrounding markup.
                    jueshengRoundText.text = string.Format("第<size=32><color=#0E77E3>{0}</color>/3</size>局",GoFastContrlMgr.Instance.curRound);
                    jueshengRewardText.text = GameCommon.ConvertLongNum2DisplayStr(GoFastContrlMgr.Instance.curJackpot);
                    jueshengRoot.SetActiveEx(true);
                    jueshengRoundRoot.SetActiveEx(true);
                    xueliuRoot.SetActiveEx(false);
                    xueliuRoundRoot.SetActiveEx(false);
                }
                else if (GoFastContrlMgr.Instance.curMatchType == "xueliu")
                {
                    xueliuRewardText.text = GameCommon.ConvertLongNum2DisplayStr(GoFastContrlMgr.Instance.curJackpot);
                    // The xueliu round is shown as a bare number with no total.
                    xueliuRoundText.text = GoFastContrlMgr.Instance.curRound.ToString();
                    jueshengRoot.SetActiveEx(false);
                    jueshengRoundRoot.SetActiveEx(false);
                    xueliuRoot.SetActiveEx(true);
                    xueliuRoundRoot.SetActiveEx(true);
                }
            }
            else
            {
                jueshengRoot.SetActiveEx(false);
                jueshengRoundRoot.SetActiveEx(false);
                xueliuRoot.SetActiveEx(false);
                xueliuRoundRoot.SetActiveEx(false);
            }
        }
        /// <summary>
        /// Resets the shown jackpot to "0" and shows the reward panel for the current type. For
        /// juesheng, jueshengRoundRoot keeps its state. For xueliu, xueliuRoundRoot keeps its
        /// state.
        /// </summary>
        public void ShowRewardText()
        {
            if (GoFastContrlMgr.Instance.curMatchType == "juesheng")
            {
                jueshengRewardText.text = "0";
                jueshengRoot.SetActiveEx(true);
                xueliuRoot.SetActiveEx(false);
                xueliuRoundRoot.SetActiveEx(false);
            }
            else if (GoFastContrlMgr.Instance.curMatchType == "xueliu")
            {
                xueliuRewardText.text = "0";
                jueshengRoot.SetActiveEx(false);
                jueshengRoundRoot.SetActiveEx(false);
                xueliuRoot.SetActiveEx(true);
            }
        }

        /// <summary>
        /// Any type other than "juesheng", including an unset one, gets the xueliu position; the
        /// result is in world space.
        /// </summary>
        public Vector3 GetRewardPos()
        {
            if (GoFastContrlMgr.Instance.curMatchType == "juesheng")
            {
                return jueshengRewardText.transform.position;
            }
            else
            {
                return xueliuRewardText.transform.position;
            }
        }

        /// <summary>
        /// Uses the same type test as GetRewardPos, so both point at the same text object.
        /// </summary>
        public Transform GetRewardTransform()
        {
            if (GoFastContrlMgr.Instance.curMatchType == "juesheng")
            {
                return jueshengRewardText.transform;
            }
            else
            {
                return xueliuRewardText.transform;
            }
        }

        /// <summary>
        /// Turns on the reward effect child, found by name on each call, and writes the current
        /// jackpot. HideRefreshEff turns the same child off.
        /// </summary>
        public void RefreshRewardText()
        {
            if (GoFastContrlMgr.Instance.curMatchType == "juesheng")
            {
               jueshengRoot.transform.Find("jinbixijie_01_h").gameObject.SetActiveEx(true);
                jueshengRewardText.text = GameCommon.ConvertLongNum2DisplayStr(GoFastContrlMgr.Instance.curJackpot);
            }
            else if (GoFastContrlMgr.Instance.curMatchType == "xueliu")
            {
                xueliuRoot.transform.Find("jinbixijie_01_h").gameObject.SetActiveEx(true);
                xueliuRewardText.text = GameCommon.ConvertLongNum2DisplayStr(GoFastContrlMgr.Instance.curJackpot);
            }
        }

        public void HideRefreshEff()
        {
            if (GoFastContrlMgr.Instance.curMatchType == "juesheng")
            {
                jueshengRoot.transform.Find("jinbixijie_01_h").gameObject.SetActiveEx(false);
            }
            else if (GoFastContrlMgr.Instance.curMatchType == "xueliu")
            {
                xueliuRoot.transform.Find("jinbixijie_01_h").gameObject.SetActiveEx(false);
            }
        }
        


        /// <summary>
        /// Hides the decoration red point on every call; nothing here turns it on.
        /// </summary>
        public void Updateredpoint()
        {
            _boxDecoration_redpoint.SetActive(false);
        }

        public void UpdateMenuredpoint()
        {
            _boxMenu_redpoint.SetActive(false);
        }

        /// <summary>
        /// A privilegeLevel of 0 or more opens the VIP view. A negative level opens the regular
        /// view and records an analytics event. The click sound plays in both cases.
        /// </summary>
        private void OpenMianshu()
        {
            if (MianshuMgr.Instance.mianshuInfo.mianshu.privilegeLevel >= 0)
            {
                DDZUIMgr.Instance.OpenWindow<UIMianshuVipView>();
            }
            else
            {
                DDZUIMgr.Instance.OpenWindow<UIMianshuView>();
                GAManager.Instance.track("GameWinPopMianShu");
            }
            SoundMgr.Instance.PlayVoice("btn_click_positive");
        }

        #endregion
    }
}
