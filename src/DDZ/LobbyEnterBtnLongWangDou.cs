/*
 * Dragon King entry button whose room-entry routine runs both on a click and on the UI_DDZ_ENTER
 * event. The event handler is registered in AddListener and removed in RemoveListener. EnterRoom
 * stores the mode, then either requests a user-title refresh and stops, or closes the lobby view
 * and opens the "dragon_king" secondary hall. Show restarts a looping Spine animation on the
 * skeleton cached in InitUI.
 */
using DDZ.UI;
using UnityEngine;
using UnityEngine.EventSystems;

namespace DDZ
{
    public class LobbyEnterBtnLongWangDou : LobbyEnterBtn
    {
        private Spine.Unity.SkeletonGraphic _ske;

        private GameObject _tipL;
        private GameObject _tipM;
        private GameObject _tipS;

        protected override void InitUI()
        {
            base.InitUI();
            
            _ske = _selfTrans.Find("bg/ske").GetComponent<Spine.Unity.SkeletonGraphic>();

            _tipL = transform.Find("tip/tip_l").gameObject;
            _tipM = transform.Find("tip/tip_m").gameObject;
            _tipS = transform.Find("tip/tip_s").gameObject;
        }

        protected override void OnClickBtn()
        {
            base.OnClickBtn();
            // Delegates to EnterRoom so that the click and the UI_DDZ_ENTER event share one path.
            EnterRoom();
        }

        void EnterRoom()
        {
            GameCommon.ColorDebug("devuser say enter doudizhu");
            
            Singleton<UserTitleMgr>.Instance.titleRewardAndRefreshGo = InheritGo.TitleInheritRoom;
            HallInfo.Instance.roomList.selectModeInit = RoomModeLaizi.RoomModeLaizi_Dragonking;

            // The early return keeps the lobby open and skips the hall and pop-up requests, while
            // the two assignments above stay in effect.
            if (UserData.Instance.userTitleInfo.needRefresh)
            {
                Singleton<UserTitleMgr>.Instance.SendReqUserTitleRewardAndRefresh();
                return;
            }

            DDZUIMgr.Instance.CloseWindow<DDZ.UI.UILobbyView>();
            SecondaryHallMgr.Instance.OpenSecondaryHall("dragon_king");
            
            Singleton<PushWindowMgr>.Instance.RequestPopWndList(PushOnSpecilWinows.PSW_DDZ_SUB_HALL, "dragon_king");
        }

        protected override void Show()
        {
            base.Show();

            // Clearing the tracks first makes each Show start the loop from the beginning instead
            // of continuing earlier playback. The ?. operator skips both calls when _ske is null.
            _ske?.AnimationState.ClearTracks();
            _ske?.AnimationState.SetAnimation(0, "LongWangRuKou", true);
        }
        
        protected override void AddListener()
        {
            base.AddListener();
                
            EventCenter.Instance.Register(UIEventType.UI_DDZ_ENTER, EnterRoom);
        }

        protected override void RemoveListener()
        {
            base.RemoveListener();
                
            // Pairs with the Register call in AddListener, using the same event type and the same
            // handler method.
            EventCenter.Instance.Unregister(UIEventType.UI_DDZ_ENTER, EnterRoom);
        }
    }
}
