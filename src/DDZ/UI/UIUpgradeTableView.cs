/*
 * Shows a prompt, after a table game ends, that offers to move the player up to another room. Each
 * time the window is enabled, UpdateUIUpgradeView reads the last game result from the manager of
 * whichever table window is active. From that result it takes the room-level-up prompt and fills
 * the title and tip text. If there is no prompt, the window closes itself at once. The continue
 * button closes the settlement windows and starts another game at the current table. The upgrade
 * button sends a quick-start request for the prompt's target room. initView must run before the
 * first enable, because the update uses the upgradeWindow, title and tips references it caches.
 */
using DDZ.Table;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIUpgradeTableView : UIBaseView
    {
        GameObject mask;
        /// <summary>
        /// Root of the popup content: child controls are looked up under it, and it is the object
        /// the pop-in tween scales.
        /// </summary>
        GameObject upgradeWindow;

        Text title;
        Text tips;

        Button btnClose;
        Button btnContinue;
        Button btnUpgrade;

        /// <summary>
        /// Caches the text and close-button references and wires the close button. The close button
        /// sends CLOSE_UPGRADEUI after closing, the same event sent when there is no prompt to
        /// show.
        /// </summary>
        public override void initView()
        {
            mask = transform.Find("BgRoot/mask").gameObject;

            upgradeWindow = transform.Find("ContentRoot").gameObject;

            title = upgradeWindow.transform.Find("text_titletip").GetComponent<Text>();
            tips = upgradeWindow.transform.Find("text_tips").GetComponent<Text>();

            btnClose = upgradeWindow.transform.Find("btn_close").GetComponent<Button>();

            btnClose.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIUpgradeTableView>();
                EventCenter.Instance.SendEvent(EGameUI.CLOSE_UPGRADEUI);
            });
        }

        /// <summary>
        /// Rebuilds the content on every show, so the text and button handlers always come from the
        /// latest game result.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            UpdateUIUpgradeView();
        }

        protected override void OnDisable()
        {
            ClearView();
            base.OnDisable();
        }

        public override void OnAddListener()
        {

        }

        public override void OnRemoveListener()
        {

        }

        public void ClearView()
        {

        }

        /// <summary>
        /// Tests the table windows in a fixed order and reads only the first active one. For
        /// example, if UITableJD is the first active window, JingdianManager's result is used and
        /// the later tables are never checked. The run table stores its result in pdkGameWin rather
        /// than gameWinData.
        /// </summary>
        public void UpdateUIUpgradeView()
        {
            RoomLevelUpPrompt promt = null;

            TableCallGameWin data = null;
            if ( MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableErdou>())
            {
                data = MonoSingleton<ErDouManager>.Instance.gameWinData;
            }else if(MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableJD>())
            {
                data = MonoSingleton<JingdianManager>.Instance.gameWinData;
            }else if(MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableWuWangZha>())
            {
                data = MonoSingleton<WuWangZhaManager>.Instance.gameWinData;
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableTDLZ>())
            {
                data = MonoSingleton<TiandilaiziManager>.Instance.gameWinData;
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableNormal4>())
            {
                data = MonoSingleton<Normal4Manager>.Instance.gameWinData;
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableBigBang>())
            {
                data = MonoSingleton<DDZBigBangManager>.Instance.gameWinData;
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableRun>())
            {
                data = MonoSingleton<PaodekuaiManager>.Instance.pdkGameWin;
            }

            if (data != null)
            {
                promt = data.roomLevelUpPrompt;
            }

            // A null prompt covers two cases: no table window was active, or the result carried no
            // level-up prompt. In both cases the window closes and the text and buttons are left
            // untouched.
            if (promt == null)
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIUpgradeTableView>();
                EventCenter.Instance.SendEvent(EGameUI.CLOSE_UPGRADEUI);
                return;
            }
            title.text = promt.desc;
            // The room name sits inside Unity rich-text color markup, so it renders in red
            // (#ff3030) inside the tip sentence.
            string str = string.Format("现在进入<color=#ff3030>{0}</color>，首局胜了赢取金币加倍，输了包赔！", promt.roomName);
            tips.text = str;

            // Listeners from earlier enables are removed before this enable's handler is added.
            btnContinue = upgradeWindow.transform.Find("btn_continue").GetComponent<Button>();
            btnContinue.onClick.RemoveAllListeners();
            // Closes this window and every settlement window type, clears the push list, and
            // signals SHOW_TIMELIMITEDTASK_GAME with 1. It then restarts the game on the active
            // table, testing the tables in the same order as the result lookup. The run table's
            // StartGame takes no argument, while the others get false.
            btnContinue.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIUpgradeTableView>();
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanJD>();
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanTDLZ>();
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanNormal4>();
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanErDou>();
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanPDK>();
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanBigbang>();
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanErDou>();
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanPDK>();
                Singleton<PushWindowMgr>.Instance.ClearPushList();
                EventCenter.Instance.SendEvent(EGameUI.SHOW_TIMELIMITEDTASK_GAME, 1);
                if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableErdou>())
                {
                    MonoSingleton<ErDouManager>.Instance.StartGame(false);
                }
                else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableJD>())
                {
                    MonoSingleton<JingdianManager>.Instance.StartGame(false);
                }
                else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableWuWangZha>())
                {
                    MonoSingleton<WuWangZhaManager>.Instance.StartGame(false);
                }
                else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableTDLZ>())
                {
                    MonoSingleton<TiandilaiziManager>.Instance.StartGame(false);
                }
                else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableNormal4>())
                {
                    MonoSingleton<Normal4Manager>.Instance.StartGame(false);
                }
                else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableBigBang>())
                {
                    MonoSingleton<DDZBigBangManager>.Instance.StartGame(false);
                }
                else if(MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableRun>())
                {
                    MonoSingleton<PaodekuaiManager>.Instance.StartGame();
                }

                // The analytics event is recorded only after the restart call has been made.
                MonoSingleton<EvmeTia.GAManager>.Instance.track("GameWinClickContinue");
            });

            btnUpgrade = upgradeWindow.transform.Find("btn_upgrade").GetComponent<Button>();
            btnUpgrade.onClick.RemoveAllListeners();
            // The lambda captures the prompt from this enable, so the target room and mixId are
            // the ones that were on screen when the button was wired.
            btnUpgrade.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIUpgradeTableView>();
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanJD>();
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanTDLZ>();
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanNormal4>();
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanBigbang>();
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanErDou>();
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanPDK>();
                Singleton<PushWindowMgr>.Instance.ClearPushList();

                int targetRoomId = promt.targetRoomId;

                // The target room's session supplies the play mode sent in the request.
                Sessions msPlayRule = MonoSingleton<RoomMgr>.Instance.GetSessionsFromRoomId(targetRoomId);

                var quickstart = QMessageTools.GetBaseSendPackage<QuickStartVo>(CommandCode.quick_start, "").@params as QuickStartVo;
                quickstart.playMode = msPlayRule.playMode;
                // segment, mingpaistart and innerTable are the same fixed values on every upgrade
                // request; only the play mode, the room and mixId vary.
                quickstart.segment = 10;
                quickstart.roomId = targetRoomId;
                quickstart.mixId = promt.mixId;
                quickstart.mingpaistart = false;
                quickstart.innerTable = 1;
                // The request is sent with the "normal" tag.
                MonoSingleton<RoomMgr>.Instance.SendReqCheckPOSAni(quickstart,"normal");

                MonoSingleton<EvmeTia.GAManager>.Instance.track("GameWinClickUpgrade");
            });

            // The content starts at zero scale, grows to 1.05 over 0.24s with OutCubic easing,
            // then settles back to 1 over 0.2s, so it overshoots slightly and settles within
            // 0.44s.
            upgradeWindow.transform.localScale = new Vector3(0, 0, 0);
            upgradeWindow.transform.DOScale(Vector3.one * 1.05f, 0.24f).SetEase(Ease.OutCubic).OnComplete(() =>
            {
                upgradeWindow.transform.DOScale(Vector3.one, 0.2f);
            });
        }
    }
}
