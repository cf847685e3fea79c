/*
 * Shows the result screen of an endgame challenge once a hand ends, in either its win or its fail
 * layout. On each enable, ShowResultInfo reads the outcome, play time and play count from
 * DDZCanjuTableTools and the level state from DDZCanjuMgr. It then switches the backgrounds,
 * effects and button groups, places the texts, spawns reward nodes and sends analytics. The button
 * handlers share the result, retry, go to the next level or return to level select. After a win,
 * continue and back move CurSelLevel forward at most once per enable, guarded by addLevel, and
 * keep CurLevelId at least as high as the selection.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using EvmeTia;
using System.Linq;

namespace DDZ.UI
{
    /// <summary>
    /// 残局挑战 游戏结算界面
    /// </summary>
    public class DDZCanjuJiesuan : UIBaseView
    {
        private Text textLevel;
        private Text textSurpass;
        private Text textPlaytime;
        private Text textPlayCount;

        private GameObject infoBgWin;
        private GameObject infoBgFail;

        private GameObject btnsWin;
        private GameObject btnsFail;

        private Button btnShare;
        private Button btnContinue;

        private Button btnAskHelp;
        private Button btnPlayAgain;
        private GameObject winAnimObj;
        private GameObject failAnimObj;

        private Button btnExit;

        private Transform _rewardParent;
        private DDZCanjuRewardNode _rewardPrefab;
        /// <summary>
        /// Set to 1 for a link share or 2 for an image share, then copied to CJShareMgr before the
        /// share call.
        /// </summary>
        private int shareType;
        /// <summary>
        /// Win percentile already scaled to 0–100, cached by ShowResultInfo so that ShareUrl sends
        /// the same number the screen shows.
        /// </summary>
        private float surpassV;
        /// <summary>
        /// True once this result has moved CurSelLevel forward, so repeated continue or back clicks
        /// never skip a level; OnEnable clears it.
        /// </summary>
        private bool addLevel = false;
        /// <summary>
        /// Design-time position of textLevel, captured on first use so the fail layout's downward
        /// shift always starts from the same base.
        /// </summary>
        private Vector3? textLevelOriPos;

        private GameObject _failBtnHeartReduceObj;
        private GameObject _failBtnHeartTotalObj;
        private GameObject _failBtnRetryTipObj;

        private Text _failBtnHeartTotalCountText;
        private Text _reduceCountText;
        /// <summary>
        /// Blocks repeated retry requests; it is cleared by initView and by the ResetStartBtn
        /// event.
        /// </summary>
        private bool isClickPlayAgain;

        /// <summary>
        /// Looks up children by name, so renaming a node in the prefab makes the chained
        /// GetComponent throw here. It also wires the buttons, starts the result audio and runs
        /// share-show tracking once per initView rather than once per enable.
        /// </summary>
        public override void initView()
        {
            base.initView();
            textLevel = UITools.GetChild("textLevel", transform).GetComponent<Text>();
            textSurpass = UITools.GetChild("textSurpass", transform).GetComponent<Text>();
            textPlaytime = UITools.GetChild("text_play_time", transform).GetComponent<Text>();
            textPlayCount = UITools.GetChild("text_play_count", transform).GetComponent<Text>();
            infoBgWin = UITools.GetChild("img_info_bg_win", transform).gameObject;
            infoBgFail = UITools.GetChild("img_info_bg_fail", transform).gameObject;
            btnsWin = UITools.GetChild("BtnsWin", transform).gameObject;
            btnsFail = UITools.GetChild("BtnsFail", transform).gameObject;
            btnShare = btnsWin.transform.Find("btn_share").GetComponent<Button>();
            btnContinue = btnsWin.transform.Find("btn_continue").GetComponent<Button>();
            btnAskHelp = btnsFail.transform.Find("btn_ask_help").GetComponent<Button>();
            btnPlayAgain = btnsFail.transform.Find("btn_play_again").GetComponent<Button>();
            winAnimObj = UITools.GetChild("VictoryComponent", transform).gameObject;
            failAnimObj = UITools.GetChild("FailComponent", transform).gameObject;
            btnExit = UITools.GetChild("btn_back", transform).GetComponent<Button>();
            // The "item" child is only a template; ShowRewards clones it under _rewardParent once
            // for each reward.
            _rewardPrefab = transform.Find("item").GetComponent<DDZCanjuRewardNode>();
            _rewardParent = transform.Find("ContentRoot/jiesuanShow/reward");

            // The heart-cost, heart-total and retry-tip objects all sit inside the retry button,
            // and ShowResultInfo switches between them.
            _failBtnHeartReduceObj = btnPlayAgain.transform.Find("heart").gameObject;
            _failBtnHeartTotalObj = btnPlayAgain.transform.Find("log").gameObject;
            _failBtnRetryTipObj = btnPlayAgain.transform.Find("tip").gameObject;
            _failBtnHeartTotalCountText = _failBtnHeartTotalObj.transform.Find("text").GetComponent<Text>();
            _reduceCountText = _failBtnHeartReduceObj.transform.Find("text").GetComponent<Text>();

            RegsiterButtonsEvent();
            SoundMgr.Instance.MuteBGInTime(6f);
            SoundMgr.Instance.PlayBGAudio("bgm_table", false,true);
            // Plays the victory or failure voice from the same IsWin flag that ShowResultInfo
            // later uses for the layout.
            SoundMgr.Instance.PlayVoice(DDZCanjuTableTools.IsWin ? "victory" : "failure");

            if (IsShareBtnsShow())
            {
                GAHelper.Instance.TrackShareShow(GAHelper.GAEventName.cjendgameshare.ToString());
            }

            isClickPlayAgain = false;
        }

        protected override void OnEnable()
        {
            // Each showing of the screen may advance the level once more, so the guard is reset
            // before the result is drawn.
            addLevel = false;
            ShowResultInfo();
            DDZCanjuMgr.Instance.SendReqLevelsInfo(false);
            // Registered on enable and removed in OnDisable, so a hidden window neither redraws
            // nor clears the retry guard.
            EventCenter.Instance.Register(DDZCanjuEventName.ResetStartBtn, ResetStartBtn);
            EventCenter.Instance.Register(DDZWindowEventName.CJUpdateRewards, ShowResultInfo);
        }

        protected override void OnDisable()
        {
            EventCenter.Instance.Unregister(DDZCanjuEventName.ResetStartBtn, ResetStartBtn);
            EventCenter.Instance.Unregister(DDZWindowEventName.CJUpdateRewards, ShowResultInfo);

        }

        private void ResetStartBtn()
        {
            isClickPlayAgain = false;
        }
        bool IsShareBtnsShow()
        {
            // Share buttons appear only when a share picture is configured (non-empty) and
            // IsWXAppInstalled reports true; both registration and tracking use this test.
            return !string.IsNullOrEmpty(LobbyMgr.Instance.sharepic)&&LORSANEXManager.Instance.IsWXAppInstalled();
        }

        private void RegsiterButtonsEvent()
        {
            btnShare.onClick.AddListener(ShareUrl);
            btnAskHelp.onClick.AddListener(ShareImage);
            btnContinue.onClick.AddListener(GameContinue);
            btnPlayAgain.onClick.AddListener(PlayAgain);
            btnExit.onClick.AddListener(BackToLevelSelect);

            // Both share paths are hidden together, the win screen's share and the fail screen's
            // ask-help.
            if (!IsShareBtnsShow())
            {
                btnShare.gameObject.SetActive(false);
                btnAskHelp.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 显示胜利/失败的内容
        /// </summary>
        private void ShowResultInfo()
        {
            //特效
            winAnimObj.SetActive(DDZCanjuTableTools.IsWin);
            failAnimObj.SetActive(!DDZCanjuTableTools.IsWin);
            // Restoring the cached position first keeps the fail shift from stacking: with an
            // original y of 100, every fail redraw shows y 85 instead of 85, then 70.
            if (textLevelOriPos == null) textLevelOriPos = textLevel.transform.localPosition;
            textLevel.transform.localPosition = textLevelOriPos.Value;
            
            //底图、按钮
            infoBgWin.SetActive(DDZCanjuTableTools.IsWin);
            infoBgFail.SetActive(!DDZCanjuTableTools.IsWin);
            
            // True when the selected level is below the progress level, i.e. a level already
            // passed: e.g. selected 3 with progress 5 shows the retry tip and hides the heart cost
            // and total.
            bool isFirstRetry = MonoSingleton<DDZCanjuMgr>.Instance.CurSelLevel<
                                MonoSingleton<DDZCanjuMgr>.Instance.CurLevelId;
            _failBtnHeartReduceObj.SetActive(!isFirstRetry);
            _failBtnRetryTipObj.SetActive(isFirstRetry);
            _failBtnHeartTotalObj.SetActive(!isFirstRetry);
            
            _failBtnHeartTotalCountText.text =
                $"当前体力：{MonoSingleton<DDZCanjuMgr>.Instance.HeartCount}颗";
            // Shows the heart cost from the level start info as a negative, e.g. hpCost 2 gives
            // "-2".
            _reduceCountText.text = "-"+MonoSingleton<DDZCanjuMgr>.Instance
                .LevelStartInfo.hpCost.ToString();
            
            

            string playTime = DDZCanjuTableTools.PlayTime.ToString() + "秒";
            // Only times strictly above 60 switch to minutes: 60 stays "60秒", while 125 gives min
            // 2, sec 5 and "2分05秒" because of the D2 padding.
            if (DDZCanjuTableTools.PlayTime > 60)
            {
                int min = DDZCanjuTableTools.PlayTime / 60;
                int sec = DDZCanjuTableTools.PlayTime % 60;
                playTime = string.Format("{0}分{1:D2}秒", min, sec);
            }

            if (DDZCanjuTableTools.IsWin)
            {
                textLevel.text = string.Format("第 <color=#EB6C36>{0}</color> 关", MonoSingleton<DDZCanjuMgr>.Instance.CurSelLevel);
                // Surpass is a fraction, so 0.8734 becomes 87.34 and is shown with two decimals.
                surpassV = DDZCanjuTableTools.Surpass * 100f;
                textSurpass.text = string.Format("您已超越<color=#DE3A23>{0:f2}%</color>的玩家", surpassV);
                textSurpass.gameObject.SetActive(true);

                // Aligns the text row with the active background's y, keeps its own x and forces z
                // to 0.
                textPlaytime.transform.localPosition = new Vector3(textPlaytime.transform.localPosition.x, infoBgWin.transform.localPosition.y, 0);
                textPlaytime.text = string.Format("<color=#943E16>挑战用时：</color><color=#FA6022>{0}</color>", playTime);

                textPlayCount.transform.localPosition = new Vector3(textPlayCount.transform.localPosition.x, infoBgWin.transform.localPosition.y, 0);
                textPlayCount.text = string.Format("<color=#943E16>挑战次数：</color><color=#FA6022>{0} 次</color>", DDZCanjuTableTools.PlayCount);

                GAHelper.Instance.GANewCanjuWindowShow("successwindow");
                GAHelper.Instance.GANewCanjuLevelAction("newCanjuLevelSuccess");
            }
            else
            {
                textLevel.text = string.Format("第 <color=#4978BE>{0}</color> 关", MonoSingleton<DDZCanjuMgr>.Instance.CurSelLevel);
                Vector3 scale = textLevel.transform.localPosition;
                // Building the vector from only x and y also sets z to 0.
                textLevel.transform.localPosition = new Vector3(scale.x, scale.y-15);
                textSurpass.gameObject.SetActive(false);

                textPlaytime.transform.localPosition = new Vector3(textPlaytime.transform.localPosition.x, infoBgFail.transform.localPosition.y, 0);
                textPlaytime.text = string.Format("<color=#000000>挑战用时：</color><color=#2D78E6>{0}</color>", playTime);

                textPlayCount.transform.localPosition = new Vector3(textPlayCount.transform.localPosition.x, infoBgFail.transform.localPosition.y, 0);
                textPlayCount.text = string.Format("<color=#000000>挑战次数：</color><color=#2D78E6>{0} 次</color>", DDZCanjuTableTools.PlayCount);

                GAHelper.Instance.GANewCanjuWindowShow("failwindow");
                GAHelper.Instance.GANewCanjuLevelAction("newCanjuLevelFail");
            }

            btnsWin.SetActive(DDZCanjuTableTools.IsWin);
            btnsFail.SetActive(!DDZCanjuTableTools.IsWin);
            
            // Runs on every redraw, including the CJUpdateRewards event, and spawns a fresh node
            // for each reward each time.
            ShowRewards();

            // 残局游戏阶段埋点： 结果界面展示/触发
            string[] dimension = { "product", "battling", "coreplay", "end_game", "result" ,DDZCanjuTableTools.IsWin? "win":"fail"};
            // The last dimension records the outcome, so one event name serves both win and fail.
            GAManager.Instance.track(GAManager.EventType.game, "finishGame", dimension);

            // 统计当前关卡使用的牌的情况
            GAHelper.Instance.GANewCanjuOutCardList();
        }

        private void ShareUrl()
        {
            shareType = 1;
            CJShareMgr.Instance.shareType = shareType;
            GAHelper.Instance.TrackShareClick(shareType);
            SoundMgr.Instance.PlayVoice("effect_btn_click");
            // Passes the cached percentile, which stays at its default of 0 if no win has been
            // drawn since the view was created.
            CJShareMgr.Instance.ShareUrl(surpassV);
            string windowName = DDZCanjuTableTools.IsWin?"successwindow":"failwindow";
            GAHelper.Instance.GANewCanjuBtnClick(windowName ,"share",string.Empty);
        }

        private void ShareImage()
        {
            shareType = 2;
            CJShareMgr.Instance.shareType = shareType;
            GAHelper.Instance.TrackShareClick(shareType);
            SoundMgr.Instance.PlayVoice("effect_btn_click");

            // Shares the starting hands of both sides captured by DDZCanjuTableTools.
            CJShareMgr.Instance.ShareImage(DDZCanjuTableTools.farmerOriCards, DDZCanjuTableTools.landlordOriCards);
            string windowName = DDZCanjuTableTools.IsWin?"successwindow":"failwindow";
            GAHelper.Instance.GANewCanjuBtnClick(windowName ,"share",string.Empty);
        }

        private void GameContinue()
        {
            SoundMgr.Instance.PlayVoice("effect_btn_click");
            // On the last level there is no next one: the windows close, progress is set past the
            // end and level select opens.
            if(MonoSingleton<DDZCanjuMgr>.Instance.CurSelLevel == MonoSingleton<DDZCanjuMgr>.Instance.MaxLevelNum)
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UICanjuJiesuan>(true);
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITableCanju>();
                // E.g. with MaxLevelNum 50, CurLevelId becomes 51 while the selection stays 50.
                MonoSingleton<DDZCanjuMgr>.Instance.CurLevelId = MonoSingleton<DDZCanjuMgr>.Instance.MaxLevelNum + 1;
                MonoSingleton<DDZCanjuMgr>.Instance.OpenLevelSelectWindow(true);
                return;

            }
            // Advancing only once means a second click re-requests the same next level instead of
            // skipping one: selected 4 with progress 4 becomes selected 5 with progress max(4, 5)
            // = 5.
            if (!addLevel)
            {
                MonoSingleton<DDZCanjuMgr>.Instance.CurSelLevel += 1;
                MonoSingleton<DDZCanjuMgr>.Instance.CurLevelId = Mathf.Max(MonoSingleton<DDZCanjuMgr>.Instance.CurLevelId ,
                    MonoSingleton<DDZCanjuMgr>.Instance.CurSelLevel);
                addLevel = true;
            }
            // The start info for the newly selected level is requested on every click, even when
            // addLevel kept the level unchanged.
            MonoSingleton<DDZCanjuMgr>.Instance.SendReqLevelStartInfo(MonoSingleton<DDZCanjuMgr>.Instance.CurSelLevel);
            string windowName = DDZCanjuTableTools.IsWin?"successwindow":"failwindow";
            GAHelper.Instance.GANewCanjuBtnClick(windowName, "next",string.Empty);
        }

        private void PlayAgain()
        {
            // Ignores clicks while a start request is pending; the guard is set only after the
            // request and the tracking calls.
            if (isClickPlayAgain)
                return;
            SoundMgr.Instance.PlayVoice("effect_btn_click");
            MonoSingleton<DDZCanjuMgr>.Instance.HeartWindowOpenReason = "failwindow";
            // Sets the heart-window reason first, so any heart prompt the start request triggers
            // is attributed to the fail window.
            MonoSingleton<DDZCanjuMgr>.Instance.SendReqStartGame();
            string windowName = DDZCanjuTableTools.IsWin?"successwindow":"failwindow";
            GAHelper.Instance.GANewCanjuBtnClick(windowName, "retry",string.Empty);
            isClickPlayAgain = true;

        }

        private void BackToLevelSelect()
        {
            // Only an unadvanced win moves progress, so backing out after continue does not
            // advance a second time.
            if (DDZCanjuTableTools.IsWin && !addLevel)
            {
                // On the last level, progress is pushed one past MaxLevelNum and the selection
                // stays on that level, matching the path in GameContinue.
                if (MonoSingleton<DDZCanjuMgr>.Instance.CurSelLevel ==
                    MonoSingleton<DDZCanjuMgr>.Instance.MaxLevelNum)
                {
                    MonoSingleton<DDZCanjuMgr>.Instance.CurLevelId = MonoSingleton<DDZCanjuMgr>.Instance.MaxLevelNum + 1;
                }
                else
                {
                    MonoSingleton<DDZCanjuMgr>.Instance.CurSelLevel += 1;
                }
                MonoSingleton<DDZCanjuMgr>.Instance.CurLevelId = Mathf.Max(MonoSingleton<DDZCanjuMgr>.Instance.CurLevelId ,
                    MonoSingleton<DDZCanjuMgr>.Instance.CurSelLevel);
            }
            // Leaves through the shared table helper rather than closing this window itself.
            DDZCanjuTableTools.BackToLevelSelectWindow();
            string windowName = DDZCanjuTableTools.IsWin?"successwindow":"failwindow";
            GAHelper.Instance.GANewCanjuBtnClick(windowName, "back",string.Empty);
        }

        private void BackToGame()
        {
            SoundMgr.Instance.PlayVoice("effect_btn_close");
            // Raises progress by one only when it does not already lead the selection: selected 7
            // with progress 7 gives 8, while progress 9 stays 9.
            if (DDZCanjuTableTools.IsWin && MonoSingleton<DDZCanjuMgr>.Instance.CurLevelId <= MonoSingleton<DDZCanjuMgr>.Instance.CurSelLevel)
            {
                MonoSingleton<DDZCanjuMgr>.Instance.CurLevelId += 1;
            }
            // Resumes the table's main rhythm before this window closes.
            EventCenter.Instance.SendEvent(DDZCanjuEventName.EnableMainRhythm);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZCanjuJiesuan>();
        }

        /// <summary>
        /// Rewards show only for a win on a level that progress does not already lead.
        /// </summary>
        private void ShowRewards()
        {
            //躺赢不发奖
            if (MonoSingleton<DDZCanjuMgr>.Instance.CurSelLevel < MonoSingleton<DDZCanjuMgr>.Instance.CurLevelId
                || !DDZCanjuTableTools.IsWin)
            {
                _rewardParent.gameObject.SetActive(false);
                // Rebuilding the parent layout now lets the hidden reward row's space collapse in
                // the same frame.
                LayoutRebuilder.ForceRebuildLayoutImmediate(_rewardParent.parent.GetComponent<RectTransform>());
                return;
            }
            // A null or empty reward list leaves the row visible but with no nodes, and the layout
            // is still rebuilt.
            var rewardData = MonoSingleton<DDZCanjuMgr>.Instance.LevelStartInfo.rewards;
            if (rewardData != null && rewardData.Count > 0)
            {
                foreach (var rewardInfo in rewardData)
                {
                    // Each clone is parented under _rewardParent, so the row's layout group
                    // positions the nodes.
                    DDZCanjuRewardNode rewardNode = GameObject.Instantiate(_rewardPrefab, _rewardParent);
                    rewardNode.SetShow(rewardInfo, false);
                }

            }
            LayoutRebuilder.ForceRebuildLayoutImmediate(_rewardParent.parent.GetComponent<RectTransform>());
        }
    }
}
