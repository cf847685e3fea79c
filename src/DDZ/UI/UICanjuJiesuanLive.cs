/*
 * Shows the result screen for the live endgame mode. Win or loss, time, count and hands come from
 * CanjuLiveTableTools, and the level comes from Singleton<CanjuLiveMgr>.CurPlayLevel. The setup in
 * initView and the refresh in OnEnable work as in the regular endgame result view. This view has
 * no surpass text or info backgrounds. Continue and replay close this window first and then call
 * CanjuLiveTableTools.ReplayLevel. Going back hands control straight to
 * CanjuLiveTableTools.BackToLevelSelectWindow and changes no progress here.
 */
using UnityEngine;
using UnityEngine.UI;
using DDZ.UI;
using DDZ;
using EvmeTia;
using LitJson;

namespace DDZ.UI
{
    public class UICanjuJiesuanLive : UIBaseView
    {
        Text textLevel;
        /// <summary>
        /// Holds the title's first local position so the loss shift starts from the same base on
        /// every display.
        /// </summary>
        Vector3? textLevelOriPos;
        Text textPlaytime;
        Text textPlayCount;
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
        
        int shareType;
        /// <summary>
        /// Set from Surpass in the win branch but never shown on screen; only ShareUrl uses it.
        /// </summary>
        float surpassV;
        public override void initView()
        {
            base.initView();
            textLevel = UITools.GetChild("textLevel", this.transform).GetComponent<Text>();
            textPlaytime = UITools.GetChild("text_play_time", this.transform).GetComponent<Text>();
            textPlayCount = UITools.GetChild("text_play_count", this.transform).GetComponent<Text>();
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
            // Result audio plays once per initView, not on every enable.
            SoundMgr.Instance.MuteBGInTime(6f);
            SoundMgr.Instance.PlayBGAudio("bgm_table",false,true);
            SoundMgr.Instance.PlayVoice(CanjuLiveTableTools.IsWin ? "victory" : "failure");
            if(IsShareBtnsShow())
            {
                MonoSingleton<GAHelper>.Instance.TrackShareShow(GAHelper.GAEventName.cjendgameshare.ToString());
            }
        }
        
        protected override void OnEnable()
        {
            // Refreshes from CanjuLiveTableTools each time the view becomes active.
            ShowResultInfo();
        }

        bool IsShareBtnsShow()
        {
            // True only when LobbyMgr has a non-empty sharepic and IsWXAppInstalled returns true.
            return !string.IsNullOrEmpty(MonoSingleton<LobbyMgr>.Instance.sharepic) && MonoSingleton<LORSANEXManager>.Instance.IsWXAppInstalled();
        }

        void RegsiterButtonsEvent()
        {
            btnShare.onClick.AddListener(ShareUrl);
            btnAskHelp.onClick.AddListener(ShareImage);
            btnContinue.onClick.AddListener(GameContinue);
            btnPlayAgain.onClick.AddListener(PlayAgain);
            btnExit.onClick.AddListener(BackToLevelSelect);
            // Only the share buttons are hidden; continue and play-again remain.
            if(!IsShareBtnsShow())
            {
                btnShare.gameObject.SetActive(false);
                btnAskHelp.gameObject.SetActive(false);
            }

        }

        //增加页面数据显示
        void ShowResultInfo()
        {
            winAnimObj.SetActive(CanjuLiveTableTools.IsWin);
            failAnimObj.SetActive(!CanjuLiveTableTools.IsWin);
            // Captured on the first display and restored every time, so the loss shift below does
            // not accumulate.
            if (textLevelOriPos == null) textLevelOriPos = textLevel.transform.localPosition;
            textLevel.transform.localPosition = textLevelOriPos.Value;
            //关卡时长
            string timeInfo = CanjuLiveTableTools.PlayTime.ToString() + "秒";
            // 45 stays "45秒", and 130 gives 2 minutes and 10 seconds as "2分10秒".
            if(CanjuLiveTableTools.PlayTime > 60)
            {
                int min = CanjuLiveTableTools.PlayTime / 60;
                int sec = CanjuLiveTableTools.PlayTime % 60;
                timeInfo = $"{min}分{sec.ToString("D2")}秒";
            }
            if(CanjuLiveTableTools.IsWin)
            {
                //赢
                textLevel.text = $"第 <color=#EB6C36>{Singleton<CanjuLiveMgr>.Instance.CurPlayLevel}</color> 关";
                // Scaled for ShareUrl only; for example, 0.5 is stored as 50.
                surpassV = CanjuLiveTableTools.Surpass * 100f;
                textPlaytime.text = $"<color=#943E16>挑战用时：</color><color=#FA6022>{timeInfo}</color>";
                textPlayCount.text = $"<color=#943E16>挑战次数：</color><color=#FA6022>{CanjuLiveTableTools.PlayCount} 次</color>";
            }
            else
            {
                //输
                textLevel.text = $"第 <color=#4978BE>{Singleton<CanjuLiveMgr>.Instance.CurPlayLevel}</color> 关";
                // The new Vector3 takes z as 0.
                var pos = textLevel.transform.localPosition;
                // The title moves down 15 units relative to its original position.
                textLevel.transform.localPosition = new Vector3(pos.x,pos.y - 15f);
                textPlaytime.text = $"<color=#000000>挑战用时：</color><color=#2D78E6>{timeInfo}</color>";
                textPlayCount.text = $"<color=#000000>挑战次数：</color><color=#2D78E6>{CanjuLiveTableTools.PlayCount} 次</color>";
            }
            btnsWin.SetActive(CanjuLiveTableTools.IsWin);
            btnsFail.SetActive(!CanjuLiveTableTools.IsWin);
            
            // A separate mode string and log value keep live results apart from the regular
            // endgame's "end_game".
            MonoSingleton<TableManager>.Instance.CurPlayMode = "end_game_live";
            string[] logParam = { "product", "battling", "coreplay", "end_game_live", "result", 
                CanjuLiveTableTools.IsWin ? "win" :"fail"};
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
            MonoSingleton<CJShareMgr>.Instance.ShareUrl(surpassV);
        }

        private void ShareImage()
        {
            //分享图片
            shareType = 2;
            MonoSingleton<CJShareMgr>.Instance.shareType = shareType;
            MonoSingleton<GAHelper>.Instance.TrackShareClick(shareType);
            SoundMgr.Instance.PlayVoice("effect_btn_click");
            // Shares the player and robot hands kept by CanjuLiveTableTools.
            MonoSingleton<CJShareMgr>.Instance.ShareImage(CanjuLiveTableTools.playerOriCards, CanjuLiveTableTools.robotOriCards);
        }

        private void GameContinue()
        {
            SoundMgr.Instance.PlayVoice("effect_btn_click");
            // The result window is closed before the branch, so both paths leave it closed.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UICanjuJiesuanLive>(true);
            //如果是最后一关，取最大值
            if (Singleton<CanjuLiveMgr>.Instance.CurPlayLevel == Singleton<CanjuLiveMgr>.Instance.MaxLevelNum)
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITableCanjuLive>(true);
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICanjuLiveLevelSelView>();
                return;
            }
            //设置并尝试刷新进度
            Singleton<CanjuLiveMgr>.Instance.CurPlayLevel++;
            //发送请求
            CanjuLiveTableTools.ReplayLevel();
        }

        private void PlayAgain()
        {
            SoundMgr.Instance.PlayVoice("effect_btn_click");
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UICanjuJiesuanLive>(true);
            // CurPlayLevel is unchanged, so the same level is replayed.
            CanjuLiveTableTools.ReplayLevel();
        }

        //返回关卡选择界面
        private void BackToLevelSelect()
        {
            // No progress is updated here, unlike the regular endgame view.
            CanjuLiveTableTools.BackToLevelSelectWindow();
        }

        //回到动画界面，继续等待操作
        private void BackToGame()
        {
            // Unlike the regular endgame view, this changes no level progress before broadcasting
            // BACK_TO_GAME and closing.
            SoundMgr.Instance.PlayVoice("effect_btn_close");
           
            EventCenter.Instance.SendEvent(ENUM_SSS_EVENT.BACK_TO_GAME);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UICanjuJiesuanLive>(true);
        }
    }
}
