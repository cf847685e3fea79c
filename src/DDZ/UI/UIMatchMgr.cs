/*
 * Drives the start of matchmaking. StartMatch runs through the StartMatch event and resets shared
 * match state, then switches the 3D scene and table to the match view. It then opens UIMatchView
 * either at once or after a short start effect. ShowMatchView later stores the seat list and
 * raises ShowPanels so the match view can lay out the seated players. UIMatchView reads maxSeatN
 * and sitInfo, so StartMatch must run before that window opens.
 */
using UnityEngine;

namespace DDZ.UI
{
    public class UIMatchMgr : Singleton<UIMatchMgr>
    {
        protected override void Init()
        {
            base.Init();
        }

        protected override void RegisterMsg()
        {
            EventCenter.Instance.Register(EventID.StartMatch, StartMatch);
        }

        protected override void UnRegisterMsg()
        {
            EventCenter.Instance.Unregister(EventID.StartMatch, StartMatch);
        }

        /// <summary>
        /// Clearing sitInfo first matters because UIMatchView.InitView shows players at once when
        /// it finds seat info, so seats left from an earlier match would otherwise appear.
        /// </summary>
        public void StartMatch(int maxSeatN)
        {
            sitInfo = null;

            this.maxSeatN = maxSeatN;

            Singleton<DDZ3DMgr>.Instance.ShowLobby();

            Singleton<DDZ3DMgr>.Instance.HideRole();

            MonoSingleton<TableManager>.Instance.ChangeMatchView();

            //开始动画时间
            float ketimedelay = 0f;
            // The start effect plays only when a decoration is worn, TableManager allows it and
            // the resource level is S, A or B. In that case the match view opens 0.8 s later so
            // the effect shows first; otherwise the delay stays 0 and it opens immediately.
            WoreItemData woreItemData = Singleton<DecorationMgr>.Instance.GetWoreItemData(1001, DecorationType.TableStartEffect);
            if (woreItemData != null && MonoSingleton<TableManager>.Instance.CanShowStartGameEffect())
            {
                string startStayEffect = MonoSingleton<TableManager>.Instance.GetResLevel(woreItemData.kindId, "startItemId");
                if (startStayEffect == "S" || startStayEffect == "A"  || startStayEffect == "B")
                {
                    ketimedelay = 0.8f;
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIStartGameView>();
                    MonoSingleton<TableManager>.Instance.SetStartGameEffectTimestamp();
                }
            }

            if (ketimedelay > 0)
            {
                GameCommon.DelayCallBack(ketimedelay, () =>
                {
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIMatchView>();
                    EventCenter.Instance.SendEvent(EventID.HideChallengeMain, false);
                    EventCenter.Instance.SendEvent(EventID.HideRoleView, false);
                });
            }
            else
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIMatchView>();
                EventCenter.Instance.SendEvent(EventID.HideChallengeMain, false);
                EventCenter.Instance.SendEvent(EventID.HideRoleView, false);
            }
        }

        /// <summary>
        /// During a guide or a replay the seat info is left untouched, so the match view keeps
        /// waiting. Otherwise the caller's coroutine resumes 2 s after ShowPanels is raised.
        /// </summary>
        public System.Collections.IEnumerator ShowMatchView(Table.XLSitInfo[] infos)
        {
            if (MonoSingleton<GuideManager>.Instance.isGuide)
            {
                yield break;
            }
            if (MonoSingleton<ReplayManager>.Instance.isReplay) {
                yield break;
            }
            sitInfo = infos;
            EventCenter.Instance.SendEvent(EventID.ShowPanels);
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(2f);
        }

        public bool isSnipe = false;

        public int maxSeatN = 4;

        public Table.XLSitInfo[] sitInfo;
    }
}
