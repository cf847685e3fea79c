/*
 * Tears down the double-landlord table view when it is disabled and clears its windows and seat
 * data. OnDisable restores the hall music and unregisters the manager's messages. It then destroys
 * the hand's card objects and resets flags on DLJingdianManager and the competition managers. The
 * helper methods close in-game popup windows and reset seat and landlord fields. The reconnect
 * handler reopens the lobby only while table info exists.
 */
using UnityEngine;
using UnityEngine.Video;
using UnityEngine.UI;
using Vuplex.WebView;
using Spine;
using DG.Tweening;
using QFramework;
using TMPro;

namespace DDZ.UI
{
    public partial class UITableJD_DoubleLandlord : UITableBaseView
    {
        public void SetGameWin(BaseNetReadPackage registerObj)
        {

        }

        protected override void OnDisable()
        {
            base.OnDisable();
            SoundMgr.Instance.PlayBGAudio("bgm_hall", false, true);
            MonoSingleton<DLJingdianManager>.Instance.UNRegisterMsg();
            // The open animation event is sent only when not moving straight from one table to
            // another.
            if (!Singleton<SniperAnchorMgr>.Instance.isTableToTable)
            {
                EventCenter.Instance.SendEvent(JDTEventEnum.ShowAnimation_Open);
            }

            _cardPrefab = null;
            _cardPrefab_M = null;
            bbEffectDict = null;
            if (myCardsTran != null)
            {
                // Unity's Destroy is deferred to the end of the frame, so childCount stays fixed
                // during this loop and indexing by i reaches every child.
                for (int i = 0; i < myCardsTran.childCount; i++)
                {
                    Destroy(myCardsTran.GetChild(i).gameObject);
                }
            }
            // The list is cleared along with the destroyed objects so it holds no references to
            // them.
            mycardslist.Clear();
            MonoSingleton<DLJingdianManager>.Instance.inQuene = false;
            MonoSingleton<DLJingdianManager>.Instance.inTable = false;
            QSequenceMgr.Instance.OnDestroy();
            Singleton<NewYearCompetitionMgr>.Instance.DistoryTableClearnData();
            Singleton<AnchorCompetitionMgr>.Instance.DistoryTableClearnData();
            MonoSingleton<DLJingdianManager>.Instance.isDoubleDizhu = 0;
        }

        /// <summary>
        /// Closes only the reward popups, bulletin and task windows, a smaller set than ClearWinds.
        /// </summary>
        void GameStartClearWinds()
        {
            UIRewardPopupsMgr.Instance.CloseWindowNormal();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBulletinActivityView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITaskView>();
        }

        /// <summary>
        /// Closes the in-game windows, including settlement, store, chat and the loading overlay.
        /// </summary>
        void ClearWinds()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStartupFundView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIPersonalInfoInGameView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZSendMagicView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZMagicSmilesTipView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBagView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITargetTaskView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISettingView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITaskView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanDLJD>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStoreViewInGame>();
            UIRewardPopupsMgr.Instance.CloseWindowNormal();
            MonoSingleton<UILoadingView>.Instance.CloseLoading();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<ChatPanelView>();
        }

        void ClearDatas()
        {
            MonoSingleton<DLJingdianManager>.Instance.mySeatId = 0;
            MonoSingleton<DLJingdianManager>.Instance.leftSeatId = 0;
            MonoSingleton<DLJingdianManager>.Instance.rightSeatId = 0;
            // Both landlord seat fields reset to -1, while the three player seat ids reset to 0.
            MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId = -1;
            MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId = -1;
            MonoSingleton<DLJingdianManager>.Instance.calledGrab = false;
            MonoSingleton<DLJingdianManager>.Instance.called = 0;
            MonoSingleton<DLJingdianManager>.Instance.canShowDesignationAni = true;
            MonoSingleton<DLJingdianManager>.Instance.isDoubleDizhu = 0;
        }

        void Reconnect2Lobby_Handler()
        {
            // Without table info the handler returns and the lobby is not opened.
            if (MonoSingleton<DLJingdianManager>.Instance.tableInfo == null)
            {
                return;
            }
            MonoSingleton<LobbyMgr>.Instance.OpenLobbyView(AfterLobbyOpenAction.Null);
        }
    }
}
