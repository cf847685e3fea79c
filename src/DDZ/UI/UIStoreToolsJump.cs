/*
 * Shows a popup offering ways to get store tools and jumps to other game screens. initView caches
 * the six buttons by child path and wires them: the close, OK and No buttons all close this
 * window, while the other three open the arena lobby, the YueKaMgr table view or the quick-start
 * secondary hall.
 */
using UnityEngine;
using UnityEngine.UI;
using DDZ.UI;
using QFramework;

namespace DDZ.UI
{
    public class UIStoreToolsJump : UIBaseView
    {

        private Button btn_close;
        private Button btn_ok;
        private Button btn_no;
        private Button btn_match;
        private Button btn_item;
        private Button btn_quickStart;


        public override void initView()
        {
            btn_close = UITools.GetChild("btn_close1", transform).GetComponent<Button>();
            btn_ok = UITools.GetChild("BtnOk/Button", transform).GetComponent<Button>();
            btn_no = UITools.GetChild("BtnNo/Button", transform).GetComponent<Button>();
            btn_match = UITools.GetChild("BtnMatch", transform).GetComponent<Button>();
            btn_item = UITools.GetChild("BtnItem", transform).GetComponent<Button>();
            btn_quickStart = UITools.GetChild("BtnQuickStart", transform).GetComponent<Button>();

            btn_close.onClick.AddListener(CloseWindow);
            btn_ok.onClick.AddListener(CloseWindow);
            btn_no.onClick.AddListener(CloseWindow);
            btn_match.onClick.AddListener(JumpMatch);
            btn_item.onClick.AddListener(JumpGet);
            btn_quickStart.onClick.AddListener(JumpQuickStart);

        }

        private void CloseWindow()
        {
            SoundMgr.Instance.PlayVoice("effect_btn_close");
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStoreToolsJump>();

        }

        private void JumpMatch()
        {
            SoundMgr.Instance.PlayVoice("effect_btn_click");
            MonoSingleton<DDZArenaMgr>.Instance.OpenLobbyView(DDZArenaMgr.ArenaLobbyReturnView.Lobby); 
        }

        private void JumpGet()
        {
            SoundMgr.Instance.PlayVoice("effect_btn_click");
            Singleton<YueKaMgr>.Instance.TableOpenView();
        }

        /// <summary>
        /// Unlike the other handlers this plays no sound; like the other jumps it leaves this
        /// window open, and it passes the play mode held by QuickStartLogicCtrl.
        /// </summary>
        private void JumpQuickStart()
        {
            MonoSingleton<SecondaryHallMgr>.Instance.OpenSecondaryHall(QuickStartLogicCtrl.Instance.quickStartPlayMode);
        }
    }
}
