/*
 * Arena entry button. A click logs, plays the positive click voice, opens the arena lobby with
 * Lobby as its return view, and tracks "arena_hall_click" with a two-string parameter array. Show
 * loads the background sprite.
 */
using DDZ.UI;
using EvmeTia;
using UnityEngine;
using UnityEngine.EventSystems;

namespace DDZ
{
    /// <summary>
    /// 星途闯关入口（命名没改）
    /// </summary>
    public class LobbyEnterBtnXingtuchuangguan : LobbyEnterBtn
    {
        protected override void OnClickBtn()
        {
            base.OnClickBtn();
            UnityEngine.Debug.Log("======打开星途闯关=======");
            
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            MonoSingleton<DDZArenaMgr>.Instance.OpenLobbyView(DDZArenaMgr.ArenaLobbyReturnView.Lobby);
            
            // The array holds two strings in a fixed order and is passed as the event's parameter
            // list.
            string[] buf = new[] {"param01","arena_hallButton"};
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "arena_hall_click", buf);
        }

        protected override void Show()
        {
            base.Show();
            LoadSprite(_bgImage); 
        }
    }
}
