/*
 * Shows the result screen after an endgame puzzle level. Win or loss, play time, attempt count and
 * surpass ratio come from CanjuTableTools, and the level number comes from CanjuMgr. initView
 * looks up the child widgets, wires the buttons and plays the result audio. OnEnable refills the
 * texts and switches between the win and fail widgets each time the view is shown. The continue,
 * replay and back handlers change CanjuMgr's selected level (CurSelLevel) and progress value
 * (CurLevelId) before they request a game or go back to level selection.
 */
using UnityEngine;
using UnityEngine.UI;
using DDZ.UI;
using CardGame;
using DDZ;
using EvmeTia;
using LitJson;

namespace DDZ.UI
{
    public class UICanjuJiesuan : UIBaseView
    {
        Text textLevel;
        /// <summary>
        /// Nullable so the title's first local position can be captured once and restored on every
        /// display; without it the 15-unit loss shift would pile up each time the view is enabled
        /// again.
        /// </summary>
        Vector3? textLevelOriPos;

        Text textSurpass;
        Text textPlaytime;
        Text textPlayCount;
        GameObject infoBgWin;
        GameObject infoBgFail;
        //胜利按钮
        GameObject btnsWin;
        //失败按钮
        GameObject btnsFail;
        Button btnShare;
        Button btnContinue;
        Button btnAskHelp;
        Button btnPlayAgain;
        GameObject winAnimObj;
        GameObject failAnimObj;
        Button btnExit;
        
        /// <summary>
        /// 1 for a URL share and 2 for an image share; copied into CJShareMgr before each share
        /// call.
        /// </summary>
        int shareType;
        /// <summary>
        /// Surpass ratio scaled to a percentage. Only the win branch of ShowResultInfo sets it, and
        /// ShareUrl passes whatever value was stored last.
        /// </summary>
        float surpassV;
        public override void initView()
        {
            // The sound calls below run in initView rather than OnEnable, so showing the view
            // again does not replay the victory or failure voice.
            base.initView();
            textLevel = UITools.GetChild("textLevel", this.transform).GetComponent<Text>();
            textSurpass = UITools.GetChild("textSurpass", this.transform).GetComponent<Text>();
            textPlaytime = UITools.GetChild("text_play_time", this.transform).GetComponent<Text>();
            textPlayCount = UITools.GetChild("text_play_count", this.transform).GetComponent<Text>();
            infoBgWin = UITools.GetChild("img_info_bg_win", this.transform).gameObject;
            infoBgFail = UITools.GetChild("img_info_bg_fail", this.transform).gameObject;
            //胜利按钮
            btnsWin = UITools.GetChild("BtnsWin", this.transform).gameObject;
            //失败按钮
            btnsFail = UITools.GetChild("BtnsFail", this.transform).gameObject;
            //设置 胜利按钮
            btnShare = btnsWin.transform.Find("btn_share").GetComponent<Button>();
            btnContinue = btnsWin.transform.Find("btn_continue").GetComponent<Button>();
            //设置 失败按钮
            btnAskHelp = btnsFail.transform.Find("btn_ask_help").GetComponent<Button>();
            btnPlayAgain = btnsFail.transform.Find("btn_play_again").GetComponent<Button>();
            winAnimObj = UITools.GetChild("VictoryComponent", transform).gameObject;
            failAnimObj = UITools.GetChild("FailComponent",transform).gameObject;
            btnExit = UITools.GetChild("btn_back",transform).GetComponent<Button>();
            RegsiterButtonsEvent();
            SoundMgr.Instance.MuteBGInTime(6f);
            SoundMgr.Instance.PlayBGAudio("bgm_table",false,true);
            SoundMgr.Instance.PlayVoice(CanjuTableTools.IsWin ? "victory" : "failure");
            // Uses the same check that hides the share buttons in RegsiterButtonsEvent, so the
            // share-show event is tracked only when those buttons remain visible.
            if(IsShareBtnsShow())
            {
                MonoSingleton<GAHelper>.Instance.TrackShareShow(GAHelper.GAEventName.cjendgameshare.ToString());
            }
        }
        
        protected override void OnEnable()
        {
            // Reads CanjuTableTools each time the view becomes active, so it shows the latest
            // result rather than values captured in initView.
            ShowResultInfo();
        }

        bool IsShareBtnsShow()
        {
            // Both conditions must hold: LobbyMgr must have a non-empty sharepic and
            // IsWXAppInstalled must return true.
            return !string.IsNullOrEmpty(MonoSingleton<LobbyMgr>.Instance.sharepic) && MonoSingleton<LORSANEXManager>.Instance.IsWXAppInstalled();
        }

        void RegsiterButtonsEvent()
        {
            btnShare.onClick.AddListener(ShareUrl);
            btnAskHelp.onClick.AddListener(ShareImage);
            btnContinue.onClick.AddListener(GameContinue);
            btnPlayAgain.onClick.AddListener(PlayAgain);
            btnExit.onClick.AddListener(BackToLevelSelect);
            // Only the two share buttons are hidden; continue and play-again stay available either
            // way.
            if(!IsShareBtnsShow())
            {
                btnShare.gameObject.SetActive(false);
                btnAskHelp.gameObject.SetActive(false);
            }

        }
         
        void ShowResultInfo()//增加页面数据显示
        {
            winAnimObj.SetActive(CanjuTableTools.IsWin);
            failAnimObj.SetActive(!CanjuTableTools.IsWin);
            infoBgWin.SetActive(CanjuTableTools.IsWin);
            infoBgFail.SetActive(!CanjuTableTools.IsWin);
            // The position is captured on the first display and reset on every display, so the
            // loss branch always shifts from the same base.
            if (textLevelOriPos == null) textLevelOriPos = textLevel.transform.localPosition;
            textLevel.transform.localPosition = textLevelOriPos.Value;
            //关卡时长
            string timeInfo = CanjuTableTools.PlayTime.ToString() + "秒";
            // A time of exactly 60 is not over 60 and stays "60秒". A time of 125 gives min 2 and
            // sec 5, and "D2" pads the seconds to "2分05秒".
            if(CanjuTableTools.PlayTime > 60)
            {
                int min = CanjuTableTools.PlayTime / 60;
                int sec = CanjuTableTools.PlayTime % 60;
                timeInfo = $"{min}分{sec.ToString("D2")}秒";
            }
            if(CanjuTableTools.IsWin)
            {
                //赢
                textLevel.text = $"第 <color=#EB6C36>{MonoSingleton<CanjuMgr>.Instance.CurSelLevel}</color> 关";
                
                // Surpass is scaled by 100 and formatted with two decimals, so 0.8734 becomes
                // 87.34 and shows as "87.34%".
                surpassV = CanjuTableTools.Surpass * 100f;
                textSurpass.text = $"您已超越<color=#DE3A23>{surpassV.ToString("f2")}%</color>的玩家";
                textSurpass.gameObject.SetActive(true);
                // The time and count rows keep their own x but take the y of the active info
                // background.
                textPlaytime.transform.localPosition = new Vector3(textPlaytime.transform.localPosition.x,infoBgWin.transform.localPosition.y,0);
                textPlaytime.text = $"<color=#943E16>挑战用时：</color><color=#FA6022>{timeInfo}</color>";
                textPlayCount.transform.localPosition = new Vector3(textPlayCount.transform.localPosition.x,infoBgWin.transform.localPosition.y,0);
                textPlayCount.text = $"<color=#943E16>挑战次数：</color><color=#FA6022>{CanjuTableTools.PlayCount} 次</color>";
            }
            else
            {
                //输
                textLevel.text = $"第 <color=#4978BE>{MonoSingleton<CanjuMgr>.Instance.CurSelLevel}</color> 关";
                // The two-argument Vector3 constructor sets z to 0.
                var pos = textLevel.transform.localPosition;
                // This shifts the level title down by 15 units from its first position on a loss.
                textLevel.transform.localPosition = new Vector3(pos.x,pos.y - 15f);
                textSurpass.gameObject.SetActive(false);
                textPlaytime.transform.localPosition = new Vector3(textPlaytime.transform.localPosition.x,infoBgFail.transform.localPosition.y,0);
                textPlaytime.text = $"<color=#000000>挑战用时：</color><color=#2D78E6>{timeInfo}</color>";
                textPlayCount.transform.localPosition = new Vector3(textPlayCount.transform.localPosition.x,infoBgFail.transform.localPosition.y,0);
                textPlayCount.text = $"<color=#000000>挑战次数：</color><color=#2D78E6>{CanjuTableTools.PlayCount} 次</color>";
            }
            btnsWin.SetActive(CanjuTableTools.IsWin);
            btnsFail.SetActive(!CanjuTableTools.IsWin);
            
            // Runs from OnEnable, so the play mode is set and a finishGame event is logged each
            // time the result is shown.
            MonoSingleton<TableManager>.Instance.CurPlayMode = "end_game";
            string[] logParam = { "product", "battling", "coreplay", "end_game", "result", 
                CanjuTableTools.IsWin ? "win" :"fail"};
            GAManager.Instance.track(GAManager.EventType.game, "finishGame", logParam);
        }

        //分享链接
        private void ShareUrl()
        {
            //分享URL
            shareType = 1;
            MonoSingleton<CJShareMgr>.Instance.shareType = shareType;
            MonoSingleton<GAHelper>.Instance.TrackShareClick(shareType);
            SoundMgr.Instance.PlayVoice("effect_btn_click");
            // Sends the surpass percentage stored by the last win display.
            MonoSingleton<CJShareMgr>.Instance.ShareUrl(surpassV);
        }

        private void ShareImage()
        {
            //分享图片
            shareType = 2;
            MonoSingleton<CJShareMgr>.Instance.shareType = shareType;
            MonoSingleton<GAHelper>.Instance.TrackShareClick(shareType);
            SoundMgr.Instance.PlayVoice("effect_btn_click");
            // Shares the farmer and landlord hands kept by CanjuTableTools.
            MonoSingleton<CJShareMgr>.Instance.ShareImage(CanjuTableTools.farmerOriCards, CanjuTableTools.landlordOriCards);
        }

        private void GameContinue()
        {
            SoundMgr.Instance.PlayVoice("effect_btn_click");
            //如果是最后一关，取最大值
            if (MonoSingleton<CanjuMgr>.Instance.CurSelLevel == MonoSingleton<CanjuMgr>.Instance.MaxLevelNum)
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UICanjuJiesuan>(true);
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITableCanju>(true);
                MonoSingleton<CanjuMgr>.Instance.CurLevelId = MonoSingleton<CanjuMgr>.Instance.MaxLevelNum + 1;
                MonoSingleton<CanjuMgr>.Instance.OpenLevelSelectWindow(true);
                return;
            }
                
            //设置并尝试刷新进度
            MonoSingleton<CanjuMgr>.Instance.CurSelLevel++;
            // Progress never goes down. If CurSelLevel goes from 4 to 5 with CurLevelId 3,
            // CurLevelId becomes 5; if CurLevelId is already 9, it stays 9.
            MonoSingleton<CanjuMgr>.Instance.CurLevelId = Mathf.Max(MonoSingleton<CanjuMgr>.Instance.CurLevelId, 
                        MonoSingleton<CanjuMgr>.Instance.CurSelLevel);
            MonoSingleton<CanjuMgr>.Instance.SendReqStartGame();
        }

        private void PlayAgain()
        {
            SoundMgr.Instance.PlayVoice("effect_btn_click");
            // Restarts the same level; CurSelLevel and CurLevelId are left unchanged.
            MonoSingleton<CanjuMgr>.Instance.SendReqStartGame();
        }

        //返回关卡选择界面
        private void BackToLevelSelect()
        {
            // Only a win moves progress. On the last level, CurLevelId becomes MaxLevelNum+1, and
            // the Mathf.Max below keeps it there because CurSelLevel is not incremented.
            if(CanjuTableTools.IsWin)
            {
                if (MonoSingleton<CanjuMgr>.Instance.CurSelLevel == MonoSingleton<CanjuMgr>.Instance.MaxLevelNum)
                {
                    MonoSingleton<CanjuMgr>.Instance.CurLevelId = MonoSingleton<CanjuMgr>.Instance.MaxLevelNum + 1;
                }
                else
                {
                    //设置并尝试刷新进度
                    MonoSingleton<CanjuMgr>.Instance.CurSelLevel++;
                }
                MonoSingleton<CanjuMgr>.Instance.CurLevelId = Mathf.Max(MonoSingleton<CanjuMgr>.Instance.CurLevelId, 
                    MonoSingleton<CanjuMgr>.Instance.CurSelLevel);
            }
            CanjuTableTools.BackToLevelSelectWindow();
        }

        //回到动画界面，继续等待操作
        private void BackToGame()
        {
            // On a win, progress moves by one only if it has not yet passed the current level.
            // With CurSelLevel 5, CurLevelId 5 becomes 6, while 7 stays 7. It then broadcasts
            // BACK_TO_GAME and closes this window.
            SoundMgr.Instance.PlayVoice("effect_btn_close");
            if(CanjuTableTools.IsWin && MonoSingleton<CanjuMgr>.Instance.CurLevelId <= MonoSingleton<CanjuMgr>.Instance.CurSelLevel)
            {
                MonoSingleton<CanjuMgr>.Instance.CurLevelId += 1;
            }
            
            EventCenter.Instance.SendEvent(ENUM_SSS_EVENT.BACK_TO_GAME);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UICanjuJiesuan>(true);
        }
    }
}
