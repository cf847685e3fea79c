/*
 * Lobby entry button for the Gogogo mode. A click stores the room mode, then either sends a
 * user-title refresh request and stops, or closes the lobby view and opens the "combo_bomb"
 * secondary hall. InitUI caches the tip objects, and Show later turns one of them on, so InitUI
 * must run before Show.
 */
using DDZ.UI;
using UnityEngine;
using UnityEngine.EventSystems;

namespace DDZ
{
    public class LobbyEnterBtnGoGoGoLaizi : LobbyEnterBtn
    {
        private Spine.Unity.SkeletonGraphic _ske;

        private GameObject _tipL;
        private GameObject _tipM;
        private GameObject _tipS;

        protected override void InitUI()
        {
            base.InitUI();
            
            // The skeleton is found under _selfTrans, while the tips below are found under
            // transform.
            _ske = _selfTrans.Find("bg/ske").GetComponent<Spine.Unity.SkeletonGraphic>();

            // Transform.Find returns null for a missing path, so the prefab must contain all three
            // tip children or .gameObject throws here.
            _tipL = transform.Find("tip/tip_l").gameObject;
            _tipM = transform.Find("tip/tip_m").gameObject;
            _tipS = transform.Find("tip/tip_s").gameObject;
        }
        
        protected override void OnClickBtn()
        {
            base.OnClickBtn();
            
            Singleton<UserTitleMgr>.Instance.titleRewardAndRefreshGo = InheritGo.TitleInheritRoom;
            HallInfo.Instance.roomList.selectModeInit = RoomModeLaizi.RoomModeLaizi_Gogogo;

            // Both assignments above run before this check, so they stay stored even when the
            // click ends here with only the refresh request sent.
            if (UserData.Instance.userTitleInfo.needRefresh)
            {
                Singleton<UserTitleMgr>.Instance.SendReqUserTitleRewardAndRefresh();
                return;
            }
            
            DDZUIMgr.Instance.CloseWindow<DDZ.UI.UILobbyView>();
            SecondaryHallMgr.Instance.OpenSecondaryHall("combo_bomb");
            
            Singleton<PushWindowMgr>.Instance.RequestPopWndList(PushOnSpecilWinows.PSW_DDZ_SUB_HALL, "combo_bomb");
        }

        protected override void Show()
        {
            base.Show();
            LoadSprite(_bgImage);

            // Picks one tip by _index1: 0 shows tip_l, 1 shows tip_m, and any other value (for
            // example 2 or -1) shows tip_s. The other two tips are left as they are.
            if (_index1 == 0)
            {
                _tipL.SetActive(true);
            }
            else if (_index1 == 1)
            {
                _tipM.SetActive(true);
            }
            else
            {
                _tipS.SetActive(true);
            }
        }
    }
}
