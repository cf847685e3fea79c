/*
 * A lobby entry button for the Canju levels, gated by the manager's HallIconCanClick flag. With
 * newCanjuSwitch on, it records the lobby as the return view and logs the click. It then either
 * refreshes level data and opens the level-select view, or only requests the data. With the switch
 * off, it hands off to the global CanjuMgr.
 */
using DDZ;

namespace DDZ
{
    public class LobbyEnterBtnCanju : LobbyEnterBtn
    {
        protected override void OnClickBtn()
        {
            if (!MonoSingleton<DDZ.UI.DDZCanjuMgr>.Instance.HallIconCanClick)
            {
                return;
            }

            base.OnClickBtn();
            // The flag is cleared right after the gate, so while it stays false any further click
            // returns early and skips base.OnClickBtn.
            MonoSingleton<DDZ.UI.DDZCanjuMgr>.Instance.HallIconCanClick = false;
            if (MonoSingleton<DDZ.UI.DDZCanjuMgr>.Instance.newCanjuSwitch)
            {
                MonoSingleton<DDZ.UI.DDZCanjuMgr>.Instance.ReturnView = DDZ.UI.DDZCanjuMgr.CanjuReturnView.lobby;
                MonoSingleton<GAHelper>.Instance.GANewCanjuBtnClick("lobby", "icon", MonoSingleton<DDZ.UI.DDZCanjuMgr>.Instance.HeartWindowOpenReason);
                if (MonoSingleton<DDZ.UI.DDZCanjuMgr>.Instance.IsGetLVsInfoSuccess)
                {
                    MonoSingleton<DDZ.UI.DDZCanjuMgr>.Instance.SendReqLevelsInfo(false);
                    MonoSingleton<DDZ.UI.DDZUIMgr>.Instance.OpenWindow<DDZ.UI.DDZCanjuLevelSelView>(curData: null);
                }
                else
                {
                    MonoSingleton<DDZ.UI.DDZCanjuMgr>.Instance.SendReqLevelsInfo(true);
                }

            }
            else
            {
                MonoSingleton<global::CanjuMgr>.Instance.TryOpenLevelSelectWindow(global::CanjuMgr.CanjuReturnView.lobby);
            }
        }

        protected override void Show()
        {
            base.Show();
            LoadSprite(_bgImage);
        }
    }
}
