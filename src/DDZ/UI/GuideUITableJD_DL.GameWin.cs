/*
 * Tears down the table view and resets shared game state when the view is disabled, and offers
 * helpers that close popup windows, reset seat data and return to the lobby. OnDisable switches to
 * hall music and destroys the dealt card objects. It kills the deal tweens and clears flags on the
 * DLJingdianManager singleton, which outlives the view. The window and data helpers only touch
 * other singletons, so they can be called in any order.
 */
using System;
using DG.Tweening;
using LitJson;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public partial class GuideUITableJD_DL : UITableBaseView
    {
        //胜利
        public void SetGameWin(BaseNetReadPackage registerObj)
        {
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            // Restores the hall background music as soon as the table view goes away.
            SoundMgr.Instance.PlayBGAudio("bgm_hall", false, true);
            // The event is skipped only when the player is moving directly from one table to
            // another.
            if(!Singleton<SniperAnchorMgr>.Instance.isTableToTable)
                  EventCenter.Instance.SendEvent(MyEventType.CHANGE_TO_COCOS2DX);
            _cardPrefab = null;
            _cardPrefab_M = null;
            bbEffectDict = null;
            if (myCardsTran != null)
            {
                // Object.Destroy is deferred to the end of the frame, so childCount and GetChild
                // indices stay stable while this loop runs.
                for(int i=0;i<myCardsTran.childCount;i++)
                {
                    UnityEngine.Object.Destroy(myCardsTran.GetChild(i).gameObject);
                }
            }
            // Destroying the objects does not touch this list, so it is cleared separately to drop
            // the references.
            mycardslist.Clear();
            // Each deal sequence is killed so no tween keeps animating destroyed cards. The slot
            // is then set to null, but the list keeps its count.
            for(int i=0;i<fapaiSequences.Count;i++)
            {
                fapaiSequences[i].Kill();
                fapaiSequences[i] = null;
            }

            // The manager is a singleton that survives this view, so its queue and table flags
            // must be reset here or the next entry would see stale values.
            MonoSingleton<DLJingdianManager>.Instance.inQuene = false;
            MonoSingleton<DLJingdianManager>.Instance.inTable = false;

            QSequenceMgr.Instance.OnDestroy();
            Singleton<NewYearCompetitionMgr>.Instance.DistoryTableClearnData();
            Singleton<AnchorCompetitionMgr>.Instance.DistoryTableClearnData();

            MonoSingleton<DLJingdianManager>.Instance.isDoubleDizhu = 0;  //双地主模式
        }

        /// <summary>
        /// Closes a smaller set of windows than ClearWinds, namely the reward popup and the
        /// activity and task windows.
        /// </summary>
        private void GameStartClearWinds()
        {
            UIRewardPopupsMgr.Instance.CloseWindowNormal();
            //清理活动窗口
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBulletinActivityView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITaskView>();
        }

        private void ClearWinds()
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

        private void ClearDatas()
        {
            MonoSingleton<DLJingdianManager>.Instance.mySeatId = 0;
            MonoSingleton<DLJingdianManager>.Instance.leftSeatId = 0;
            MonoSingleton<DLJingdianManager>.Instance.rightSeatId = 0;
            // The landlord seats are reset to -1, unlike the player seat ids, which are reset to
            // 0.
            MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId = -1;
            MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId = -1;
            MonoSingleton<DLJingdianManager>.Instance.calledGrab = false;
            MonoSingleton<DLJingdianManager>.Instance.called = 0;
            MonoSingleton<DLJingdianManager>.Instance.canShowDesignationAni = true;
            MonoSingleton<DLJingdianManager>.Instance.isDoubleDizhu = 0;
        }



        //  回大厅
        private void Reconnect2Lobby_Handler()
        {
            // Without table info there is nothing to leave, so the lobby is not opened.
            if (MonoSingleton<DLJingdianManager>.Instance.tableInfo == null) return;
            MonoSingleton<LobbyMgr>.Instance.OpenLobbyView(AfterLobbyOpenAction.Null);
        }
    }
}
