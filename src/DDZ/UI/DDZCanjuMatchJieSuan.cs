/*
 * Shows the win or lose result popup of an endgame match stage and routes the player onward.
 * initView looks up the child widgets by name, wires the buttons, mutes background music for six
 * seconds, starts the table music and plays a victory or failure voice chosen by
 * DDZCanjuMatchTableTools.IsWin. Continue and Play Again both clear
 * DDZCanjuMatchTableTools.IsGameFinished before asking DDZCanjuMatchMgr for the next stage, the
 * finish view or a replay. The select and back buttons both reopen the level select view.
 */
using UnityEngine.UI;
using UnityEngine;
using System;
using DG.Tweening;

namespace DDZ.UI
{
    public class DDZCanjuMatchJieSuan : UIBaseView
    {
        Text textLevel;

        GameObject btnsWin;
        GameObject btnsFail;

        Button btnSelect,btnContinue, btnPlayAgain;

        GameObject winAnimObj, failAnimObj;

        Button btnExit;

        Text _desText;

        public override void initView()
        {
            base.initView();
            textLevel = UITools.GetChild("textLevel", this.transform).GetComponent<Text>();
            _desText = UITools.GetChild("textDes", this.transform).GetComponent<Text>();

            btnsWin = UITools.GetChild("BtnsWin", this.transform).gameObject;
            btnsFail = UITools.GetChild("BtnsFail", this.transform).gameObject;
            // These names are searched only under BtnsWin or BtnsFail, so each button must sit
            // inside its own group in the prefab.
            btnSelect = btnsWin.transform.Find("btn_select").GetComponent<Button>();
            btnContinue = btnsWin.transform.Find("btn_continue").GetComponent<Button>();
            btnPlayAgain = btnsFail.transform.Find("btn_play_again").GetComponent<Button>();
            winAnimObj = UITools.GetChild("VictoryComponent", this.transform).gameObject;
            failAnimObj = UITools.GetChild("FailComponent", this.transform).gameObject;

            btnExit = UITools.GetChild("btn_back", this.transform).GetComponent<Button>();

            // This must come after the lookups above because it dereferences every button field.
            RegsiterButtonsEvent();

            SoundMgr.Instance.MuteBGInTime(6f);
            SoundMgr.Instance.PlayBGAudio("bgm_table", false, true);

            // IsWin is read once while the view is built, so the result has to be stored before
            // this window is created.
            SoundMgr.Instance.PlayVoice(DDZCanjuMatchTableTools.IsWin ? "victory" : "failure", null);
        }

        protected override void OnEnable()
        {
            ShowResultInfo();
        }

        //设置按钮事件
        void RegsiterButtonsEvent()
        {
            btnSelect.onClick.AddListener(BackToLevelSelect);
            btnContinue.onClick.AddListener(GameContinue);
            btnPlayAgain.onClick.AddListener(PlayAgain);

            btnExit.onClick.AddListener(BackToLevelSelect);
        }

        void ShowResultInfo()
        {
        }

        void GameContinue()
        {
            SoundMgr.Instance.PlayVoice("effect_btn_click", null);
            // The finished flag is reset before the window closes, on both the continue and the
            // replay path.
            DDZCanjuMatchTableTools.IsGameFinished = false;
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZCanjuMatchJieSuan>(true, null);

            // Example: with Progress 5 and ProgressMax 5, the match finish view opens and no
            // next-stage request is sent. With Progress 4, the next stage is requested.
            if (DDZCanjuMatchTableTools.Progress >= DDZCanjuMatchTableTools.ProgressMax)
            {
                //直接弹胜利界面
                MonoSingleton<DDZCanjuMatchMgr>.Instance.OpenMatchFinishView(MonoSingleton<DDZCanjuMatchMgr>.Instance.CurMatchType);
                return;
            }

            MonoSingleton<DDZCanjuMatchMgr>.Instance.SendMsgForNextStage();
        }

        void PlayAgain()
        {
            SoundMgr.Instance.PlayVoice("effect_btn_click", null);
            DDZCanjuMatchTableTools.IsGameFinished = false;
            MonoSingleton<DDZCanjuMatchMgr>.Instance.SendMsgForReplay();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZCanjuMatchJieSuan>(true, null);
        }

        /// <summary>
        /// Both btnSelect and btnExit call this. Unlike the other handlers, it plays no click sound
        /// and does not close this window itself.
        /// </summary>
        void BackToLevelSelect()
        {
            MonoSingleton<DDZCanjuMatchMgr>.Instance.OpenMatchLevelSelView();
        }
    }
}
