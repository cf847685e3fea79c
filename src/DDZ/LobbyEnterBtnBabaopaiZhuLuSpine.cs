/*
 * A lobby entry button that opens the secondary hall keyed "xueliubabao_zhulu" and picks its look
 * from the lobby show type. InitUI caches the tip objects and the skeleton. OnClickBtn records the
 * room selection, then either requests a title refresh or leaves the lobby for the hall. Show
 * either loops a Spine animation or falls back to a static sprite.
 */
using DDZ;
using Spine.Unity;
using UnityEngine;

namespace DDZ
{
    public class LobbyEnterBtnBabaopaiZhuLuSpine : LobbyEnterBtn
    {
        private GameObject _tipL;
        private GameObject _tipM;
        private GameObject _tipS;

        SkeletonGraphic _ske = null;

        protected override void InitUI()
        {
            base.InitUI();
            // Transform.Find returns null for a missing path, so the prefab must contain
            // tip/tip_l, tip/tip_m and tip/tip_s or these lines throw.
            _tipL = transform.Find("tip/tip_l").gameObject;
            _tipM = transform.Find("tip/tip_m").gameObject;
            _tipS = transform.Find("tip/tip_s").gameObject;

            _ske = _selfTrans.Find("bg/ske").GetComponent<SkeletonGraphic>();
        }

        protected override void OnClickBtn()
        {
            base.OnClickBtn();
            // Both values are written before the refresh check, so they are already set when the
            // early return below is taken.
            Singleton<UserTitleMgr>.Instance.titleRewardAndRefreshGo = InheritGo.TitleInheritRoom;
            HallInfo.Instance.roomList.selectModeInit = 20;

            if (UserData.Instance.userTitleInfo.needRefresh)
            {
                Singleton<UserTitleMgr>.Instance.SendReqUserTitleRewardAndRefresh();
                return;
            }
            MonoSingleton<DDZ.UI.DDZUIMgr>.Instance.CloseWindow<DDZ.UI.UILobbyView>();
            MonoSingleton<DDZ.UI.SecondaryHallMgr>.Instance.OpenSecondaryHall("xueliubabao_zhulu");

            Singleton<PushWindowMgr>.Instance.RequestPopWndList(PushOnSpecilWinows.PSW_DDZ_SUB_HALL, "xueliubabao_zhulu");
        }



        protected override void Show()
        {
            base.Show();

            _ske?.AnimationState.ClearTracks();
            if (MonoSingleton<LobbyEnterMgr>.Instance.GetLobbyEnterShowType(_index, _index1) == 1)
            {
                _ske?.AnimationState.ClearTracks();
                _ske?.AnimationState.SetAnimation(0, "qixingpai", true);
            }
            else
            {
                _ske?.gameObject.SetActiveEx(false);
                LoadSprite(_bgImage);
            }
        }
    }
}
