/*
 * Mahjong entry button. A click logs, runs base handling, tracks an analytics event and asks the
 * scene manager to enter mahjong with "hall_icon". RefreshUI also calls LoadMJOnBg after the base
 * refresh.
 */
using EvmeTia;
using UnityEngine;
using UnityEngine.EventSystems;

namespace DDZ
{
    public class LobbyEnterBtnMajiang : LobbyEnterBtn
    {
        protected override void OnClickBtn()
        {
            QDebug.Log("进入麻将");
            base.OnClickBtn();
            
            MonoSingleton<GAManager>.Instance.track("ClickBigMahjongIcon");
            
            MonoSingleton<ScenesMgr>.Instance.EnterMJ("hall_icon", false,false);
        }
        
        protected override void Show()
        {
            base.Show();
            LoadSprite(_bgImage);
        }

        protected override void RefreshUI()
        {
            base.RefreshUI();

            MonoSingleton<ScenesMgr>.Instance.LoadMJOnBg();
        }
    }
}
