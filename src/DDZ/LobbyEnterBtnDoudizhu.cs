/*
 * A lobby entry button that, unless a title refresh is pending, closes the lobby and opens
 * UIModeView instead of a secondary hall. It sets no selectModeInit and requests no push-window
 * list. Show loads the static sprite.
 */
using DDZ;

using UnityEngine;

namespace DDZ
{
    public class LobbyEnterBtnDoudizhu : LobbyEnterBtn
    {
        private GameObject _tipL;
        private GameObject _tipM;
        private GameObject _tipS;

        protected override void InitUI()
        {
            base.InitUI();
            _tipL = transform.Find("tip/tip_l").gameObject;
            _tipM = transform.Find("tip/tip_m").gameObject;
            _tipS = transform.Find("tip/tip_s").gameObject;



        }

        protected override void OnClickBtn()
        {
            base.OnClickBtn();
            Singleton<UserTitleMgr>.Instance.titleRewardAndRefreshGo = InheritGo.TitleInheritRoom;

            // The refresh path returns before the lobby is closed, so the lobby stays visible
            // while the request is pending.
            if (UserData.Instance.userTitleInfo.needRefresh)
            {
                Singleton<UserTitleMgr>.Instance.SendReqUserTitleRewardAndRefresh();
                return;
            }
            MonoSingleton<DDZ.UI.DDZUIMgr>.Instance.CloseWindow<DDZ.UI.UILobbyView>();

            MonoSingleton<DDZ.UI.DDZUIMgr>.Instance.OpenWindow<UIModeView>();


        }

        protected override void Show()
        {
            base.Show();
            LoadSprite(_bgImage);
        }
    }
}
