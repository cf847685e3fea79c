/*
 * Shows a saved arena progress notice. initView caches the texts and buttons, takes
 * arenaSaveResultInfo from DDZArenaMgr once and fills the view; both the close and OK buttons
 * return to the arena lobby.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class DDZArenaSave : UIBaseView
    {
        private GameObject mask;
        private Button BtnClose, BtnOk;
        private Text stage, fen, saveTime;
        private DDZArenaSaveResultInfo arenaSaveResultInfo;

        
        public override void initView()
        {
            BtnClose = transform.Find("ContentRoot/MainWindow/UIWindowMiddleBg/bg/btn_close").GetComponent<Button>();
            stage = transform.Find("ContentRoot/MainWindow/Stage").GetComponent<Text>();
            fen = transform.Find("ContentRoot/MainWindow/Fen").GetComponent<Text>();
            saveTime = transform.Find("ContentRoot/MainWindow/SaveTime").GetComponent<Text>();
            BtnOk = transform.Find("ContentRoot/MainWindow/Btn_OK").GetComponent<Button>();
            BtnClose.onClick.AddListener(OnClickClose);
            BtnOk.onClick.AddListener(OnClickClose);
            arenaSaveResultInfo = MonoSingleton<DDZArenaMgr>.Instance.arenaSaveResultInfo;
            UpdateUI();
        }

        private void OnClickClose()
        {
            SoundMgr.Instance.PlayVoice("btn_click_negative");
            MonoSingleton<DDZArenaMgr>.Instance.OpenLobbyView(DDZArenaMgr.ArenaLobbyReturnView.Lobby);
        }

        /// <summary>
        /// Uses the info cached in initView. For example, saveStage 3 and totalStage 9 give "3/9",
        /// with the score and saveDays written in their own texts.
        /// </summary>
        public void UpdateUI()
        {
            stage.text = string.Format("{0}/{1}", arenaSaveResultInfo.saveStage, arenaSaveResultInfo.totalStage);
            fen.text = string.Format("{0}", arenaSaveResultInfo.score);
            saveTime.text = string.Format("系统会为您保存{0}天", arenaSaveResultInfo.saveDays);
        }
    }
}
