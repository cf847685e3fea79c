/*
 * Builds the arena settlement screen on top of UIJiesuanBase. Seat ids, table data, worn items and
 * win results come from the UIJiesuanMgr, MatchJiesuanManager and JDJiesuanMgr singletons.
 * InitListSeat builds a reversed copy of listSeat. After the base fills the player rows,
 * SetPlayersInfo adds to each row a status sprite chosen from that seat's match result code and
 * two signed number labels, one read from listSeat and one from the reversed copy. Each event
 * registered in OnAddListener is unregistered in OnRemoveListener with the same handler.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using DDZ.Table;
using DG.Tweening;
using QFramework;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIJiesuanArena : UIJiesuanBase
    {
        private Transform _attendNode;
        private Button _save_btn;
        private bool _isShowAttend = true;

        /// <summary>
        /// Holds the same entry lists as listSeat in reverse order, so index k here refers to
        /// listSeat[Count-1-k].
        /// </summary>
        private readonly List<List<object>> _listSeatChip = new List<List<object>>();

        public override void OnAddListener()
        {
            base.OnAddListener();
            EventCenter.Instance.Register(UIEventType.UI_TABLE_JD_JIESUAN_SHOW_BTNS, ShowJiesuanBtn);
            EventCenter.Instance.Register(UIEventType.UI_MATCH_RANK_REFRESH, RefreshPlayersInfo);
            EventCenter.Instance.Register(UIEventType.UI_ARENA_SAVE_SUCCEED, SaveStage);
            EventCenter.Instance.Register(UIEventType.UI_ARENA_SAVE_HIDE, HideSaveStage);
        }

        public override void OnRemoveListener()
        {
            base.OnRemoveListener();
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_JD_JIESUAN_SHOW_BTNS, ShowJiesuanBtn);
            EventCenter.Instance.Unregister(UIEventType.UI_MATCH_RANK_REFRESH, RefreshPlayersInfo);
            EventCenter.Instance.Unregister(UIEventType.UI_ARENA_SAVE_SUCCEED, SaveStage);
            EventCenter.Instance.Unregister(UIEventType.UI_ARENA_SAVE_HIDE, HideSaveStage);
        }

        void RefreshPlayersInfo()
        {
        }

        /// <summary>
        /// Runs on the save-succeeded event: it clears the attend flag and hides the attend node.
        /// _attendNode must already refer to a Transform by then.
        /// </summary>
        void SaveStage()
        {
            _isShowAttend = false;
            _attendNode.gameObject.SetActiveEx(false);
        }

        /// <summary>
        /// Runs on the save-hide event and hides only the save button; the attend node keeps its
        /// state.
        /// </summary>
        void HideSaveStage()
        {
            _save_btn.gameObject.SetActiveEx(false);
        }


        /// <summary>
        /// Reads listSeat, so the base must have filled it before calling this override.
        /// </summary>
        protected override void InitListSeat()
        {
            InitListSeatChip();
        }

        // 初始化座位筹码数据
        void InitListSeatChip()
        {
            // Walks backwards and appends. With three seats [A, B, C], this yields [C, B, A].
            for (int i = listSeat.Count - 1; i >= 0; i--)
            {
                _listSeatChip.Add(listSeat[i]);
            }
        }

        protected override void KeepWinStreakSuccess()
        {
            // Both flags are written before the base handling runs, so they are already set while
            // it executes.
            MonoSingleton<JDJiesuanMgr>.Instance.isKeepWin = true;
            MonoSingleton<JDJiesuanMgr>.Instance.isWin = true;
            base.KeepWinStreakSuccess();
        }

        protected override void PaySuccessForKeepWinStreak()
        {
            base.PaySuccessForKeepWinStreak();
            // The pay flag is cleared only after the base payment handling has finished.
            MonoSingleton<JDJiesuanMgr>.Instance.keepWinPay = false;
            // 连胜单独使用称号服务
            Singleton<UserTitleMgr>.Instance.SendKeepWinStreak();
        }

        protected override bool IsSelfWin()
        {
            // Any nonzero result code counts as a win. Only code 0, which
            // GetOtherPlayerStatusPicPath treats as elimination, counts as a loss.
            return MonoSingleton<MatchJiesuanManager>.Instance.GetRusultStatus(MonoSingleton<UIJiesuanMgr>.Instance.mySeatId) != 0;
        }

        protected override void SetJiesuanMgrData()
        {
            MonoSingleton<UIJiesuanMgr>.Instance.SetData();
        }

        protected override TableCallGameWin GetGameWinData()
        {
            return MonoSingleton<UIJiesuanMgr>.Instance.gameWinData;
        }

        protected override void ShowTargetTaskRewards()
        {
        }

        protected override int GetMySeatId()
        {
            return MonoSingleton<UIJiesuanMgr>.Instance.mySeatId;
        }

        protected override int GetLeftSeatId()
        {
            return MonoSingleton<UIJiesuanMgr>.Instance.leftSeatId;
        }

        protected override int GetRightSeatId()
        {
            return MonoSingleton<UIJiesuanMgr>.Instance.rightSeatId;
        }

        protected override int GetDizhuSeatId()
        {
            return MonoSingleton<UIJiesuanMgr>.Instance.dizhuSeatId;
        }

        protected override Dictionary<int, TableSeat> GetTableSeatDic()
        {
            return MonoSingleton<UIJiesuanMgr>.Instance.tableseatDict;
        }

        protected override WoreItemData GetWoreItemData(int seatId)
        {
            return MonoSingleton<UIJiesuanMgr>.Instance.GetWoreItemData(seatId);
        }

        protected override WoreItemData GetGuajianItemData(int seatId)
        {
            return MonoSingleton<UIJiesuanMgr>.Instance.GetGuajianItemData(seatId);
        }

        protected override TableInfo GetTableInfo()
        {
            return MonoSingleton<UIJiesuanMgr>.Instance.tableInfo;
        }

        protected override VideoRankData GetVideoRankData()
        {
            return null;
        }

        /// <summary>
        /// The base shows the settlement buttons first. This override then hides the return and
        /// continue buttons again, along with their whole parent.
        /// </summary>
        protected override void ShowJiesuanBtn()
        {
            base.ShowJiesuanBtn();

            buttonReturnGobj.gameObject.SetActiveEx(false);
            buttonContinueGameGobj.gameObject.SetActiveEx(false);
            btnParent.gameObject.SetActive(false);
        }

        /// <summary>
        /// Uses the same nonzero-is-win rule as IsSelfWin, but for any seat.
        /// </summary>
        protected override bool GetPlayerIsWin(int seatId)
        {
            return MonoSingleton<MatchJiesuanManager>.Instance.GetRusultStatus(seatId) != 0;
        }

        /// <summary>
        /// Maps a match result code to a status sprite path. Codes 0 and any unlisted value, such
        /// as 6 or -1, get the elimination image.
        /// </summary>
        string GetOtherPlayerStatusPicPath(int status)
        {
            switch (status)
            {
                case 1:
                    // 进级
                    return "UI/Atlas/jiesuanNew/iesuan_chuangguan_other_jinji.png";
                case 2:
                    // 带定
                    return "UI/Atlas/jiesuanNew/iesuan_chuangguan_other_daiding.png";
                case 3:
                    // 过级
                    return "UI/Atlas/jiesuanNew/jiesuan_chuangguan_other_guan.png";
                case 4:
                    // 压制[并且其他玩家都会掉落不同程度的分数：第二名掉0-1分，第三名掉1-2分]
                    return "UI/Atlas/jiesuanNew/jiesuan_chuangguan_other_ya.png";
                case 5:
                    // 挤压
                    return "UI/Atlas/jiesuanNew/jiesuan_chuangguan_other_ji.png";
                case 0:
                // 淘汰，默认，当做淘汰处理
                default:
                    return "UI/Atlas/jiesuanNew/iesuan_chuangguan_other_taotai.png";
            }
        }

        protected override void SetPlayersInfo(bool isGuide = false)
        {
            base.SetPlayersInfo(false);
            // playerInfos is indexed by the same i, so it needs at least as many entries as
            // sitForRankList.
            for (int i = 0; i < sitForRankList.Count; i++)
            {
                var listIndex = sitForRankList[i].showInfoIndex;
                var seatInfo = sitForRankList[i].showInfoSeatId;
                // Declared inside the loop, so each load callback captures the Image of its own
                // row.
                var imgState = playerInfos[i].Find("Root/nodeRoot/status").GetComponent<Image>();
                // 刷新玩家状态
                var stateValue = MonoSingleton<MatchJiesuanManager>.Instance.GetRusultStatus(seatInfo);
                var path = GetOtherPlayerStatusPicPath(stateValue);
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), obj =>
                {
                    // Skips the assignment if nothing was loaded or if the Image has been
                    // destroyed by the time the callback runs.
                    if (obj != null && imgState != null)
                    {
                        imgState.sprite = obj as Sprite;
                    }
                }, true, false);

                var scText = playerInfos[i].Find("Root/txt_chip").GetComponent<Text>();
                long scNum = 0;
                // A null first entry shows as 0 rather than failing the conversion.
                if (listSeat[listIndex][0] != null)
                {
                    scNum = Convert.ToInt64(listSeat[listIndex][0]);
                }

                // Only positive values get an explicit "+". Zero and negatives are passed to the
                // converter unchanged, so 120 shows "+" followed by the converted text.
                if (scNum > 0)
                {
                    scText.text = "+" + GameCommon.ConvertLongNum2DisplayStrNew(scNum);
                }
                else
                {
                    scText.text = GameCommon.ConvertLongNum2DisplayStrNew(scNum);
                }

                var keidutext = playerInfos[i].Find("Root/txt_fen").GetComponent<Text>();
                // Uses the reversed copy with the same listIndex. With three seats, listIndex 0
                // reads the entry that listSeat holds at index 2.
                var seatChip = _listSeatChip[listIndex];
                var jingduNum = Convert.ToInt64(seatChip[0]);
                // For values at or below zero, a null result from the converter is shown as an
                // empty label.
                var jingduStr = jingduNum <= 0
                    ? (GameCommon.ConvertLongNum2DisplayStrNew(jingduNum) ?? "")
                    : ("+" + GameCommon.ConvertLongNum2DisplayStrNew(jingduNum));
                Convert.ToInt64(seatChip[1]);
                keidutext.text = jingduStr;
                // The second label takes whatever colour the chip label has at this point, so the
                // two stay visually matched.
                keidutext.color = scText.color;
            }
        }

        /// <summary>
        /// Hides each direct child whose name begins with "btn", compared ordinally and
        /// case-sensitively. Other children are left as they are.
        /// </summary>
        void HideOtherBtn(Transform txtChipTrans)
        {
            var childCount = txtChipTrans.childCount;
            for (var i = 0; i < childCount; i++)
            {
                if (!txtChipTrans.GetChild(i).name.StartsWith("btn", StringComparison.Ordinal))
                {
                    continue;
                }

                txtChipTrans.GetChild(i).gameObject.SetActiveEx(false);
            }
        }

        protected override void ShowTaskOrGameGuide()
        {
        }

        protected override void GetGameGuideIcon()
        {
        }
    }
}
