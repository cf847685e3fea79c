/*
 * A lobby entry button whose click opens the match lobby with the lobby as the return view; Show
 * loads the static background sprite.
 */
using DDZ;

namespace DDZ
{
    public class LobbyEnterBtnCanjuMatch : LobbyEnterBtn
    {
        protected override void OnClickBtn()
        {
            MonoSingleton<DDZ.UI.DDZCanjuMatchMgr>.Instance.OpenMatchLobbyView(DDZ.UI.DDZCanjuMatchMgr.CanjuLobbyReturnView.Lobby);
        }

        protected override void Show()
        {
            base.Show();
            LoadSprite(_bgImage);
        }
    }
}
