/*
 * Match entry button. After base handling, a click opens the DDZMatchLobby window without setting
 * any room mode. Show loads the background sprite.
 */
using DDZ.UI;
using UnityEngine;
using UnityEngine.EventSystems;

namespace DDZ
{
    public class LobbyEnterBtnMatch : LobbyEnterBtn
    {
        protected override void OnClickBtn()
        {
            base.OnClickBtn();
            
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<DDZMatchLobby>();
        }

        protected override void Show()
        {
            base.Show();
            LoadSprite(_bgImage);
        }
    }
}
