/*
 * A lobby entry button with the same click path as the plain fast-game button: it opens
 * UIGoFastMain and then closes the lobby. Its Show loads no sprite and keeps only the base
 * display.
 */
using DDZ;

using UnityEngine;

namespace DDZ
{
    public class LobbyEnterBtnBiaodekuaiSpine : LobbyEnterBtn
    {
        private GameObject _tipL;
        private GameObject _tipM;
        private GameObject _tipS;

        protected override void InitUI()
        {
            base.InitUI();
            // Each tip lookup throws if its child path is missing from the prefab.
            _tipL = transform.Find("tip/tip_l").gameObject;
            _tipM = transform.Find("tip/tip_m").gameObject;
            _tipS = transform.Find("tip/tip_s").gameObject;



        }

        protected override void OnClickBtn()
        {
            base.OnClickBtn();
            DDZ.UI.DDZUIMgr.Instance.OpenWindow<DDZ.UI.UIGoFastMain>();
            MonoSingleton<DDZ.UI.DDZUIMgr>.Instance.CloseWindow<DDZ.UI.UILobbyView>();
        }

        protected override void Show()
        {
            base.Show();
        }
    }
}
