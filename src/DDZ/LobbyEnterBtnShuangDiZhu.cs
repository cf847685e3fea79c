/*
 * Entry button for the bomb double-landlord mode. A click stores RoomModeLaizi_BombShuangdouzhu
 * and goes straight to the "bomb_shuangdizhu" secondary hall, with no title-refresh check and no
 * titleRewardAndRefreshGo assignment. Show loads the background sprite and turns on one size of
 * tip according to _index.
 */
using DDZ.UI;
using UnityEngine;
using UnityEngine.EventSystems;

namespace DDZ
{
    public class LobbyEnterBtnShuangDiZhu : LobbyEnterBtn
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

            HallInfo.Instance.roomList.selectModeInit = RoomModeLaizi.RoomModeLaizi_BombShuangdouzhu;
            DDZUIMgr.Instance.CloseWindow<DDZ.UI.UILobbyView>();
            SecondaryHallMgr.Instance.OpenSecondaryHall("bomb_shuangdizhu");
            
            Singleton<PushWindowMgr>.Instance.RequestPopWndList(PushOnSpecilWinows.PSW_DDZ_SUB_HALL, "bomb_shuangdizhu");
        }

        protected override void Show()
        {
            base.Show();
            LoadSprite(_bgImage); 
                
            // Thresholds on _index: 1 or less (including any negative value) shows tip_l, 2 or 3
            // shows tip_m, and 4 or more shows tip_s. For example, _index 3 gives tip_m and _index
            // 7 gives tip_s.
            if (_index <= 1)
            {
                _tipL.SetActive(true);
            }
            else if (_index <= 3)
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
