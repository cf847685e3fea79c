/*
 * A lobby entry button that opens the UIGoFastMain window and then closes the lobby view; Show
 * also loads the static sprite into the background image.
 */
using DDZ;

using UnityEngine;

namespace DDZ
{
    public class LobbyEnterBtnBiaodekuai : LobbyEnterBtn
    {
        private GameObject _tipL;
        private GameObject _tipM;
        private GameObject _tipS;

        protected override void InitUI()
        {
            base.InitUI();
            // This lookup throws if the prefab lacks tip/tip_l, and the same holds for the two
            // lookups below.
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
            LoadSprite(_bgImage);
        }
    }
}
